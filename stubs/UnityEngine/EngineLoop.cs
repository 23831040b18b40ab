// Part of the Unity engine stand-in: the player loop. The host and the tests advance simulated
// time frame by frame; nothing sleeps, so runs are deterministic.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal enum Phase { Immediate, Frame, EndOfFrame }

        internal class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public float dueTime;
            public float repeatRate;
        }

        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<(Object obj, float dueTime)> destroys = new List<(Object, float)>();
        static List<Action> posted = new List<Action>();

        public const float DefaultDeltaTime = 1f / 30f;

        internal static void Register(Behaviour b) { behaviours.Add(b); }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeatRate)
        {
            invokes.Add(new PendingInvoke { owner = owner, method = method, dueTime = Time.time + time, repeatRate = repeatRate });
        }

        internal static void DestroyLater(Object obj, float delay) { destroys.Add((obj, Time.time + delay)); }

        /// <summary>Queues a callback that the next frame delivers, never the caller's own frame.</summary>
        public static void Post(Action callback) { posted.Add(callback); }

        /// <summary>Advances the given number of frames of simulated time.</summary>
        public static void Run(int frames = 1, float deltaTime = DefaultDeltaTime)
        {
            for (int i = 0; i < frames; i++) Frame(deltaTime);
        }

        /// <summary>Runs frames until the condition holds; false if it still doesn't after maxFrames.</summary>
        public static bool RunUntil(Func<bool> done, int maxFrames = 1000, float deltaTime = DefaultDeltaTime)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) return true;
                Frame(deltaTime);
            }
            return done();
        }

        /// <summary>
        /// One frame runs posted callbacks, Start, Update, due invokes, coroutines waiting on the
        /// frame, LateUpdate, end-of-frame coroutines and due destroys, in that order. It never
        /// calls FixedUpdate, unlike Unity's player loop, which runs FixedUpdate at a fixed
        /// timestep.
        /// </summary>
        static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);

            List<Action> callbacks = posted;
            posted = new List<Action>();
            foreach (Action callback in callbacks)
            {
                try { callback(); }
                catch (Exception e) { Debug.LogException(e); }
            }

            behaviours.RemoveAll(b => b.destroyed);
            Behaviour[] live = behaviours.ToArray();
            foreach (Behaviour b in live)
                if (b is MonoBehaviour mb && !mb.started && Runs(mb))
                {
                    mb.started = true;
                    Lifecycle.Call(mb, "Start");
                }
            foreach (Behaviour b in live)
                if (b is MonoBehaviour mb && mb.started && Runs(mb)) Lifecycle.Call(mb, "Update");

            foreach (PendingInvoke invoke in invokes.ToArray())
            {
                if (Time.time < invoke.dueTime || !invokes.Contains(invoke)) continue;
                if (invoke.owner.destroyed) { invokes.Remove(invoke); continue; }
                if (invoke.repeatRate < 0f) invokes.Remove(invoke);
                else invoke.dueTime += invoke.repeatRate > 0f ? invoke.repeatRate : deltaTime;
                if (Runs(invoke.owner)) invoke.owner.CallByName(invoke.method, null);
            }

            StepCoroutines(Phase.Frame);
            foreach (Behaviour b in live)
                if (b is MonoBehaviour mb && mb.started && Runs(mb)) Lifecycle.Call(mb, "LateUpdate");
            StepCoroutines(Phase.EndOfFrame);

            foreach (var entry in destroys.ToArray())
            {
                if (Time.time < entry.dueTime) continue;
                destroys.Remove(entry);
                entry.obj.DestroyNow();
            }
        }

        static bool Runs(Behaviour b) { return !b.destroyed && b.isActiveAndEnabled; }

        static void StepCoroutines(Phase phase)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.Stop();
                co.Step(phase);
            }
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>Destroys every object and clears time, PlayerPrefs, input and the engine's statics.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.Where(g => g.transform.parent == null).ToArray()) go.DestroyNow();
            GameObject.all.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            posted.Clear();
            Time.Reset();
            PlayerPrefs.DeleteAll();
            Resources.Reset();
            Input.Reset();
            RenderTexture.active = null;
            LightmapSettings.lightmaps = new LightmapData[0];
            RenderSettings.Reset();
            QualitySettings.activeColorSpace = ColorSpace.Gamma;
            AndroidJavaObject.calls.Clear();
            SceneManagement.SceneManager.Reset();
            GameSparks.Core.GSServer.Reset();
            Apple.ReplayKit.ReplayKit.Reset();
            XR.ARFoundation.ARSession.Reset();
            Purchasing.UnityPurchasing.Reset();
            RemoteSettings.Reset();
            DeltaDNA.DDNA.Instance.engagements.Clear();
        }
    }
}
