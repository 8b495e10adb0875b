// Stand-in for the Unity engine's object model (not Unity itself): objects, game objects and their
// hierarchy, components, Instantiate and Destroy, with the rules the scripts rely on. The script
// lifecycle, frames and scenes are run by Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = (T)Clone(original);
            Transform t = copy is GameObject go ? go.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        // The scripts destroy whole game objects only.
        public static void Destroy(Object obj)
        {
            // A component passed here is ignored, and a game object is destroyed at once, unlike
            // Unity, which also destroys components and waits until the end of the frame.
            GameObject go = obj as GameObject;
            if (go == null) return;
            go.transform.Attach(null);
            Host.Kill(go.Tree().ToList());
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return Live(type).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Live(typeof(T)).Cast<T>().ToArray();
        }

        static IEnumerable<Object> Live(Type type)
        {
            return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType);
        }

        // Copies the whole hierarchy; references into the original point into the copy.
        static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            }
            Host.Sync(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            var to = new GameObject(from.name) { active = from.active };
            to.transform.position = from.transform.position;
            to.transform.rotation = from.transform.rotation;
            to.transform.Attach(parent);
            map[from] = to;
            map[from.transform] = to.transform;
            foreach (Component c in from.components.Where(c => !(c is Transform)))
            {
                map[c] = to.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            }
            foreach (Transform child in from.transform.children)
            {
                CopyTree(child.gameObject, to.transform, map);
            }
            return to;
        }

        static void CopyFields(Component from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every field is copied, private ones included, and a plain class instance is
                    // shared between original and copy, unlike Unity, which copies only serialized
                    // fields and duplicates serializable class instances.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                var result = (Array)array.Clone();
                for (int i = 0; i < result.Length; i++) result.SetValue(Remap(array.GetValue(i), map), i);
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) result.Add(Remap(item, map));
                return result;
            }
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal bool active = true;
        // Set by the host on a prefab: never found, never awoken, not part of the scene.
        internal bool asset;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Host.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Host.Sync(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = Attach((T)Activator.CreateInstance(typeof(T), true));
            Host.Sync(this);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string n)
        {
            // Only a direct child's exact name is matched, unlike Unity, which also takes a path
            // such as a/b.
            return children.FirstOrDefault(c => c.name == n);
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            // worldPositionStays is ignored and positions are not adjusted, unlike Unity, which
            // keeps the world position when it is true.
            Attach(p);
            Host.Sync(gameObject);
        }

        internal void Attach(Transform p)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledNow, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Host.Step(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            Host.routines.Remove(routine);
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double wake;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
