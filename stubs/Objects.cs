// Stand-in for the engine's object model (namespace UnityEngine): objects, game objects,
// components and transforms, with the members that the scripts call. The engine can't be had
// here; this lets the scripts run, and Engine.cs runs their frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName = string.Empty;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object equals null and converts to false.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a, bLive = b;
            if (!aLive || !bLive) return aLive == bLive;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;

        public override int GetHashCode() => base.GetHashCode();

        // Takes effect at the end of the frame, with the object's children.
        public static void Destroy(Object obj)
        {
            // Only a live game object is queued, so passing a component does nothing here, unlike
            // Unity, which removes a destroyed component from its game object.
            if (obj is GameObject go && go) Engine.destroyQueue.Add(go);
        }

        // Copies the object, its children and its scripts' fields; the copy is active and gets
        // Awake at once.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            var copy = Copy(source, null, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // The copy is made active whatever the state of the original, unlike Unity, where a
            // clone of an inactive object stays inactive.
            copy.activeSelf = true;
            foreach (var script in map.Values.OfType<MonoBehaviour>()) Engine.Awake(script);
            return original is Component ? map[original] : copy;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parentTransform = parent;
            parent?.children.Add(copy.transform);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var component in source.components.Where(x => x is not Transform))
            {
                // MemberwiseClone keeps field values as they are, so a script field that points
                // into the original still points there in the copy, unlike Unity, which redirects
                // such references to the copy.
                var clone = (Component)component.MemberwiseClone();
                clone.Cloned();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script) script.awoken = script.started = false;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;

        /// <summary>
        /// Any string can be set here, unlike Unity, which throws for a tag that is not defined.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeInHierarchy => activeSelf && this && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // Active objects of the loaded level by name.
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// Only the flag is set; Unity calls OnEnable or OnDisable during SetActive itself, and
        /// this method calls neither.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && c);

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component[] GetComponents(Type type) => components.Where(c => type.IsInstanceOfType(c) && c).ToArray();

        // Adds what [RequireComponent] asks first.
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(need.type) == null) AddComponent(need.type);
            // A script added here gets no Awake, unlike Unity, which calls Awake as the script is
            // added to an active object.
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public GUITexture guiTexture => GetComponent<GUITexture>();
        public GUIText guiText => GetComponent<GUIText>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Animation animation => GetComponent<Animation>();
        public Light light => GetComponent<Light>();
        public Renderer renderer => GetComponent<Renderer>();
        public Camera camera => GetComponent<Camera>();
        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public string tag => gameObject.tag;

        public Transform transform => gameObject.transform;

        // A copy made by Instantiate takes its own copies of what the engine keeps inside.
        internal virtual void Cloned()
        {
        }

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public GUITexture guiTexture => gameObject.guiTexture;
        public GUIText guiText => gameObject.guiText;
        public AudioSource audio => gameObject.audio;
        public Animation animation => gameObject.animation;
        public Light light => gameObject.light;
        public Renderer renderer => gameObject.renderer;
        public Camera camera => gameObject.camera;
        public Collider collider => gameObject.collider;
        public Rigidbody rigidbody => gameObject.rigidbody;
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Quaternion local = Quaternion.identity;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var position = this.position;
                var rotation = this.rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                this.position = position;
                this.rotation = rotation;
            }
        }

        public Vector3 position
        {
            // The parent's scale is ignored here, unlike Unity, which also scales the local offset
            // by the parents' scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion localRotation { get => local; set => local = value.Normalized(); }

        public Quaternion rotation
        {
            get => parent == null ? local : parent.rotation * local;
            set => localRotation = parent == null ? value.Normalized() : Quaternion.Inverse(parent.rotation) * value.Normalized();
        }

        public Vector3 localEulerAngles { get => local.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void Rotate(float x, float y, float z) => localRotation = local * Quaternion.Euler(x, y, z);

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position, Vector3.up);

        // A direct child by name, inactive ones too.
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name && c);

        public Transform GetChild(int index) => children[index];

        public int childCount => children.Count;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Here this is a plain field, so changing it calls neither OnEnable nor OnDisable, unlike
        /// Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.timers.Add(new Engine.Timer { Target = this, Method = methodName, Due = Time.time + time, Rate = repeatRate });

        // Runs to its first yield now; WaitForSeconds and null resume it in a later frame.
        public Coroutine StartCoroutine_Auto(System.Collections.IEnumerator routine)
        {
            var coroutine = new Coroutine { Target = this, Routine = routine };
            Engine.Step(coroutine);
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour Target;
        internal System.Collections.IEnumerator Routine;
        internal float Due;
        internal int Frame;
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }
}
