// The engine stand-in's frame loop, run by the host program or a test: Unity's message order at
// 60 frames a second with fixed steps of 0.02 s, key and tap input, and the printed event lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Action> later = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;
        static int building;

        public static Action<string> Output = Console.WriteLine;

        internal static bool Building
        {
            get { return building > 0; }
        }

        /// <summary>
        /// Prints one visible or audible event.
        /// </summary>
        public static void Log(string line)
        {
            Output(line);
        }

        /// <summary>
        /// Prints an exception and goes on, as Unity does with one thrown by a script.
        /// </summary>
        internal static void Error(Exception e)
        {
            // Only the exception's type, its message and the first line of its stack trace are
            // printed, all on one line. Unity's console keeps the whole stack trace.
            Log("error: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        }

        /// <summary>
        /// Drops every object, coroutine, tween, asset, setting and input, as a fresh start.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            later.Clear();
            Resources.Clear();
            SceneManager.scenes.Clear();
            SceneManager.loading.Clear();
            LayerMask.names.Clear();
            Physics2D.contacts.Clear();
            DG.Tweening.DOTween.Clear();
            Input.held.Clear();
            Input.pending.Clear();
            Input.NextFrame();
            PlayerPrefs.Reload();
            Random.InitState(0);
            Time.time = 0;
            Time.frameCount = 0;
            fixedTime = 0;
            building = 0;
            Screen.width = 1920;
            Screen.height = 1080;
        }

        /// <summary>
        /// Builds objects as a scene load does: no message runs until the build is over, then
        /// every active object gets Awake and OnEnable.
        /// </summary>
        public static void Build(Action build)
        {
            int first = objects.Count;
            building++;
            try
            {
                build();
            }
            finally
            {
                building--;
            }
            foreach (var go in objects.Skip(first).ToArray())
            {
                if (go.transform.parent == null)
                {
                    Activate(go);
                }
            }
        }

        /// <summary>
        /// Runs the action at the start of the next frame.
        /// </summary>
        public static void Later(Action action)
        {
            later.Add(action);
        }

        /// <summary>
        /// Every live object, active or not, in the order they were made; prefabs are left out.
        /// </summary>
        public static GameObject[] All()
        {
            return objects.Where(go => !go.InAsset).ToArray();
        }

        public static void Key(KeyCode key, bool down)
        {
            Input.pending.Add(new KeyValuePair<KeyCode, bool>(key, down));
        }

        public static void Tap()
        {
            Input.tapPending = true;
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds * 60);
            for (int i = 0; i < Math.Max(frames, 1); i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            foreach (var action in later.ToArray())
            {
                later.Remove(action);
                action();
            }
            SceneManager.Update();
            while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                fixedTime += Time.fixedDeltaTime;
                StartAll();
                Broadcast("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                Resume(Coroutine.Wait.Fixed);
            }
            StartAll();
            Broadcast("Update");
            Resume(Coroutine.Wait.Frame);
            DG.Tweening.DOTween.Step(Time.deltaTime);
            foreach (var animator in Live<Animator>())
            {
                animator.Step(Time.deltaTime);
            }
            foreach (var source in Live<AudioSource>())
            {
                source.Step(Time.deltaTime);
            }
            Broadcast("LateUpdate");
            Resume(Coroutine.Wait.EndOfFrame);
            coroutines.RemoveAll(c => c.done);
            DestroyQueued();
        }

        static IEnumerable<T> Live<T>() where T : Behaviour
        {
            return objects.ToArray().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).Where(b => b.enabled);
        }

        static void StartAll()
        {
            foreach (var b in Live<MonoBehaviour>())
            {
                if (!b.started && b.enabledCalled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (var b in Live<MonoBehaviour>())
            {
                if (b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    Send(b, message);
                }
            }
        }

        static void Resume(Coroutine.Wait stage)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.Ready(stage))
                {
                    c.Step();
                }
            }
        }

        /// <summary>
        /// A destroyed GameObject gets OnDisable through Deactivate, but this pass sends nothing
        /// else. A component destroyed on its own is removed with no OnDisable at all, although
        /// Unity sends OnDisable to an enabled behaviour it destroys.
        /// </summary>
        static void DestroyQueued()
        {
            foreach (var obj in destroyQueue.ToArray())
            {
                if (obj is GameObject go)
                {
                    Deactivate(go);
                    go.transform.parent?.children.Remove(go.transform);
                    MarkDestroyed(go);
                }
                else if (obj is Component c)
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
                else
                {
                    obj.destroyed = true;
                }
            }
            destroyQueue.Clear();
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (var child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
            go.components.ForEach(c => c.destroyed = true);
            go.destroyed = true;
            objects.Remove(go);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[(type, name)] = method;
            }
            return method;
        }

        /// <summary>
        /// Calls a message method (Awake, Update, OnTriggerEnter2D...) if the component has one.
        /// </summary>
        internal static void Send(Component c, string message, object arg = null)
        {
            MethodInfo method = FindMethod(c.GetType(), message);
            if (method == null || c.destroyed)
            {
                return;
            }
            try
            {
                object result = method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { arg });
                // Any message whose method returns an IEnumerator is started as a coroutine,
                // including Awake and Update. Unity lets only some messages, such as Start and the
                // collision and trigger ones, run as coroutines, and Awake cannot.
                if (result is IEnumerator routine && c is MonoBehaviour mb)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Error(e.InnerException);
            }
        }

        /// <summary>
        /// Sends Awake and OnEnable to what has just become active under this object.
        /// </summary>
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (var c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (!c.awoken)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                }
                if (c is Behaviour b && b.enabled && !c.enabledCalled && go.activeInHierarchy)
                {
                    c.enabledCalled = true;
                    Send(c, "OnEnable");
                }
            }
            foreach (var child in go.transform.children.ToArray())
            {
                Activate(child.gameObject);
            }
        }

        /// <summary>
        /// Sends OnDisable under this object and stops its coroutines.
        /// </summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c.enabledCalled)
                {
                    c.enabledCalled = false;
                    Send(c, "OnDisable");
                }
                foreach (var routine in coroutines)
                {
                    if (routine.owner == c)
                    {
                        routine.done = true;
                    }
                }
            }
            foreach (var child in go.transform.children.ToArray())
            {
                Deactivate(child.gameObject);
            }
        }
    }
}
