// Stand-in for the Unity engine: the base of every engine object, with Unity's null semantics for destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        string ownName;
        internal bool destroyed;

        public string name
        {
            get => this is Component c ? c.gameObject.ownName : ownName;
            set { if (this is Component c) c.gameObject.ownName = value; else ownName = value; }
        }

        public int GetInstanceID() => id;

        static bool Dead(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null && Dead(b)) || (b is null && Dead(a));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => id;

        /// <summary>Takes effect at the end of the frame, with the object's children.</summary>
        public static void Destroy(Object obj) => Host.dying.Add((GameObject)obj);

        public static T FindObjectOfType<T>() where T : Object => Host.Live<T>().FirstOrDefault();

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null);

        /// <summary>
        /// The rotation argument is ignored here, unlike Unity, which gives the copy that rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, position);

        /// <summary>
        /// Copies the whole hierarchy with each component's public fields; a reference to an object
        /// inside the copied hierarchy becomes a reference to its copy.
        /// </summary>
        static T Clone<T>(T original, Vector3? position) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = CloneTree(source, null, map);
            // Only public fields are carried over, unlike Unity, which also copies private fields
            // marked SerializeField.
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform))
                    foreach (var field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                        field.SetValue(c, Copy(field.GetValue(pair.Key), map));
            if (position.HasValue) copy.transform.position = position.Value;
            Host.Refresh(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.tag = source.tag;
            go.activeSelf = source.activeSelf;
            go.transform.parentTransform = parent;
            parent?.children.Add(go.transform);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components.Skip(1))
                map[c] = go.Add((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Delegate d:
                    return d.Target is Object t && map.TryGetValue(t, out var target) ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d;
                case string _: return value;
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(Copy(a.GetValue(i), map), i);
                    return array;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(Copy(item, map));
                    return newList;
            }
            var type = value.GetType();
            // An instance of a class without Serializable is shared with the original here,
            // whereas Unity does not serialize such a field, so its copy keeps the field's initial
            // value.
            if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
            var copy = Activator.CreateInstance(type);
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                field.SetValue(copy, Copy(field.GetValue(value), map));
            return copy;
        }
    }
}
