// Stand-in for the Unity engine: colliders, bodies, animation, sound, UI and navigation components.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        // Half the size of the box that stands for this collider, before the object's scale.
        internal virtual Vector3 halfSize => new Vector3(0.5f, 0.5f, 0.5f);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 halfSize => size * 0.5f;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 halfSize => new Vector3(radius, radius, radius);
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 halfSize => new Vector3(radius, height / 2, radius);
        public Vector3 velocity { get; private set; }

        // Moves at once over a flat ground at y = 0.
        public void Move(Vector3 motion)
        {
            // Unity sweeps the controller against colliders and stops or slides at them; this stub
            // ignores every collider and only keeps y from going below 0.
            var before = transform.position;
            var after = before + motion;
            if (after.y < 0) after.y = 0;
            transform.position = after;
            velocity = Time.deltaTime > 0 ? (after - before) * (1 / Time.deltaTime) : Vector3.zero;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Here isPlaying stays true until Stop, whereas in Unity it turns false once the clip
        /// finishes.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        internal Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}
