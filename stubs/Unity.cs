// Stand-in for the Unity engine: only the members that are called.
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public class Object
    {
        private IntPtr m_Pointer;

        public string name { get; set; }

        // IL2CPP hands out an address; here a GCHandle, made once, that the game turns back.
        public IntPtr Pointer => m_Pointer != IntPtr.Zero ? m_Pointer : m_Pointer = GCHandle.ToIntPtr(GCHandle.Alloc(this));

        /// <summary>
        /// Copies only the name and ignores instantiateInWorldSpace; Unity also clones the
        /// components and children.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent, bool instantiateInWorldSpace)
        {
            var copy = new GameObject(original.name);
            copy.transform.SetParent(parent);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { name = name };
        }

        public Transform transform { get; }
    }

    public class Transform : Object
    {
        private readonly List<Transform> m_Children = new();

        public int childCount => m_Children.Count;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform GetChild(int index) => m_Children[index];

        /// <summary>
        /// The old parent keeps this child here, while Unity's SetParent detaches it first.
        /// </summary>
        public void SetParent(Transform parent) => parent.m_Children.Add(this);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 one => new(1f, 1f, 1f);

        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.WriteLine(message);
    }
}
