// Stand-in for the Unity engine's physics (Collider, RaycastHit, Physics): boxes centred on their
// objects, a forward raycast and the trigger overlaps that the engine's loop reports. No forces.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Holds(float x, float y)
        {
            Vector3 c = transform.position;
            return Math.Abs(x - c.x) <= size.x / 2 && Math.Abs(y - c.y) <= size.y / 2;
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // Casts along +z only: every active box that holds the origin's x and y and lies ahead of
        // it, nearest first.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
        {
            return Engine.Active<Collider>()
                .Where(c => c.Holds(origin.x, origin.y) && c.transform.position.z + c.size.z / 2 >= origin.z
                    && c.transform.position.z - c.size.z / 2 - origin.z <= distance)
                .OrderBy(c => c.transform.position.z)
                .Select(c => new RaycastHit { collider = c }).ToArray();
        }
    }
}
