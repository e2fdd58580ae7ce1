// Stands in for the Unity engine: ParticleSystem and ParticleCollisionEvent (state only; no particles
// are simulated, collision events are handed in by the host).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool playing;
        private Burst[] bursts = new Burst[0];
        private ParticleCollisionEvent[] collisionEvents = new ParticleCollisionEvent[0];

        public bool isPlaying => playing;
        public void Play() { playing = true; }
        public void Stop() { playing = false; }

        /// <summary>No particles are simulated, so none are copied.</summary>
        public int GetParticles(Particle[] particles) => 0;

        public EmissionModule emission => new EmissionModule(this);

        /// <summary>Copies the collision events the host handed in; returns how many were copied.</summary>
        public int GetCollisionEvents(GameObject other, ParticleCollisionEvent[] events)
        {
            int count = System.Math.Min(collisionEvents.Length, events.Length);
            System.Array.Copy(collisionEvents, events, count);
            return count;
        }

        internal void SetCollisionEvents(ParticleCollisionEvent[] events)
        {
            collisionEvents = (ParticleCollisionEvent[])events.Clone();
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public void SetBursts(Burst[] bursts) { system.bursts = (Burst[])bursts.Clone(); }

            public int GetBursts(Burst[] bursts)
            {
                int count = System.Math.Min(system.bursts.Length, bursts.Length);
                System.Array.Copy(system.bursts, bursts, count);
                return count;
            }
        }

        public struct Burst
        {
            public float time { get; set; }
            public short minCount { get; set; }
            public short maxCount { get; set; }
        }

        public struct Particle
        {
        }
    }

    public struct ParticleCollisionEvent
    {
        internal ParticleCollisionEvent(Vector3 intersection) { this.intersection = intersection; }

        public Vector3 intersection { get; }
    }
}
