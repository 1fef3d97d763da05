// A plain stand-in for Unity: the members the scripts call, and the part that runs a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        protected virtual bool alive => true;
        public static implicit operator bool(Object o) => o is not null && o.alive;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        protected override bool alive => gameObject;
        public T GetComponent<T>() where T : Component => gameObject.scene.components.OfType<T>().FirstOrDefault(c => c.gameObject == gameObject);
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => gameObject.scene.Resume(routine);
    }

    public class GameObject : Object
    {
        public readonly Scene scene = Scene.active;
        public readonly Transform transform;
        public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); }
        protected override bool alive => scene == Scene.active;
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            scene.components.Add(component);
            return component;
        }
    }

    // A new scene unloads the one before it.
    public class Scene
    {
        public static Scene active;
        float time;
        internal readonly List<Component> components = new();
        readonly Dictionary<IEnumerator, float> waiting = new();
        public Scene() => active = this;

        internal void Resume(IEnumerator routine)
        {
            if (routine.MoveNext()) waiting[routine] = time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
            else waiting.Remove(routine);
        }

        public void Frame(float deltaTime)
        {
            time += deltaTime;
            // Update runs here even on scripts whose enabled is false, and Start is never called;
            // Unity skips disabled scripts and calls Start itself.
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
                script.GetType().GetMethod("Update", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
            foreach (var routine in waiting.Keys.Where(r => waiting[r] <= time).ToList()) Resume(routine);
            foreach (var agent in components.OfType<AI.NavMeshAgent>().Where(a => a.enabled)) agent.Move(deltaTime);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        /// <summary>
        /// A plain field that is not normalized when set; in Unity, forward is derived from the
        /// rotation and is normalized.
        /// </summary>
        public Vector3 forward = new(0, 0, 1);
        public void LookAt(Vector3 point) => forward = (point - position).normalized;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => MathF.Sqrt(Dot(this, this));
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : default;
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public static class Random
    {
        public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
        public static Vector3 onUnitSphere => new Vector3(Range(-1, 1), Range(-1, 1), Range(-1, 1)) is var v && v.magnitude is > 0.01f and <= 1 ? v.normalized : onUnitSphere;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output, which the logging test captures; Unity writes to its own log.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds(float seconds)
    {
        public readonly float seconds = seconds;
    }

    public class Material : Object { }
    public class Rigidbody : Component { }
    public class Renderer : Component { public Material material; }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Both calls do nothing in this stub; Unity's Animator sets the named parameter.
        /// </summary>
        public void SetBool(string name, bool value) { }
        public void SetTrigger(string name) { }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        const float speed = 3.5f;
        Vector3 destination;
        public float remainingDistance => (destination - transform.position).magnitude;

        public void SetDestination(Vector3 target) => destination = target;

        internal void Move(float deltaTime)
        {
            var way = destination - transform.position;
            // Moves in a straight line at a fixed 3.5 units per second and stops exactly on
            // arrival, with no path, acceleration or obstacles as a Unity agent has.
            transform.position += way * MathF.Min(1, speed * deltaTime / way.magnitude);
        }
    }
}
