// Stand-in for the Unity engine's camera and physics queries. There is no physics simulation:
// colliders are boxes for picking, and Host.Contact stands in for two bodies touching.
namespace UnityEngine
{
    /// <summary>A phone held upright: the screen's size is fixed.</summary>
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    /// <summary>
    /// A perspective camera with a fixed 120 degree vertical field of view, turned only about y,
    /// the one turn that the game gives it.
    /// </summary>
    public class Camera : Behaviour
    {
        const float HalfHeight = 1.7320508f; // tan(60 degrees)
        static float HalfWidth => HalfHeight * Screen.width / Screen.height;

        /// <summary>The first active camera whose object is tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var o in Host.Objects)
                {
                    var camera = o.GetComponent<Camera>();
                    if (o.tag == "MainCamera" && o.activeInHierarchy && camera) return camera;
                }
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 point)
        {
            var inCamera = new Vector3((point.x / Screen.width * 2f - 1f) * HalfWidth, (point.y / Screen.height * 2f - 1f) * HalfHeight, 1f);
            return new Ray(transform.position, Turn(inCamera, transform.localEulerAngles.y));
        }

        /// <summary>Screen pixels of a world point; z is its depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            var d = Turn(point - transform.position, -transform.localEulerAngles.y);
            return new Vector3((d.x / d.z / HalfWidth + 1f) * Screen.width / 2f, (d.y / d.z / HalfHeight + 1f) * Screen.height / 2f, d.z);
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double rad = degrees * System.Math.PI / 180.0;
            float cos = (float)System.Math.Cos(rad), sin = (float)System.Math.Sin(rad);
            return new Vector3(v.x * cos + v.z * sin, v.y, -v.x * sin + v.z * cos);
        }
    }

    public struct Ray
    {
        public Vector3 origin { get; }
        public Vector3 direction { get; }

        public Ray(Vector3 origin, Vector3 direction)
        {
            float length = direction.magnitude;
            this.origin = origin;
            this.direction = new Vector3(direction.x / length, direction.y / length, direction.z / length);
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest enabled collider of an object active in the hierarchy that the ray enters
        /// within maxDistance. Each collider is a box around its object's world position, as large
        /// as the object's scale; a ray that starts inside a box does not hit it.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            bool found = false;
            foreach (var o in Host.Objects)
            {
                var c = o.GetComponent<Collider>();
                if (!c || !c.enabled || !o.activeInHierarchy) continue;
                float t = Enter(origin, direction, o.transform.position, o.transform.localScale);
                if (t >= 0f && t <= maxDistance)
                {
                    maxDistance = t;
                    hitInfo.collider = c;
                    found = true;
                }
            }
            return found;
        }

        /// <summary>How far along the ray it enters the box, or -1 when it misses or starts inside.</summary>
        static float Enter(Vector3 origin, Vector3 direction, Vector3 centre, Vector3 size)
        {
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] c = { centre.x, centre.y, centre.z }, s = { size.x, size.y, size.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float lo = c[i] - System.Math.Abs(s[i]) / 2f, hi = c[i] + System.Math.Abs(s[i]) / 2f;
                if (d[i] == 0f)
                {
                    if (o[i] < lo || o[i] > hi) return -1f;
                    continue;
                }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
            }
            return near <= far && near >= 0f ? near : -1f;
        }
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        internal Collision(GameObject other) => gameObject = other;
    }

    /// <summary>Holds the values that the scripts set; nothing moves the body.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
    }
}
