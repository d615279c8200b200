// Stand-in for Unity's engine (UnityEngine): scene objects, components, transforms, frames and
// coroutines, written from the game's calls so its scripts run here. It is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Stand-in only: the scene's objects, one frame of the player loop, and clearing.</summary>
    public static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>Start once for new behaviours, then Update, then LateUpdate, then each running coroutine once.</summary>
        public static void RunFrame()
        {
            foreach (MonoBehaviour behaviour in ActiveBehaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            ActiveBehaviours().ForEach(b => Call(b, "Update"));
            ActiveBehaviours().ForEach(b => Call(b, "LateUpdate"));
            // Yielded values are ignored: each coroutine resumes once per frame, after LateUpdate,
            // whatever it yielded, while Unity waits on a yielded WWW, coroutine or wait
            // instruction before resuming.
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutines.Contains(coroutine) && !coroutine.routine.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
        }

        public static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
        }

        private static List<MonoBehaviour> ActiveBehaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Call(Component component, string method)
        {
            component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(component, null);
        }
    }

    public class Object
    {
        public string name { get; set; }

        /// <summary>Copies the object (or the component's object) into the scene as "name(Clone)".</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only the component types are copied, not field values, children, parent or the
            // active state, unlike Unity, which clones the whole hierarchy with its serialized
            // values.
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)", source.components.Select(c => c.GetType()).ToArray());
            return original is GameObject ? copy as T : copy.components.First(c => c.GetType() == original.GetType()) as T;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private readonly bool isAsset;

        public GameObject(string name, params Type[] components) : this(name, false, components)
        {
        }

        /// <summary>An asset object stays outside the scene and its components get no Awake.</summary>
        internal GameObject(string name, bool isAsset, Type[] components)
        {
            this.name = name;
            this.isAsset = isAsset;
            transform = components.Any(t => typeof(RectTransform).IsAssignableFrom(t)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            if (!isAsset)
            {
                Scene.objects.Add(this);
            }
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable or OnDisable, and Awake on first
        /// activation.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (!isAsset)
            {
                // Awake runs at once even on an inactive object, whereas Unity defers Awake until
                // the object is first active.
                Scene.Call(component, "Awake");
            }
            return component;
        }

        /// <summary>The first active scene object of that name.</summary>
        public static GameObject Find(string name)
        {
            return Scene.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 localPosition { get; set; }

        public Vector3 localEulerAngles { get; set; }

        /// <summary>The parent's position plus the local one; no rotation or scale.</summary>
        public Vector3 position => parent == null ? localPosition : parent.position + localPosition;

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                localPosition = parent == null ? worldPosition : worldPosition - parent.position;
            }
        }

        public Transform Find(string name)
        {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            // Adds only the world position; Unity's TransformPoint also applies rotation and
            // scale.
            return this.position + position;
        }

        public void Rotate(Vector3 eulers)
        {
            localEulerAngles += eulers;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>The rect of sizeDelta, centred on the pivot.</summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs to the first yield at once; each frame then resumes it once.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            if (routine.MoveNext())
            {
                Scene.coroutines.Add(coroutine);
            }
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            Scene.coroutines.Remove(routine);
        }
    }

    public sealed class Coroutine
    {
        internal readonly IEnumerator routine;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second, while Unity reports the real time of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public class Camera : Component
    {
    }

    public static class RectTransformUtility
    {
        /// <summary>With a null camera: the point minus the rect's position.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}
