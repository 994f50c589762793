// Stand-in for the Unity engine's built-in components and assets that src/ uses. There is no
// physics simulation: the host delivers contacts, and a body moves only by what the scripts set.
// Sprites and audio clips are blank named placeholders; a speaker is the console.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Animator : Behaviour { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
        // A blank sprite is one unit square.
        public Bounds bounds => new Bounds { extents = transform.localScale * 0.5f };
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute) Console.WriteLine("sound: " + clip.name);
        }
    }

    // An orthographic camera of size 5.
    public class Camera : Behaviour
    {
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            const float size = 5;
            Vector3 c = transform.position;
            return new Vector3(c.x + (2 * p.x / Screen.width - 1) * size * Screen.width / Screen.height,
                               c.y + (2 * p.y / Screen.height - 1) * size, p.z);
        }
    }

    public enum ForceMode2D { Force, Impulse }

    // Mass 1: an impulse adds the force to the velocity; a kinematic body takes no force.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (!isKinematic) velocity += force;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public ContactPoint2D[] contacts { get; }

        public Collision2D(Collider2D collider, Vector2 point)
        {
            this.collider = collider;
            contacts = new[] { new ContactPoint2D { point = point } };
        }
    }
}
