// Stand-in for the Unity player: loads a scene from the table (its objects, components and inspector values; the
// prefabs the code loads; the models' clips), runs one frame, then reads commands, one a line,
// from standard input and runs frames only when told. Commands: wait S, tap NAME, call Type.Method [args],
// type NAME TEXT, key KEYCODE, mouse X Y down|move|up, show, quit. It ends at the end of input or when the game quits.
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
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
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

        // The active object of that name, or whose hierarchy path ends with that path.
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

        // What a button's EventDelegate does: a public method of the scene's active component of that type.
        public static void Call(string text)
        {
            string[] parts = text.Split(' ');
            int dot = parts[0].LastIndexOf('.');
            Type type = Engine.FindType(parts[0].Substring(0, dot));
            string method = parts[0].Substring(dot + 1);
            object target = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
            if (target == null)
                throw new ArgumentException("No active " + parts[0].Substring(0, dot));
            string[] args = parts.Skip(1).ToArray();
            MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(x => x.Name == method && x.GetParameters().Count(p => !p.IsOptional) <= args.Length && x.GetParameters().Length >= args.Length)
                .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            if (m == null)
                throw new ArgumentException("No method " + parts[0] + " taking " + args.Length + " arguments");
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

        static string Path(Transform t)
        {
            return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
        }
    }
}
