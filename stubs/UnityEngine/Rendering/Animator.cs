// Stands in for the Unity engine: Animator (records the state played; nothing is animated).
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>The state last passed to Play (null before any).</summary>
        public string lastPlayedState { get; private set; }

        public void Play(string stateName) { lastPlayedState = stateName; }
    }
}
