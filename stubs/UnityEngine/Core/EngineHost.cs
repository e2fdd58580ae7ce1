// Stands in for the Unity engine: the player loop and the host's controls (used by example/ and tests/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        const double Epsilon = 1e-4;

        sealed class PendingInvoke
        {
            internal MonoBehaviour target;
            internal string methodName;
            internal double dueTime;
            internal float repeatRate;
        }

        sealed class PendingDestroy
        {
            internal Object target;
            internal double dueTime;
        }

        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, int> playerPrefs = new Dictionary<string, int>();
        static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
        static List<Action> laterActions = new List<Action>();
        static HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static string sceneToLoad;

        internal static int frameCount;
        internal static double time;
        internal static float timeScale = 1;
        internal static string activeSceneName = "";
        internal static string persistentDataPath = DefaultPersistentDataPath();

        public static bool QuitRequested { get; internal set; }

        internal static event Action Resetting;

        static string DefaultPersistentDataPath()
        {
            return Path.Combine(Directory.GetCurrentDirectory(), "persistent");
        }

        public static void Reset()
        {
            foreach (GameObject gameObject in sceneObjects.ToArray())
                if (!gameObject.destroyed && ReferenceEquals(gameObject.transform.parentTransform, null)) Lifecycle.DestroyNow(gameObject);
            sceneObjects.Clear();
            prefabs.Clear();
            PlayerPrefs.DeleteAll();
            pressedKeys.Clear();
            keysDown.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            laterActions.Clear();
            sceneToLoad = null;
            frameCount = 0;
            time = 0;
            timeScale = 1;
            activeSceneName = "";
            QuitRequested = false;
            persistentDataPath = DefaultPersistentDataPath();
            Resetting?.Invoke();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) RunFrame();
        }

        public static void StepSeconds(float seconds)
        {
            double end = time + seconds;
            while (time < end - Epsilon && Time.deltaTime > 0) RunFrame();
        }

        public static void PressKey(KeyCode key)
        {
            pressedKeys.Add(key);
        }

        public static void RegisterPrefab(string path, Object prefab)
        {
            GameObject root = prefab as GameObject ?? ((Component)prefab).gameObject;
            MarkPrefab(root);
            root.activeSelfFlag = true;
            prefabs[path] = prefab;
        }

        static void MarkPrefab(GameObject gameObject)
        {
            gameObject.isPrefab = true;
            sceneObjects.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children) MarkPrefab(child.gameObject);
        }

        public static void SetPersistentDataPath(string path)
        {
            persistentDataPath = path;
        }

        public static void Collide(GameObject a, GameObject b)
        {
            if (a && !a.destroyRequested) a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
            if (b && !b.destroyRequested) b.SendMessage("OnCollisionEnter2D", new Collision2D(a));
        }

        public static void ParticleCollide(ParticleSystem system, GameObject other, params Vector3[] intersections)
        {
            ParticleCollisionEvent[] events = new ParticleCollisionEvent[intersections.Length];
            for (int i = 0; i < intersections.Length; i++) events[i] = new ParticleCollisionEvent(intersections[i]);
            system.SetCollisionEvents(events);
            system.gameObject.SendMessage("OnParticleCollision", other);
        }

        internal static void Later(Action action)
        {
            laterActions.Add(action);
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            destroys.Add(new PendingDestroy { target = target, dueTime = time + delay });
        }

        internal static void LoadScene(string sceneName)
        {
            sceneToLoad = sceneName;
        }

        internal static void AddInvoke(MonoBehaviour target, string methodName, float delay, float repeatRate)
        {
            invokes.Add(new PendingInvoke { target = target, methodName = methodName, dueTime = time + delay, repeatRate = repeatRate });
        }

        internal static void CancelInvoke(MonoBehaviour target, string methodName)
        {
            invokes.RemoveAll(invoke => ReferenceEquals(invoke.target, target) && invoke.methodName == methodName);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            Advance(coroutine);
            if (!coroutine.finished) coroutines.Add(coroutine);
            return coroutine;
        }

        /// <summary>Runs the routine to its next yield and notes when it wants to go on.</summary>
        static void Advance(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutine.finished = true;
                return;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds, such as another coroutine, waits only
            // one frame here, unlike Unity, where yielding a started coroutine waits until that
            // coroutine finishes.
            coroutine.resumeTime = wait == null ? 0 : time + wait.seconds;
            coroutine.resumeAfterFrame = frameCount;
        }

        static void RunFrame()
        {
            frameCount++;
            time += Time.deltaTime;
            keysDown = pressedKeys;
            pressedKeys = new HashSet<KeyCode>();
            List<Action> dueLater = laterActions;
            laterActions = new List<Action>();

            foreach (MonoBehaviour behaviour in Behaviours(false))
                if (!behaviour.destroyed && behaviour.onEnableDelivered && !behaviour.started)
                {
                    behaviour.started = true;
                    Messages.Send(behaviour, "Start");
                }
            foreach (MonoBehaviour behaviour in Behaviours(true))
                if (!behaviour.destroyed && behaviour.onEnableDelivered)
                    Messages.Send(behaviour, "Update");
            foreach (Action action in dueLater) action();
            RunInvokes();
            RunCoroutines();
            RunDestroys();
        }

        /// <summary>Enabled scripts of active scene objects, started ones or not yet started ones.</summary>
        static List<MonoBehaviour> Behaviours(bool started)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject gameObject in sceneObjects)
                foreach (Component component in gameObject.components)
                    if (component is MonoBehaviour behaviour && behaviour.onEnableDelivered && behaviour.started == started)
                        found.Add(behaviour);
            return found;
        }

        static void RunInvokes()
        {
            foreach (PendingInvoke invoke in invokes.ToArray())
            {
                if (!invokes.Contains(invoke) || invoke.dueTime > time + Epsilon) continue;
                if (invoke.target.destroyed)
                {
                    invokes.Remove(invoke);
                    continue;
                }
                if (invoke.repeatRate >= 0) invoke.dueTime += invoke.repeatRate;
                else invokes.Remove(invoke);
                Messages.Send(invoke.target, invoke.methodName);
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.destroyed)
                {
                    coroutines.Remove(coroutine);
                    continue;
                }
                // A coroutine whose object is inactive waits here and goes on once the object is
                // active again, unlike Unity, which stops an object's coroutines when it is
                // deactivated.
                if (!coroutine.owner.gameObject.activeInHierarchy) continue;
                if (coroutine.resumeAfterFrame >= frameCount || coroutine.resumeTime > time + Epsilon) continue;
                Advance(coroutine);
                if (coroutine.finished) coroutines.Remove(coroutine);
            }
        }

        static void RunDestroys()
        {
            while (true)
            {
                PendingDestroy due = destroys.Find(pending => pending.dueTime <= time + Epsilon);
                if (due == null) break;
                destroys.Remove(due);
                Lifecycle.DestroyNow(due.target);
            }
            if (sceneToLoad == null) return;
            foreach (GameObject gameObject in sceneObjects.ToArray())
                if (!gameObject.destroyed && ReferenceEquals(gameObject.transform.parentTransform, null) && !gameObject.dontDestroyOnLoad)
                    Lifecycle.DestroyNow(gameObject);
            // Only the scene name changes and no objects of the new scene are made, unlike Unity,
            // which loads the scene's contents.
            activeSceneName = sceneToLoad;
            sceneToLoad = null;
        }
    }
}
