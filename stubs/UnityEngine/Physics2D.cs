// Stand-in for the Unity engine: 2D trigger colliders, a circle and an axis-aligned box.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal abstract void area(out Vector2 center, out Vector2 halfSize, out float radius);

        internal static bool overlap(Collider2D a, Collider2D b)
        {
            a.area(out Vector2 centerA, out Vector2 halfA, out float radiusA);
            b.area(out Vector2 centerB, out Vector2 halfB, out float radiusB);
            float dx = System.Math.Max(0, Mathf.Abs(centerA.x - centerB.x) - halfA.x - halfB.x);
            float dy = System.Math.Max(0, Mathf.Abs(centerA.y - centerB.y) - halfA.y - halfB.y);
            return dx * dx + dy * dy <= (radiusA + radiusB) * (radiusA + radiusB);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override void area(out Vector2 center, out Vector2 halfSize, out float radius)
        {
            Vector3 scale = transform.lossyScale;
            center = transform.TransformPoint(offset);
            halfSize = new Vector2(0, 0);
            radius = this.radius * System.Math.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override void area(out Vector2 center, out Vector2 halfSize, out float radius)
        {
            Vector2 min = new Vector2(float.MaxValue, float.MaxValue), max = new Vector2(float.MinValue, float.MinValue);
            foreach (Vector2 corner in new[] { new Vector2(-1, -1), new Vector2(-1, 1), new Vector2(1, -1), new Vector2(1, 1) })
            {
                Vector2 point = transform.TransformPoint(offset + new Vector2(corner.x * size.x, corner.y * size.y) / 2);
                min = new Vector2(System.Math.Min(min.x, point.x), System.Math.Min(min.y, point.y));
                max = new Vector2(System.Math.Max(max.x, point.x), System.Math.Max(max.y, point.y));
            }
            // A box is stood in for by the axis-aligned bounds of its four transformed corners, so
            // a rotated box overlaps more than in Unity, which tests the rotated box itself.
            center = (min + max) / 2;
            halfSize = (max - min) / 2;
            radius = 0;
        }
    }
}
