// Stands in for the Unity engine (the host, not rebuilt here): the scene, the frame loop, messages,
// prefabs and scene loading. EngineHost is the stand-in's own door for the program that plays the
// host's part (example/) and for the tests; the scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal class Timer { public string method; public float due, rate; }
        internal class Routine { public IEnumerator iterator; public float resumeAt; public int frame; }

        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int? sceneToLoad;
        static bool building;
        static int frameCount;

        public static bool QuitRequested { get; internal set; }

        /// <summary>The index of the scene that was loaded last.</summary>
        public static int LoadedScene { get; private set; }

        /// <summary>Registers the code that builds scene index, as the scenes of a build do.</summary>
        public static void RegisterScene(int index, Action build) { builders[index] = build; }

        /// <summary>Clears everything, then builds scene index as the first scene of a run.</summary>
        public static void Start(int index)
        {
            foreach (GameObject go in scene.ToArray()) go.keepOnLoad = false;
            Time.time = 0f;
            Time.timeScale = 1f;
            Time.deltaTime = Time.fixedDeltaTime;
            Input.Clear();
            QuitRequested = false;
            sceneToLoad = null;
            doomed.Clear();
            frameCount = 0;
            Physics2D.Clear();
            Build(index, false);
        }

        /// <summary>Keeps a finished hierarchy out of the scene as a template for Instantiate.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (GameObject go in Hierarchy(root)) scene.Remove(go);
            return root;
        }

        /// <summary>Runs frames, stopping early when the run has been asked to quit.</summary>
        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>Presses a key for one frame and releases it in the next.</summary>
        public static void Press(KeyCode key)
        {
            Input.down = key;
            Run(1);
            Input.down = null;
            Input.up = key;
            Run(1);
            Input.up = null;
        }

        /// <summary>What a UI control does: SendMessage to the scene's object of that name.</summary>
        public static void Click(string objectName, string methodName, object value)
        {
            GameObject target = scene.Find(go => go.name == objectName && go.activeInHierarchy) ?? scene.Find(go => go.name == objectName);
            if (target == null) Debug.Log("No object named " + objectName);
            else target.SendMessage(methodName, value);
        }

        static void Frame()
        {
            frameCount++;
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started) { b.started = true; Call(b, "Start"); }
            if (Time.timeScale > 0f)
            {
                foreach (MonoBehaviour b in Behaviours()) Call(b, "FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            foreach (MonoBehaviour b in Behaviours()) Call(b, "Update");
            foreach (MonoBehaviour b in Behaviours())
                foreach (Timer t in b.timers.ToArray())
                {
                    if (Time.time + 1e-4f < t.due || !b.timers.Contains(t) || b.destroyPending) continue;
                    if (t.rate > 0f) t.due += t.rate; else b.timers.Remove(t);
                    Call(b, t.method);
                }
            foreach (MonoBehaviour b in Behaviours())
                foreach (Routine r in b.routines.ToArray())
                    if (r.frame < frameCount && Time.time >= r.resumeAt && b.routines.Contains(r)) Resume(b, r);
            foreach (Object o in doomed.ToArray()) Remove(o);
            doomed.Clear();
            if (sceneToLoad.HasValue)
            {
                int index = sceneToLoad.Value;
                sceneToLoad = null;
                Build(index, true);
            }
        }

        static void Build(int index, bool notify)
        {
            foreach (GameObject go in scene.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad) Remove(go);
            LoadedScene = index;
            building = true;
            try
            {
                if (builders.TryGetValue(index, out Action build)) build();
            }
            finally { building = false; }
            foreach (GameObject go in scene.ToArray()) Wake(go);
            if (notify)
                foreach (MonoBehaviour b in Behaviours()) Call(b, "OnLevelWasLoaded", index);
        }

        internal static void LoadScene(int index) { sceneToLoad = index; }

        internal static void Register(GameObject go) { scene.Add(go); }

        /// <summary>The scene's active objects that are not being destroyed, in the order they were made.</summary>
        internal static List<GameObject> Live()
        {
            return scene.FindAll(go => go.activeInHierarchy && !go.destroyPending);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in Live())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour b && b.enabled && b.awoken && !c.destroyPending) all.Add(b);
            return all;
        }

        static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToArray())
                foreach (GameObject go in Hierarchy(child.gameObject)) yield return go;
        }

        /// <summary>Awake, once, for each behaviour of an active object in the scene; deferred while a scene is built.</summary>
        internal static void Wake(GameObject root)
        {
            if (building || !scene.Contains(root)) return;
            foreach (GameObject go in Hierarchy(root))
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj == null || obj.destroyPending) return;
            obj.destroyPending = true;
            if (obj is GameObject go) foreach (GameObject child in Hierarchy(go)) child.destroyPending = true;
            doomed.Add(obj);
        }

        static void Remove(Object obj)
        {
            if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject root = (GameObject)obj;
            foreach (GameObject go in Hierarchy(root))
            {
                go.destroyed = go.destroyPending = true;
                go.transform.destroyed = true;
                foreach (Component comp in go.components) comp.destroyed = true;
                scene.Remove(go);
            }
            root.transform.parent = null;
        }

        internal static Object Instantiate(Object original, Vector3 position)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopySerialized(c, (Component)pair.Value, map);
            Wake(copy);
            return map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.activeSelf };
            copy.transform.localPosition = source.transform.localPosition;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Clone(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
            }
            return copy;
        }

        // Copies what the engine serialises: public or [SerializeField] instance fields.
        static void CopySerialized(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            return value;
        }

        /// <summary>Calls a method by name on each behaviour of the object; false when none has it.</summary>
        internal static bool Send(GameObject go, string methodName, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b) received |= Call(b, methodName, value);
            return received;
        }

        // Finds the method by name, private ones included; a script's exception is printed and play goes on.
        static bool Call(MonoBehaviour b, string methodName, object value = null)
        {
            MethodInfo m = Method(b.GetType(), methodName);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { Convert(value, ps[0].ParameterType) };
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }

        // A script's exception is printed with its type and message, and play goes on.
        static void LogException(Exception e) { Debug.Log(e.GetType().Name + ": " + e.Message); }

        static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            return System.Convert.ChangeType(value, type);
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            return methods[(type, name)] = found;
        }

        /// <summary>Runs a coroutine to its next yield: a WaitForSeconds waits in scaled time, anything else a frame.</summary>
        internal static void Resume(MonoBehaviour b, Routine r)
        {
            try
            {
                if (!r.iterator.MoveNext()) { b.routines.Remove(r); return; }
            }
            catch (Exception e)
            {
                LogException(e);
                b.routines.Remove(r);
                return;
            }
            r.frame = frameCount;
            r.resumeAt = Time.time + (r.iterator.Current is WaitForSeconds w ? w.seconds : 0f);
        }

        /// <summary>Sends a physics message to the behaviours of an object that is still in play.</summary>
        internal static void Notify(GameObject go, string methodName, object value)
        {
            if (go.activeInHierarchy && !go.destroyPending && scene.Contains(go)) Send(go, methodName, value);
        }
    }
}
