// Stand-in for the Unity engine (not the engine itself): holds the scene's objects and runs their
// scripts frame by frame, as the engine would, with no renderer; the console shows what a screen
// and speakers would.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(GameObject obj, double at)> removals = new List<(GameObject, double)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static double now;

        public static void Show(string text)
        {
            System.Console.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0,7:0.00}  {1}", now, text));
        }

        /// <summary>
        /// One frame of 0.02 s: Start, FixedUpdate, physics, Update, coroutines, LateUpdate, the
        /// removals that came due, then a scene load that was asked for.
        /// </summary>
        public static void Step()
        {
            Time.deltaTime = 0.02f;
            now += Time.deltaTime;
            foreach (Behaviour behaviour in Live<Behaviour>().Where(b => !b.started && b.enabled))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Run("FixedUpdate");
            Physics.Simulate(Time.deltaTime);
            Run("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.gameObject.destroyed || !coroutine.Resume())
                {
                    coroutines.Remove(coroutine);
                }
            }
            Run("LateUpdate");
            foreach (var removal in removals.Where(r => r.at <= now + 1e-6).ToArray())
            {
                removals.Remove(removal);
                Remove(removal.obj);
            }
            SceneManager.Finish();
            Input.Clear();
        }

        static void Run(string method)
        {
            foreach (Behaviour behaviour in Live<Behaviour>().Where(b => b.started))
            {
                if (behaviour.enabled && behaviour.gameObject.activeSelf)
                {
                    Call(behaviour, method);
                }
            }
        }

        internal static T[] Live<T>()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();
        }

        internal static void Call(Component component, string method, params object[] arguments)
        {
            component.GetType().GetMethod(method, Members)?.Invoke(component, arguments);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            if (coroutine.Resume())
            {
                coroutines.Add(coroutine);
            }
            return coroutine;
        }

        internal static void Destroy(GameObject obj, float delay)
        {
            if (obj.inScene)
            {
                removals.Add((obj, now + delay));
            }
        }

        static void Remove(GameObject obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            obj.destroyed = true;
            foreach (Component component in obj.components.ToArray())
            {
                Call(component, "OnDestroy");
            }
            objects.Remove(obj);
            Show("removed " + obj.name + " at " + obj.transform.position);
        }

        internal static void Clear()
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            removals.Clear();
            coroutines.Clear();
            Physics.contacts.Clear();
        }

        internal static void Awake(GameObject obj)
        {
            if (obj.inScene && obj.activeSelf)
            {
                foreach (Component component in obj.components.Where(c => !c.awoken).ToArray())
                {
                    component.awoken = true;
                    Call(component, "Awake");
                }
            }
        }

        /// <summary>
        /// Copies a prefab's object with its components and field values; fields that point at the
        /// prefab's own object or components point at the copy's.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.activeSelf = original.activeSelf;
            Dictionary<object, object> map = new Dictionary<object, object> { [original] = copy, [original.transform] = copy.transform };
            foreach (Component component in original.components.Skip(1))
            {
                Component twin = (Component)System.Activator.CreateInstance(component.GetType());
                twin.gameObject = copy;
                copy.components.Add(twin);
                map[component] = twin;
            }
            foreach (Component component in original.components.Skip(1))
            {
                for (System.Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(Members | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(component);
                        field.SetValue(map[component], value != null && map.TryGetValue(value, out object own) ? own : value);
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Show("spawned " + copy.name + " at " + position);
            Awake(copy);
            return copy;
        }

        /// <summary>
        /// Sets a serialized field by name, as the engine's scene loading does.
        /// </summary>
        public static T Set<T>(this T component, string field, object value) where T : Component
        {
            for (System.Type type = component.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, Members | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    info.SetValue(component, value);
                    return component;
                }
            }
            throw new System.MissingFieldException(component.GetType().Name, field);
        }

        /// <summary>
        /// A prefab: an object outside the scene, which runs nothing and is never found.
        /// </summary>
        public static GameObject Prefab(string name, string tag = "Untagged")
        {
            GameObject prefab = new GameObject(name) { tag = tag };
            objects.Remove(prefab);
            prefab.inScene = false;
            return prefab;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        double resumeAt;

        internal bool Resume()
        {
            if (Engine.now + 1e-6 < resumeAt || !owner.gameObject.activeSelf)
            {
                return true;
            }
            if (!routine.MoveNext())
            {
                return false;
            }
            // null waits for the next frame.
            resumeAt = Engine.now + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime / 2);
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
