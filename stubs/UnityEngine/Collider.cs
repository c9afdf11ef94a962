// Engine stand-in: Unity's Collider: something Physics.Raycast can hit; a trigger tells its scripts when
// another collider's bounds start to overlap its own (Contacts).
namespace UnityEngine
{
    public class Collider : Component
    {
        [field: SerializeField] public bool enabled { get; set; } = true;
        [field: SerializeField] public bool isTrigger { get; set; }

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
}
