// Stand-in for the Unity engine: a particle system; it counts the particles it emitted.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public int particleCount;

        public void Emit(int count) => particleCount += count;
    }
}
