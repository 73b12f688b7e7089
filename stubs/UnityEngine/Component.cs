// Stand-in for the Unity engine: a part of a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>This object first, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>() => Find<T>(gameObject);

        static T Find<T>(GameObject go)
        {
            var found = go.GetComponent<T>();
            if (found != null) return found;
            foreach (var child in go.transform.children)
                if (child.gameObject.activeSelf && (found = Find<T>(child.gameObject)) != null) return found;
            return default;
        }

        /// <summary>This object first, then its parents.</summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }
    }
}
