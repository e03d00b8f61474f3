// Stand-in for Unity's UnityEngine.ParticleSystem, legacy Animation and 3D Collider: keep values only.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }

    public sealed class Animation : Behaviour
    {
        public bool Play() { return false; }
    }

    // 3D collider: named once by the game (GetComponentsInChildren<Collider>), never attached here.
    public class Collider : Component { }
}
