// Stand-in for the Unity engine: the player loop that the host runs a frame at a time, with the
// lifecycle messages, triggers, animators, particles, coroutines, deferred destroys and Instantiate.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(Object target, float time)> destroys = new List<(Object, float)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static float fixedTime;

        public static void RunFrame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                lifecycle();
                foreach (MonoBehaviour behaviour in running())
                    call(behaviour, "FixedUpdate");
                triggers();
            }
            lifecycle();
            foreach (MonoBehaviour behaviour in running())
                call(behaviour, "Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
                if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy || (Time.time >= coroutine.resumeAt && !coroutine.step()))
                    coroutines.Remove(coroutine);
            foreach (Animator animator in all<Animator>())
                animator.advance(Time.deltaTime);
            foreach (ParticleSystem particles in all<ParticleSystem>())
                particles.simulate(Time.deltaTime);
            foreach (Camera camera in all<Camera>().Where(c => c.isActiveAndEnabled))
                foreach (MonoBehaviour behaviour in running().Where(b => b.gameObject == camera.gameObject))
                    call(behaviour, "OnRenderImage", new RenderTexture(), new RenderTexture());
            foreach (var entry in destroys.ToArray())
                if (entry.time <= Time.time)
                {
                    destroys.Remove(entry);
                    destroyNow(entry.target);
                }
            Input.endFrame();
        }

        static T[] all<T>() => objects.SelectMany(o => o.components.OfType<T>()).ToArray();
        static MonoBehaviour[] running() => all<MonoBehaviour>().Where(b => b.started && b.isActiveAndEnabled).ToArray();

        static void lifecycle()
        {
            for (int count = -1; count != objects.Count;)
            {
                count = objects.Count;
                foreach (MonoBehaviour behaviour in all<MonoBehaviour>())
                {
                    bool active = behaviour.gameObject.activeInHierarchy && !behaviour.destroyed;
                    if (active && !behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        call(behaviour, "Awake");
                    }
                    bool on = active && behaviour.enabled;
                    if (on != behaviour.onEnabled)
                    {
                        behaviour.onEnabled = on;
                        call(behaviour, on ? "OnEnable" : "OnDisable");
                    }
                }
            }
            foreach (MonoBehaviour behaviour in all<MonoBehaviour>().Where(b => b.onEnabled && !b.started))
            {
                behaviour.started = true;
                call(behaviour, "Start");
            }
        }

        internal static void call(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            // An exception from a message escapes RunFrame here, whereas Unity logs an exception
            // from a script callback and goes on running the other scripts.
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void sendMessage(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
                call(behaviour, message, args);
        }

        /// <summary>
        /// Any overlapping pair of active colliders gets trigger messages here with no Rigidbody2D
        /// needed, and OnTriggerExit2D is never sent; Unity needs a Rigidbody2D and sends an exit
        /// message when contact ends.
        /// </summary>
        static void triggers()
        {
            Collider2D[] colliders = all<Collider2D>().Where(c => c.isActiveAndEnabled).ToArray();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (!Collider2D.overlap(pair.Item1, pair.Item2))
                        continue;
                    string message = contacts.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    touching.Add(pair);
                    sendMessage(pair.Item1.gameObject, message, pair.Item2);
                    sendMessage(pair.Item2.gameObject, message, pair.Item1);
                }
            contacts = touching;
        }

        internal static void destroy(Object target, float delay)
        {
            if (!(target is null))
                destroys.Add((target, Time.time + delay));
        }

        /// <summary>
        /// Destroyed behaviours never receive OnDestroy in this stub, though Unity sends it.
        /// </summary>
        static void destroyNow(Object target)
        {
            if (target.destroyed)
                return;
            if (target is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform)
                    destroyNow(child.gameObject);
                foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
                    disable(behaviour);
                foreach (Component component in gameObject.components)
                    component.destroyed = true;
                gameObject.transform.parent?.children.Remove(gameObject.transform);
                objects.Remove(gameObject);
            }
            else if (target is Component component)
            {
                if (component is MonoBehaviour behaviour)
                    disable(behaviour);
                component.gameObject.components.Remove(component);
            }
            target.destroyed = true;
        }

        static void disable(MonoBehaviour behaviour)
        {
            if (!behaviour.onEnabled)
                return;
            behaviour.onEnabled = false;
            call(behaviour, "OnDisable");
        }

        internal static void unload()
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent is null).ToArray())
                destroyNow(root);
            destroys.Clear();
            coroutines.Clear();
            contacts.Clear();
        }

        internal static void detach(GameObject asset)
        {
            asset.inScene = false;
            objects.Remove(asset);
            foreach (Transform child in asset.transform)
                detach(child.gameObject);
        }

        internal static GameObject clone(GameObject original)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = copyTree(original, null, copies);
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)).ToArray())
                copyFields(pair.Key, pair.Value, copies);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject copyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component copied = (Component)Activator.CreateInstance(component.GetType(), true);
                copied.gameObject = copy;
                copy.components.Add(copied);
                copies[component] = copied;
            }
            foreach (Transform child in original.transform)
                copyTree(child.gameObject, copy.transform, copies);
            return copy;
        }

        static void copyFields(object from, object to, Dictionary<Object, Object> copies)
        {
            for (Type type = from.GetType(); type != null && type != typeof(Object); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly)
                        field.SetValue(to, copyValue(field.GetValue(from), copies));
        }

        static object copyValue(object value, Dictionary<Object, Object> copies)
        {
            switch (value)
            {
                case Object reference:
                    return copies.TryGetValue(reference, out Object copy) ? copy : reference;
                case Array array:
                    Array copiedArray = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                        copiedArray.SetValue(copyValue(array.GetValue(i), copies), i);
                    return copiedArray;
                case Delegate call:
                    return call.Target is Object target && copies.TryGetValue(target, out Object newTarget) ? Delegate.CreateDelegate(call.GetType(), newTarget, call.Method) : call;
                case object serializable when value.GetType().Assembly != typeof(object).Assembly && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false):
                    object copiedObject = RuntimeHelpers.GetUninitializedObject(value.GetType());
                    copyFields(serializable, copiedObject, copies);
                    return copiedObject;
                default:
                    return value;
            }
        }
    }

    public static class Time
    {
        public static float time, deltaTime, fixedDeltaTime = 0.02f, timeScale = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here, unlike Unity, where Screen reports the real screen or window.
        /// </summary>
        public static int width = 1600, height = 900;
    }

    public static class Input
    {
        static bool pressed, wasPressed;
        public static Vector3 mousePosition;

        public static void SetMouse(bool buttonPressed, Vector3 position)
        {
            pressed = buttonPressed;
            mousePosition = position;
        }

        internal static void endFrame() => wasPressed = pressed;
        /// <summary>
        /// Only button 0 can read as pressed in this stub; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && pressed;
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed && !wasPressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && !pressed && wasPressed;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory here, unlike Unity, which keeps PlayerPrefs between runs.
        /// </summary>
        static Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key) => values.TryGetValue(key, out string value) ? value : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        static string key(string path) => path.Trim('/');
        static string folder(string path) => path.Contains('/') ? path.Substring(0, path.LastIndexOf('/')) : "";

        public static void Add(string path, GameObject prefab)
        {
            Engine.detach(prefab);
            prefab.name = key(path).Substring(folder(key(path)).Length).TrimStart('/');
            assets[key(path)] = prefab;
        }

        public static T Load<T>(string path) where T : Object => assets.TryGetValue(key(path), out Object asset) ? asset as T : null;
        public static T[] LoadAll<T>(string path) where T : Object => assets.Where(a => folder(a.Key) == key(path)).Select(a => a.Value).OfType<T>().ToArray();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Action[] scenes = new Action[0];

        /// <summary>
        /// The scene loads at once here, unlike Unity, where LoadScene completes in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.unload();
            scenes[sceneBuildIndex]();
        }
    }
}
