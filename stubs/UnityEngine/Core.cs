// Stand-in for Unity: objects, components, behaviours, coroutines and the small static services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }

        public static T Instantiate<T>(T original) where T : Object => Player.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Player.Clone(original, position, rotation);
        public static void Destroy(Object obj) { if (!(obj is null)) Player.destroyQueue.Add(obj); }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override string ToString() => name;
    }

    public enum PrimitiveType { Sphere, Cylinder, Cube }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool template;
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            this.components.Add(transform);
            Player.objects.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>();
            // Every primitive gets a box collider here, whereas Unity gives a sphere a
            // SphereCollider and a cylinder a CapsuleCollider.
            go.AddComponent<BoxCollider>().size = type == PrimitiveType.Cylinder ? new Vector3(1, 2, 1) : new Vector3(1, 1, 1);
            return go;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) Player.Add(b);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get => owner; internal set => owner = value; }
        public Transform transform => owner?.transform;
        public override string name { get => owner != null ? owner.name : base.name; set { if (owner != null) owner.name = value; else base.name = value; } }
        public T GetComponent<T>() => owner.GetComponent<T>();
        // Built-in components copy their state into a clone; behaviours copy their public fields.
        internal virtual void CopyTo(Component clone) { }
    }

    public class Behaviour : Component
    {
        internal bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public Coroutine StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Player.Message(GetType(), methodName);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles { get => rotation.ToEuler(); set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public void LookAt(Vector3 target) { if (target != position) rotation = Quaternion.LookRotation(target - position); }
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal float resumeTime;
        internal bool done;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second in this stub; in Unity it is the measured time of the
        /// last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        internal static float time => Player.frame / 60f;
        public static int renderedFrameCount => Player.frame;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is always 1280 by 800 here, whereas Unity reports the size of the actual
        /// window.
        /// </summary>
        public static int width => 1280;
        public static int height => 800;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        /// <summary>
        /// Draws nothing in this stub, whereas Unity shows the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Player.levelToLoad = name;
        // No browser or page hosts the program here: both report what they were asked.
        public static void OpenURL(string url) => Console.Error.WriteLine("Application.OpenURL: " + url);
        public static void ExternalCall(string functionName, params object[] args) =>
            Console.Error.WriteLine("Application.ExternalCall: " + functionName + "(" + string.Join(", ", args) + ")");
    }

    public static class Resources
    {
        // The art is missing: every resource is a blank placeholder texture named by its path.
        public static Object Load(string path) => new Texture2D(4, 4) { name = path };
    }
}
