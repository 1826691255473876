// A stand-in for the Unity engine (see the README): the engine's part, which loads the scenes and plays the
// frames for the host (example/ and tests).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<Object, float> destroys = new Dictionary<Object, float>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore;
        internal static string[] scenes;
        internal static Scene active;
        internal static int? loading;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static Action<Scene> sceneLoaded;

        // Empties the world, sets the build list and loads the first scene; sceneLoaded builds each scene loaded.
        public static void Start(Action<Scene> sceneLoaded, string first, params string[] buildList)
        {
            objects.Clear();
            destroys.Clear();
            invokes.Clear();
            contacts.Clear();
            held.Clear();
            Time.time = 0;
            Engine.sceneLoaded = sceneLoaded;
            scenes = buildList;
            Load(Array.IndexOf(buildList, first));
        }

        // Keeps a GameObject out of the scene, as a prefab: its scripts never run.
        public static void Prefab(GameObject original)
        {
            objects.Remove(original);
        }

        // Plays one frame, in Unity's order, with these keys held.
        public static void Step(params KeyCode[] keys)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
            Time.time += Time.deltaTime;
            foreach (var behaviour in Behaviours().Where(b => !b.started && b.enabled))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Broadcast("FixedUpdate");
            Contacts();
            Broadcast("Update");
            foreach (var call in invokes.Where(c => c.due <= Time.time).ToList())
            {
                invokes.Remove(call);
                Send(call.behaviour, call.method);
            }
            GUI.lastLabel = null;
            Broadcast("OnGUI");
            foreach (var obj in destroys.Where(d => d.Value <= Time.time).Select(d => d.Key).ToList())
            {
                destroys.Remove(obj);
                Remove(obj);
            }
            if (loading != null)
            {
                Load(loading.Value);
            }
        }

        // A message by name, private ones too, to an enabled behaviour of a live object; as in Unity, an
        // exception in it is logged and the frame goes on.
        internal static void Send(Component target, string method, object argument = null)
        {
            if (target is MonoBehaviour behaviour && behaviour && behaviour.enabled
                && target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) is MethodInfo found)
            {
                try
                {
                    found.Invoke(target, found.GetParameters().Length == 0 ? null : new[] { argument });
                }
                catch (TargetInvocationException e)
                {
                    Console.Error.WriteLine(e.InnerException);
                }
            }
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        static void Broadcast(string method)
        {
            Behaviours().ForEach(b => Send(b, method));
        }

        // Each pair of enabled colliders that overlap or touch, where at least one side has a Rigidbody2D.
        static void Contacts()
        {
            var colliders = objects.SelectMany(o => o.components).OfType<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Rigidbody2D a = colliders[i].attachedRigidbody, b = colliders[j].attachedRigidbody;
                    if ((a || b) && a != b && colliders[i].Touches(colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach (var pair in contacts.Where(p => !now.Contains(p)))
            {
                Tell(pair, "Exit");
            }
            foreach (var pair in now)
            {
                Tell(pair, contacts.Contains(pair) ? "Stay" : "Enter");
            }
            contacts = now;
        }

        static void Tell((Collider2D a, Collider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            foreach (var (self, other) in new[] { pair, (pair.b, pair.a) })
            {
                foreach (var component in self.gameObject.components.ToList())
                {
                    Send(component, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", trigger ? other : new Collision2D { gameObject = other.gameObject });
                }
            }
        }

        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            if (obj is GameObject gameObject)
            {
                objects.Remove(gameObject);
                gameObject.transform.destroyed = true;
                gameObject.components.ForEach(c => c.destroyed = true);
                gameObject.transform.children.ForEach(child => Remove(child.gameObject));
            }
        }

        static bool Kept(GameObject gameObject) => gameObject.kept || gameObject.transform.parent && Kept(gameObject.transform.parent.gameObject);

        // Every object not kept by DontDestroyOnLoad goes, then the host builds the scene.
        static void Load(int index)
        {
            loading = null;
            objects.Where(o => !Kept(o)).ToList().ForEach(Remove);
            active = new Scene { buildIndex = index, name = scenes[index] };
            sceneLoaded(active);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.active;

        public static int sceneCountInBuildSettings => Engine.scenes.Length;

        public static void LoadScene(string sceneName)
        {
            LoadScene(Array.IndexOf(Engine.scenes, sceneName));
        }

        // At the end of the frame; an index past the build list logs an error and loads nothing.
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.scenes.Length)
            {
                Console.Error.WriteLine("Scene " + sceneBuildIndex + " couldn't be loaded: it is not in the build list");
                return;
            }
            Engine.loading = sceneBuildIndex;
        }
    }
}
