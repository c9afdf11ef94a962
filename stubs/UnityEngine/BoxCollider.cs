// Engine stand-in: Unity's BoxCollider: a box of `size` around `center`, scaled with the object, not rotated.
using System;

namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        [field: SerializeField] public Vector3 center { get; set; }
        [field: SerializeField] public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
                return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, s));
            }
        }
    }
}
