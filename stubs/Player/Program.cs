// Stand-in for the Unity player: loads a scene from the table, runs one frame, then reads commands, one a line,
// from standard input and runs frames only when told. Commands: wait S, tap NAME, call Type.Method [args],
// type NAME TEXT, key KEYCODE, show, quit. It ends at the end of input or when the game quits.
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
            var made = new System.Collections.Generic.Dictionary<string, GameObject>();
            foreach (SceneObject o in table)
                made[o.Name] = Engine.CreateSceneObject(o.Name, o.Active, o.Parent == null ? null : made[o.Parent]);
            foreach (SceneObject o in table)
            {
                foreach (string c in o.Components)
                {
                    Type type = Engine.FindType(c);
                    if (type != null)
                        made[o.Name].AddComponent(type);
                }
            }
            Engine.EndScene();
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

        static GameObject Active(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go == null)
                throw new ArgumentException("No active object " + name);
            return go;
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

        // Every active UILabel's text and UISprite's sprite name, by hierarchy path.
        public static void Show()
        {
            foreach (UIWidget w in UnityEngine.Object.FindObjectsOfType<UIWidget>())
            {
                UILabel label = w as UILabel;
                UISprite sprite = w as UISprite;
                if (label != null && w.enabled)
                    Console.WriteLine(Path(w.transform) + ": " + label.text);
                else if (sprite != null && w.enabled)
                    Console.WriteLine(Path(w.transform) + " [" + sprite.spriteName + "]");
            }
        }

        static string Path(Transform t)
        {
            return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
        }
    }
}
