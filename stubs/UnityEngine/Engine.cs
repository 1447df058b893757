// Stand-in for the Unity engine (UnityEngine): the player loop. It keeps the scene's objects, runs the lifecycle
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), Invoke, coroutines, messages, the trigger pass,
// deferred Destroy and scene loads, and fills the placeholders' serialized fields. The Player (stubs/Player) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<Component> deferred = new List<Component>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool loading;
        static string pendingScene;
        static AsyncOperation pendingOperation;

        // Set by the Player: builds the named scene's objects.
        public static Action<string> SceneLoader;
        // Set by the Player: the length of a placeholder's array field, by "Type.field".
        public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>();
        // Every exception a callback threw, as Unity logs them and goes on.
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool QuitRequested { get; internal set; }
        // Frames are paced at 1/30 s of real time; a test may run them unpaced.
        public static bool Paced = true;
        public static string LoadedScene { get; private set; } = "";

        class Invocation
        {
            public MonoBehaviour Target;
            public string Method;
            public float Due;
            public float Repeat;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(g => !g.destroyed).ToArray();
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in Live())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    yield return go;
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c))
                        yield return c;
            }
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            if (!root.activeInHierarchy)
                yield break;
            yield return root;
            foreach (Transform child in root.transform.children.ToArray())
                foreach (GameObject go in Hierarchy(child.gameObject))
                    yield return go;
        }

        static Assembly game;

        // The game's component class of that name (the game's scripts are loaded by name, as Unity does).
        public static Type FindType(string className)
        {
            return FindType(className, typeof(Component));
        }

        internal static Type FindBehaviour(string className)
        {
            return FindType(className, typeof(StateMachineBehaviour));
        }

        static Type FindType(string className, Type kind)
        {
            if (game == null)
            {
                try
                {
                    game = Assembly.Load("Assembly-CSharp");
                }
                catch (System.IO.FileNotFoundException)
                {
                    return null;
                }
            }
            return game.GetTypes().Concat(typeof(Engine).Assembly.GetTypes())
                .FirstOrDefault(t => t.Name == className && kind.IsAssignableFrom(t) && !t.IsAbstract);
        }

        // ---- scene building, for the Player ----

        public static void BeginScene()
        {
            loading = true;
        }

        // A scene object, or with asset an object of a prefab; without placeholder it holds only what it is given.
        public static GameObject CreateSceneObject(string name, bool active, GameObject parent, bool asset = false, bool placeholder = true)
        {
            GameObject go = new GameObject(name, asset) { placeholder = placeholder, sceneObject = !asset };
            go.selfActive = active;
            if (parent != null)
                go.transform.SetParent(parent.transform, false);
            return go;
        }

        // A component as the scene or prefab file holds it: its inspector values are set before it wakes.
        public static Component AddComponent(GameObject go, Type type, Action<Component> configure)
        {
            Component c = go.components.FirstOrDefault(x => !x.destroyed && x.GetType() == type);
            if (c != null)
            {
                configure(c);
                return c;
            }
            c = (Component)Activator.CreateInstance(type);
            c.gameObject = go;
            go.components.Add(c);
            configure(c);
            Added(c);
            return c;
        }

        public static void EndScene()
        {
            loading = false;
            foreach (Component c in deferred.ToArray())
                Added(c);
            deferred.Clear();
        }

        // ---- lifecycle ----

        internal static void Added(Component c)
        {
            GameObject go = c.gameObject;
            if (loading && !go.asset)
            {
                deferred.Add(c);
                return;
            }
            if (go.placeholder)
                FillFields(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || go.asset)
                return;
            if (!behaviours.Contains(mb))
                behaviours.Add(mb);
            if (go.activeInHierarchy)
                Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null, false);
            }
            if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable", null, false);
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Call(mb, "OnDisable", null, false);
            }
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (go.asset || loading)
                return;
            foreach (GameObject g in Subtree(go, active))
            {
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.destroyed)
                        continue;
                    if (active)
                        Wake(mb);
                    else
                    {
                        Sleep(mb);
                        StopCoroutines(mb);
                    }
                }
            }
        }

        // The objects whose activeInHierarchy follows go's: go and the children that are themselves active.
        static IEnumerable<GameObject> Subtree(GameObject go, bool active)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.selfActive)
                    foreach (GameObject g in Subtree(child.gameObject, active))
                        yield return g;
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.gameObject == null || !mb.gameObject.activeInHierarchy || loading)
                return;
            if (b.enabled)
                Wake(mb);
            else
                Sleep(mb);
        }

        // ---- the frame ----

        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        static double nextFrame;

        // One frame, paced at 1/30 s of real time.
        public static void RunFrame()
        {
            double wait = nextFrame - clock.Elapsed.TotalSeconds;
            if (wait > 0 && Paced)
                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(wait));
            nextFrame = Math.Max(Paced ? nextFrame : 0, clock.Elapsed.TotalSeconds - Time.Frame) + Time.Frame;
            Time.Advance();
            Physics.TriggerPass();
            // No FixedUpdate message is ever sent, and triggers are processed once per frame
            // before Start, unlike Unity, which runs physics and FixedUpdate on a fixed timestep,
            // possibly several times or not at all in a frame.
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && !mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Call(mb, "Start", null, false);
                }
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled)
                    Call(mb, "Update", null, false);
            foreach (Animator a in FindObjects(typeof(Animator)).ToArray())
                if (a.enabled && !a.destroyed)
                    a.Tick(Time.deltaTime);
            foreach (Animation a in FindObjects(typeof(Animation)).ToArray())
                if (a.enabled && !a.destroyed)
                    a.Tick(Time.deltaTime);
            foreach (NavMeshAgent n in FindObjects(typeof(NavMeshAgent)).ToArray())
                if (n.enabled && !n.destroyed)
                    n.Tick(Time.deltaTime);
            RunInvokes();
            StepCoroutines(false);
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled)
                    Call(mb, "LateUpdate", null, false);
            StepCoroutines(true);
            Input.EndFrame();
            RunDestroyQueue();
            if (pendingScene != null)
                LoadPendingScene();
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || inv.Due > Time.time)
                    continue;
                if (inv.Target.destroyed)
                {
                    invokes.Remove(inv);
                    continue;
                }
                if (inv.Repeat > 0f)
                    inv.Due += inv.Repeat;
                else
                    invokes.Remove(inv);
                Call(inv.Target, inv.Method, null, false);
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { Target = mb, Method = method, Due = Time.time + time, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(i => i.Target == (object)mb && (method == null || i.Method == method));
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = mb, routine = routine };
            if (routine == null)
            {
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner == (object)mb)
                {
                    co.done = true;
                    coroutines.Remove(co);
                }
            }
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.waitEndOfFrame != endOfFrame)
                    continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    coroutines.Remove(co);
                    continue;
                }
                if (co.waitFor != null && !co.waitFor.done)
                    continue;
                if (co.operation != null && !co.operation.isDone)
                    continue;
                if (co.waitUntil > Time.time)
                    continue;
                Step(co);
            }
        }

        static void Step(Coroutine co)
        {
            co.waitFor = null;
            co.operation = null;
            co.waitUntil = 0f;
            co.waitEndOfFrame = false;
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            object y = co.routine.Current;
            if (y is WaitForSeconds)
                co.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
            else if (y is WaitForEndOfFrame)
                co.waitEndOfFrame = true;
            else if (y is Coroutine)
                co.waitFor = (Coroutine)y;
            else if (y is IEnumerator)
                co.waitFor = StartCoroutine(co.owner, (IEnumerator)y);
            else if (y is AsyncOperation)
                co.operation = (AsyncOperation)y;
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunDestroyQueue()
        {
            foreach (KeyValuePair<Object, float> entry in destroyQueue.ToArray())
            {
                if (entry.Value > Time.time)
                    continue;
                destroyQueue.Remove(entry);
                if (!entry.Key.destroyed)
                    DestroyNow(entry.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.transform.parent != null && !go.transform.parent.gameObject.destroyed)
                    go.transform.parent.children.Remove(go.transform);
                DestroyTree(go);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                // Destroying a Transform is silently ignored here, unlike Unity, which logs an
                // error and tells the caller to destroy the GameObject instead.
                if (c is Transform)
                    return;
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (!(c is Transform))
                    DestroyComponent(c);
            foreach (Transform child in go.transform.children.ToArray())
                DestroyTree(child.gameObject);
            go.transform.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mb.destroyed)
            {
                if (mb.gameObject.activeInHierarchy)
                    Sleep(mb);
                if (mb.awoken)
                    Call(mb, "OnDestroy", null, false);
                behaviours.Remove(mb);
                invokes.RemoveAll(i => i.Target == (object)mb);
                StopCoroutines(mb);
            }
            c.destroyed = true;
        }

        // ---- scenes ----

        internal static AsyncOperation RequestScene(string name)
        {
            pendingScene = name;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (GameObject go in Live().ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
                    DestroyNow(go);
            destroyQueue.RemoveAll(e => e.Key.destroyed);
            LoadedScene = name;
            if (SceneLoader != null)
                SceneLoader(name);
        }

        static void LoadPendingScene()
        {
            AsyncOperation op = pendingOperation;
            LoadScene(pendingScene);
            if (op != null)
                op.isDone = true;
        }

        // Forget everything: for a fresh start in the same process.
        public static void Reset()
        {
            // Again while some go: an OnDestroy that asks for a singleton makes it anew.
            while (Live().Any(g => g.transform.parent == null))
                foreach (GameObject go in Live().ToArray())
                    if (go.transform.parent == null)
                        DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            deferred.Clear();
            Errors.Clear();
            ArrayLengths.Clear();
            Resources.Clear();
            Input.Clear();
            Time.Reset();
            loading = false;
            pendingScene = null;
            QuitRequested = false;
            LoadedScene = "";
        }

        // ---- messages ----

        internal static void Send(GameObject go, string method, object value, bool hasValue)
        {
            if (go == null || !go.activeInHierarchy)
                return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed)
                    Call(mb, method, value, hasValue);
        }

        internal static object Call(object target, string method, object value, bool hasValue)
        {
            MethodInfo m = Find(target.GetType(), method, hasValue ? 1 : 0);
            if (m == null)
                return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { hasValue ? value : DefaultOf(ps[0].ParameterType) };
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator && target is MonoBehaviour && method == "Start")
                    return StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        static object DefaultOf(Type t)
        {
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }

        // The method of that name, taking the argument count asked for if there is one, else the other (0 or 1).
        static MethodInfo Find(Type type, string method, int count)
        {
            string key = type.FullName + ":" + method + count;
            MethodInfo m;
            if (methods.TryGetValue(key, out m))
                return m;
            List<MethodInfo> all = new List<MethodInfo>();
            for (Type t = type; t != null; t = t.BaseType)
                all.AddRange(t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly).Where(x => x.Name == method && x.GetParameters().Length <= 1));
            m = all.FirstOrDefault(x => x.GetParameters().Length == count) ?? all.FirstOrDefault();
            methods[key] = m;
            return m;
        }

        public static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                // The copy shares every reference-type field, such as arrays and lists, with the
                // original and keeps its name, unlike Unity, which copies an Object's serialized
                // data and appends "(Clone)" to its name.
                Object copy = (Object)CloneShallow(original);
                copy.destroyed = false;
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            bool wasLoading = loading;
            loading = true;
            GameObject clone = CloneTree(go, map);
            clone.name = go.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToArray())
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            if (parent != null)
                clone.transform.SetParent(parent, position.HasValue);
            if (position.HasValue)
            {
                clone.transform.position = position.Value;
                clone.transform.rotation = rotation.Value;
            }
            loading = wasLoading;
            if (!loading)
            {
                foreach (KeyValuePair<object, object> pair in map)
                {
                    MonoBehaviour mb = pair.Value as MonoBehaviour;
                    if (mb == null)
                        continue;
                    behaviours.Add(mb);
                    if (mb.gameObject.activeInHierarchy)
                        Wake(mb);
                }
            }
            else
                deferred.AddRange(map.Values.OfType<MonoBehaviour>());
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, false);
            go.placeholder = src.placeholder;
            go.selfActive = src.selfActive;
            go.layer = src.layer;
            go.tag = src.tag;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.SetParent(go.transform, false);
            }
            return go;
        }

        static readonly Type[] baseTypes = { typeof(Object), typeof(Component), typeof(MonoBehaviour) };

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            if (src is Behaviour)
                ((Behaviour)dst).isEnabled = ((Behaviour)src).isEnabled;
            bool stub = src.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = src.GetType(); t != null && !baseTypes.Contains(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(Behaviour) || f.IsInitOnly || f.IsLiteral)
                        continue;
                    if (!stub && !IsSerialized(f))
                        continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsDefined(typeof(NonSerializedAttribute), false))
                return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null)
                return null;
            object mapped;
            if (map.TryGetValue(v, out mapped))
                return mapped;
            Array a = v as Array;
            if (a != null)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            IList list = v as IList;
            if (list != null && v.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list)
                    n.Add(CopyValue(item, map));
                return n;
            }
            // An instance of a serializable class, or any other object that is neither mapped, an
            // array nor a generic list, is shared by the original and the clone, unlike Unity,
            // which gives the clone its own copy of serialized class fields.
            return v;
        }

        static object CloneShallow(object o)
        {
            return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
        }

        // ---- placeholders ----

        static int fillDepth;

        static void FillFields(Component c)
        {
            if (fillDepth > 3)
                return;
            fillDepth++;
            try
            {
                FillEach(c);
            }
            finally
            {
                fillDepth--;
            }
        }

        static void FillEach(Component c)
        {
            for (Type t = c.GetType(); t != null && !baseTypes.Contains(t) && t != typeof(Behaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    // On placeholder objects, a null serialized field that takes a
                    // UnityEngine.Object gets a made-up object, and an array of them gets
                    // placeholders up to the length the Player sets, unlike Unity, where an
                    // unassigned reference stays unassigned.
                    if (!IsSerialized(f) || f.IsInitOnly || f.GetValue(c) != null)
                        continue;
                    Type ft = f.FieldType;
                    if (typeof(Object).IsAssignableFrom(ft))
                        f.SetValue(c, Placeholder(c, f.Name, ft));
                    else if (ft.IsArray)
                        f.SetValue(c, PlaceholderArray(c, t.Name + "." + f.Name, f.Name, ft.GetElementType()));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                        f.SetValue(c, Activator.CreateInstance(ft));
                }
            }
        }

        static Array PlaceholderArray(Component c, string key, string name, Type element)
        {
            int length;
            if (!ArrayLengths.TryGetValue(key, out length) || !typeof(Object).IsAssignableFrom(element))
                length = 0;
            Array a = Array.CreateInstance(element, length);
            for (int i = 0; i < length; i++)
                a.SetValue(Placeholder(c, name + i, element), i);
            return a;
        }

        static Object Placeholder(Component c, string name, Type type)
        {
            GameObject owner = c.gameObject;
            GameObject named = owner.asset ? null : SceneObject(name) ?? (name.EndsWith("Obj") ? SceneObject(name.Substring(0, name.Length - 3)) : null);
            if (type == typeof(GameObject))
                return named ?? NewChild(owner, name);
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (named != null)
                    return named.GetComponent(type);
                if (type.IsAbstract)
                    return null;
                if (type.Assembly != typeof(Engine).Assembly)
                {
                    Component existing = owner.transform.root.gameObject.GetComponentsInChildren<Component>(true).FirstOrDefault(x => type.IsInstanceOfType(x))
                        ?? (owner.asset ? null : (Component)FindObjects(type).FirstOrDefault());
                    if (existing != null)
                        return existing;
                }
                return NewChild(owner, name).AddComponent(type);
            }
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
                return null;
            Object blank = (Object)Activator.CreateInstance(type);
            blank.name = name;
            return blank;
        }

        static GameObject SceneObject(string name)
        {
            return objects.FirstOrDefault(g => !g.destroyed && g.sceneObject && g.name == name);
        }

        static GameObject NewChild(GameObject owner, string name)
        {
            GameObject child = new GameObject(name, owner.asset) { placeholder = true };
            child.transform.SetParent(owner.transform, false);
            return child;
        }
    }
}
