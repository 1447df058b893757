// Stand-in for the Unity player: loads a scene from the table (its objects, components and inspector values; the
// prefabs the code loads; the models' clips), runs one frame, then reads commands, one a line,
// from standard input and runs frames only when told. Commands: wait S, tap NAME, call [NAME] Type.Method [args],
// set [NAME] Type.field VALUE, get [NAME] Type.field, type NAME TEXT, key KEYCODE, mouse X Y down|move|up, show, quit.
// It ends at the end of input or when the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : "LoginScene");
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                try
                {
                    if (!Run(line.Trim()))
                        break;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error: " + e.Message);
                }
            }
            return 0;
        }

        public static void Start(string scene)
        {
            if (!Scenes.Table.ContainsKey(scene))
                throw new ArgumentException("No scene " + scene + " in the table");
            foreach (var pair in Scenes.ArrayLengths)
                Engine.ArrayLengths[pair.Key] = pair.Value;
            foreach (var pair in Scenes.Clips)
                Clip.Table[pair.Key] = pair.Value;
            Resources.PrefabTable = Prefab;
            Engine.SceneLoader = Build;
            Engine.LoadScene(scene);
            Engine.RunFrame();
        }

        static void Build(string scene)
        {
            SceneObject[] table;
            if (!Scenes.Table.TryGetValue(scene, out table))
            {
                Debug.LogError("Scene '" + scene + "' is not in the table");
                return;
            }
            Engine.BeginScene();
            Make(table, false);
            Engine.EndScene();
        }

        static GameObject Prefab(string path)
        {
            SceneObject[] table;
            return Scenes.Prefabs.TryGetValue(path, out table) ? Make(table, true) : null;
        }

        // A table's objects, their components and inspector values; a prefab's objects hang under its first one.
        static GameObject Make(SceneObject[] table, bool asset)
        {
            var made = new System.Collections.Generic.Dictionary<string, GameObject>();
            var objects = new GameObject[table.Length];
            for (int i = 0; i < table.Length; i++)
            {
                SceneObject o = table[i];
                GameObject parent = o.Parent != null ? made[o.Parent] : asset && i > 0 ? objects[0] : null;
                GameObject go = objects[i] = made[o.Name] = Engine.CreateSceneObject(o.Name, o.Active, parent, asset, o.Placeholder);
                if (o.Position.HasValue)
                    go.transform.localPosition = o.Position.Value;
                if (o.Layer != null)
                    go.layer = LayerMask.NameToLayer(o.Layer);
                if (o.Tag != null)
                    go.tag = o.Tag;
            }
            for (int i = 0; i < table.Length; i++)
            {
                foreach (string c in table[i].Components)
                {
                    Type type = Engine.FindType(c);
                    if (type != null)
                        Engine.AddComponent(objects[i], type, x => Configure(x, table[i].Values, made));
                }
            }
            return objects.Length > 0 ? objects[0] : null;
        }

        // Sets the component's inspector values: "field" or "Type.field", a field or a property.
        static void Configure(Component c, System.Collections.Generic.Dictionary<string, string> values, System.Collections.Generic.Dictionary<string, GameObject> made)
        {
            const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var pair in values)
            {
                string name = pair.Key.StartsWith(c.GetType().Name + ".") ? pair.Key.Substring(c.GetType().Name.Length + 1) : pair.Key;
                if (name.Contains('.'))
                    continue;
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    FieldInfo f = t.GetField(name, any | BindingFlags.DeclaredOnly);
                    PropertyInfo p = f == null ? t.GetProperty(name, any | BindingFlags.DeclaredOnly) : null;
                    if (f != null)
                        f.SetValue(c, Value(pair.Value, f.FieldType, made));
                    else if (p != null && p.CanWrite)
                        p.SetValue(c, Value(pair.Value, p.PropertyType, made));
                    else
                        continue;
                    break;
                }
            }
        }

        // A number, a string, an enum member's name, "x y z" or "x y", layer names (for a LayerMask), the name of an
        // object or child (for a GameObject or a component), an asset's name (a blank asset), or a comma-separated
        // list of these for an array or a list.
        static object Value(string text, Type type, System.Collections.Generic.Dictionary<string, GameObject> made)
        {
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                string[] items = text.Length == 0 ? new string[0] : text.Split(',');
                Array a = Array.CreateInstance(element, items.Length);
                for (int i = 0; i < items.Length; i++)
                    a.SetValue(Value(items[i].Trim(), element, made), i);
                return type.IsArray ? a : Activator.CreateInstance(type, a);
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go;
                if (!made.TryGetValue(text, out go))
                    go = GameObject.Find(text);
                return go == null || type == typeof(GameObject) ? go : (object)go.GetComponent(type);
            }
            if (typeof(UnityEngine.Object).IsAssignableFrom(type))
                return Activator.CreateInstance(type);
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(LayerMask))
                return (LayerMask)text.Split(',').Sum(n => 1 << LayerMask.NameToLayer(n.Trim()));
            if (type == typeof(Vector3) || type == typeof(Vector2))
            {
                float[] v = text.Split(' ').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                return type == typeof(Vector2) ? (object)new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v[2]);
            }
            // "Object.Method" for an EventDelegate: the message it sends to that object.
            if (type == typeof(EventDelegate))
                return new EventDelegate { target = made[text.Split('.')[0]].GetComponent<MonoBehaviour>(), methodName = text.Split('.')[1] };
            // A class of plain values (a deck slot, a reward...): its fields' values in order, space separated, a nested
            // class's own fields in its place; the fields past the words keep their defaults.
            if (type.IsClass && type != typeof(string))
                return Fill(Activator.CreateInstance(type), new System.Collections.Generic.Queue<string>(text.Split(' ')), made);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        static object Fill(object o, System.Collections.Generic.Queue<string> words, System.Collections.Generic.Dictionary<string, GameObject> made)
        {
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(x => !x.IsInitOnly))
                if (words.Count > 0)
                    f.SetValue(o, f.FieldType.IsClass && f.FieldType != typeof(string) ? Fill(Activator.CreateInstance(f.FieldType), words, made) : Value(words.Dequeue(), f.FieldType, made));
            return o;
        }

        // A value as `get` prints it, as Value reads it back: an array's or list's items joined, a vector's or a class's
        // fields in order.
        static string Text(object value)
        {
            if (value == null || value is string || value is UnityEngine.Object)
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (value is System.Collections.IEnumerable)
                return string.Join(", ", ((System.Collections.IEnumerable)value).Cast<object>().Select(Text));
            FieldInfo[] fields = value.GetType().IsEnum ? new FieldInfo[0] : value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
            return fields.Length > 0 ? string.Join(" ", fields.Select(f => Text(f.GetValue(value)))) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static bool Run(string line)
        {
            if (line.Length == 0)
                return true;
            string[] parts = line.Split(' ', 2);
            string rest = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "wait":
                    Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "tap":
                    Tap(rest);
                    break;
                case "call":
                    Call(rest);
                    break;
                case "set":
                case "get":
                    Field(parts[0] == "set", rest);
                    break;
                case "type":
                    string[] nameText = rest.Split(' ', 2);
                    Active(nameText[0]).GetComponent<UIInput>().value = nameText.Length > 1 ? nameText[1] : "";
                    break;
                case "key":
                    Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), rest));
                    break;
                case "mouse":
                    string[] xyAction = rest.Split(' ');
                    Mouse(new Vector3(float.Parse(xyAction[0], CultureInfo.InvariantCulture), float.Parse(xyAction[1], CultureInfo.InvariantCulture), 0f), xyAction[2]);
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("Unknown command: " + parts[0]);
                    break;
            }
            return true;
        }

        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.Frame));
            for (int i = 0; i < frames && !Engine.QuitRequested; i++)
                Engine.RunFrame();
        }

        // The active object of that name, or whose hierarchy path (as `show` prints it) ends with that path.
        static GameObject Active(string name)
        {
            GameObject go = GameObject.Find(name) ?? UnityEngine.Object.FindObjectsOfType<Transform>()
                .Select(t => t.gameObject).FirstOrDefault(g => ("/" + Path(g.transform)).EndsWith("/" + name));
            if (go == null)
                throw new ArgumentException("No active object " + name);
            return go;
        }

        static GameObject pressed;

        // The mouse pressed (down), moved or released (up) at a screen point: the engine's input, and what NGUI's
        // UICamera sends to the UI object under a press (a collider on the UI layer): OnPress, OnDrag while it moves.
        public static void Mouse(Vector3 point, string action)
        {
            Vector3 last = Input.mousePosition;
            Input.Mouse(point, action == "down" ? true : action == "up" ? false : (bool?)null);
            RaycastHit hit;
            if (action == "down")
                pressed = Physics.Raycast(new Ray(point - Vector3.forward * 1000f, Vector3.forward), out hit, 2000f, 1 << LayerMask.NameToLayer("UI")) ? hit.collider.gameObject : null;
            if (pressed == null)
                return;
            if (action == "move")
                pressed.SendMessage("OnDrag", new Vector2(point.x - last.x, point.y - last.y));
            else
                pressed.SendMessage("OnPress", action == "down");
            if (action == "up")
                pressed = null;
        }

        // What UICamera does on a touch.
        public static void Tap(string name)
        {
            GameObject go = Active(name);
            go.SendMessage("OnPress", true);
            go.SendMessage("OnPress", false);
            go.SendMessage("OnClick");
        }

        // "[NAME] Type.Member WORDS": the scene's first active component of that type, or the one on the object NAME (as
        // `tap` names it); the member's name and the words after it.
        static Component Target(string text, out string member, out string[] words)
        {
            string[] parts = text.Split(' ');
            int i = Array.FindIndex(parts, p => p.LastIndexOf('.') > 0 && Engine.FindType(p.Substring(0, p.LastIndexOf('.'))) != null);
            if (i < 0)
                throw new ArgumentException("No component type in " + text);
            string type = parts[i].Substring(0, parts[i].LastIndexOf('.'));
            member = parts[i].Substring(type.Length + 1);
            words = parts.Skip(i + 1).ToArray();
            GameObject go = i > 0 ? Active(string.Join(" ", parts.Take(i))) : null;
            Component c = UnityEngine.Object.FindObjectsOfType(Engine.FindType(type)).OfType<Component>().FirstOrDefault(x => go == null || x.gameObject == go);
            if (c == null)
                throw new ArgumentException("No active " + type + (go == null ? "" : " on " + go.name));
            return c;
        }

        // What a button's EventDelegate does: a public method of the scene's active component of that type (or of the
        // named object's).
        public static void Call(string text)
        {
            string method;
            string[] args;
            Component target = Target(text, out method, out args);
            Type type = target.GetType();
            MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(x => x.Name == method && x.GetParameters().Count(p => !p.IsOptional) <= args.Length && x.GetParameters().Length >= args.Length)
                .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            if (m == null)
                throw new ArgumentException("No method " + type.Name + "." + method + " taking " + args.Length + " arguments");
            ParameterInfo[] ps = m.GetParameters();
            object[] values = ps.Select((p, i) => i >= args.Length ? p.DefaultValue : p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            try
            {
                m.Invoke(target, values);
            }
            catch (TargetInvocationException e)
            {
                Engine.Report(e.InnerException);
            }
        }

        // What the inspector does: sets (VALUE as the tables write it) or prints a field or property of the component.
        static void Field(bool set, string text)
        {
            string name;
            string[] words;
            Component c = Target(text, out name, out words);
            const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, any);
                PropertyInfo p = f == null ? t.GetProperty(name, any) : null;
                if (f == null && p == null)
                    continue;
                object value = set ? Value(string.Join(" ", words), f != null ? f.FieldType : p.PropertyType, new System.Collections.Generic.Dictionary<string, GameObject>()) : null;
                if (!set)
                    Console.WriteLine(Text(f != null ? f.GetValue(c) : p.GetValue(c)));
                else if (f != null)
                    f.SetValue(c, value);
                else
                    p.SetValue(c, value);
                return;
            }
            throw new ArgumentException("No field " + c.GetType().Name + "." + name);
        }

        // Every active UILabel's text and UISprite's sprite name (and its fill when not full), by hierarchy path.
        public static void Show()
        {
            foreach (UIWidget w in UnityEngine.Object.FindObjectsOfType<UIWidget>())
            {
                UILabel label = w as UILabel;
                UISprite sprite = w as UISprite;
                if (label != null && w.enabled)
                    Console.WriteLine(Path(w.transform) + ": " + label.text);
                else if (sprite != null && w.enabled)
                    Console.WriteLine(Path(w.transform) + " [" + sprite.spriteName + "]" + (sprite.fillAmount < 1f ? " fill " + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : ""));
            }
        }

        // A name that earlier active siblings share gets its place among them: "Name[2]" is the second.
        static string Path(Transform t)
        {
            if (t.parent == null)
                return t.name;
            int n = t.parent.Cast<Transform>().TakeWhile(x => x != t).Count(x => x.name == t.name && x.gameObject.activeInHierarchy) + 1;
            return Path(t.parent) + "/" + t.name + (n > 1 ? "[" + n + "]" : "");
        }
    }
}
