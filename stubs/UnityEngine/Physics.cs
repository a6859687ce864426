// Stand-in for Unity's physics and camera (Collider, Rigidbody, Physics.Raycast, Camera, Screen): colliders
// are spheres, raycasts are plain geometry, and nothing moves bodies on its own.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Acceleration }

    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public Vector3 linearVelocity { get; set; }

        public void MovePosition(Vector3 position) => transform.position = position;

        /// <summary>ForceMode.Acceleration: the velocity changes by force x fixedDeltaTime.</summary>
        public void AddForce(Vector3 force, ForceMode mode) => linearVelocity += force * Time.fixedDeltaTime;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
            Raycast(new Ray(origin, direction), out _, maxDistance, layerMask);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            foreach (var collider in Host.Active().Where(o => (layerMask & (1 << o.layer)) != 0).SelectMany(o => o.GetComponents<Collider>()))
            {
                var offset = ray.origin - collider.transform.position;
                var b = Vector3.Dot(offset, ray.direction);
                var c = Vector3.Dot(offset, offset) - collider.radius * collider.radius;
                if (c > 0 && b > 0 || b * b - c < 0) continue;
                // An origin inside a sphere counts as a hit at distance 0, because the result is
                // clamped at zero. Unity's raycast does not detect a collider that contains its
                // origin.
                var distance = Math.Max(0, -b - MathF.Sqrt(b * b - c));
                if (distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = collider, distance = distance };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here, while Unity reports the real window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    /// <summary>Orthographic along +z, 100 pixels a unit, the screen centred on the camera.</summary>
    public class Camera : Behaviour
    {
        public static Camera main =>
            Host.Active().Where(o => o.CompareTag("MainCamera")).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            transform.position + new Vector3((position.x - Screen.width / 2f) / 100, (position.y - Screen.height / 2f) / 100, position.z);

        public Ray ScreenPointToRay(Vector3 position) =>
            new(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var offset = position - transform.position;
            return new Vector3(offset.x * 100 + Screen.width / 2f, offset.y * 100 + Screen.height / 2f, offset.z);
        }
    }
}
