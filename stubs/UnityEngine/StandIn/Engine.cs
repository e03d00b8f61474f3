// Stand-in for Unity's player loop and scene manager (the host side): the StandIn API that scenes, the player and tests drive.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;

namespace UnityEngine.StandIn
{
    public static partial class Engine
    {
        sealed class SceneEntry { public string Name; public Action Build; }

        static readonly Dictionary<int, SceneEntry> s_Scenes = new Dictionary<int, SceneEntry>();
        static SceneEntry s_PendingLoad;
        static bool s_InFrame;
        static double s_FixedAccumulator;
        static string s_PersistentDataPath;

        /// <summary>Where exceptions, Debug.Log and engine warnings are printed (default Console.Error).</summary>
        public static TextWriter Log = Console.Error;
        /// <summary>Every exception caught from a message, coroutine, SMB callback or click handler, in order.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>(source GameObject name, clip name) for each AudioSource.Play / PlayOneShot, in order.</summary>
        public static readonly List<(string Source, string Clip)> PlayedSounds = new List<(string Source, string Clip)>();

        /// <summary>Application.persistentDataPath; default a folder under the user's home.</summary>
        public static string PersistentDataPath
        {
            get
            {
                if (string.IsNullOrEmpty(s_PersistentDataPath))
                    s_PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-standin", "persistent");
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }

        // ---- physics and animator steps (Physics2D/Engine.Physics.cs, Animation/Engine.Animation.cs) ----
        static partial void StepPhysics(float dt);
        static partial void StepAnimators(float dt);
        static partial void ResetSubsystems();

        // ---- scenes ----
        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            s_Scenes[buildIndex] = new SceneEntry { Name = name, Build = build };
        }

        /// <summary>Loads build index 0 now.</summary>
        public static void LoadFirstScene()
        {
            if (!s_Scenes.TryGetValue(0, out SceneEntry s)) throw new InvalidOperationException("No scene registered with build index 0.");
            LoadNow(s);
        }

        internal static void RequestLoad(int index)
        {
            if (s_Scenes.TryGetValue(index, out SceneEntry s)) s_PendingLoad = s;
            else Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
        }
        internal static void RequestLoad(string name)
        {
            foreach (SceneEntry s in s_Scenes.Values) if (s.Name == name) { s_PendingLoad = s; return; }
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        }

        static void LoadNow(SceneEntry scene)
        {
            foreach (GameObject go in s_GameObjects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroy && !go.m_IsAssetRoot) DestroyNow(go);
            Compact();
            Application.s_LoadedLevelName = scene.Name;
            Time.s_SinceLevelLoad = 0;
            s_Held.Clear();
            s_Building = true;
            try { scene.Build(); }
            catch (Exception e) { Report(e); }
            finally { s_Building = false; }
            Component[] held = s_Held.ToArray();
            s_Held.Clear();
            foreach (Component c in held) Activate(c);
            ProcessDestroys();   // e.g. a duplicate singleton destroying itself in Awake goes before any Start, as in Unity
            Compact();
        }

        // ---- prefabs ----
        /// <summary>A new asset root: never live, never found, survives scene loads; Instantiate gives live copies.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.m_IsAssetRoot = true;
            return go;
        }

        // ---- the loop ----
        /// <summary>Runs one frame in Unity's order (time, fixed steps + physics, Start, Update, coroutines,
        /// animators, LateUpdate, end-of-frame coroutines, destroys, scene load).</summary>
        public static void Frame(float dt = 1f / 60f)
        {
            if (s_InFrame) throw new InvalidOperationException("Engine.Frame called from inside a frame.");
            s_InFrame = true;
            try
            {
                Input.BeginFrame();
                Time.s_FrameCount++;
                Time.s_UnscaledDeltaTime = dt;
                Time.s_DeltaTime = dt * Time.s_TimeScale;
                Time.s_Time += Time.s_DeltaTime;
                Time.s_UnscaledTime += dt;
                Time.s_SinceLevelLoad += Time.s_DeltaTime;

                RunStarts();
                s_FixedAccumulator += Time.s_DeltaTime;
                while (Time.s_TimeScale > 0f && s_FixedAccumulator >= Time.s_FixedDeltaTime - 1e-7)
                {
                    float step = Time.s_FixedDeltaTime;
                    s_FixedAccumulator -= step;
                    Time.s_FixedTime += step;
                    Time.s_InFixedStep = true;
                    try
                    {
                        Broadcast(Message.FixedUpdate);
                        StepPhysics(step);
                        RunCoroutines(Coroutine.Wait.Fixed);
                    }
                    finally { Time.s_InFixedStep = false; }
                }
                if (Time.s_TimeScale <= 0f) s_FixedAccumulator = 0;

                RunStarts();
                Broadcast(Message.Update);
                RunCoroutines(Coroutine.Wait.Frame);
                StepAnimators(Time.s_DeltaTime);
                Broadcast(Message.LateUpdate);
                RunCoroutines(Coroutine.Wait.EndOfFrame);
                ProcessDestroys();
                Compact();
                if (s_PendingLoad != null)
                {
                    SceneEntry s = s_PendingLoad;
                    s_PendingLoad = null;
                    LoadNow(s);
                }
            }
            finally { s_InFrame = false; }
        }

        /// <summary>Frames of 1/60 s until that much unscaled time has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * 60.0 - 1e-6);
            for (int i = 0; i < frames; i++) Frame(1f / 60f);
        }

        // ---- input and UI ----
        /// <summary>Mouse button 0 and position (screen pixels); takes effect for the next frame.</summary>
        public static void SetMouse(bool down, Vector2 screenPos) { Input.Set(down, screenPos); }

        /// <summary>What a tap on the button does: invokes onClick if the button is active, enabled and
        /// interactable (including parent CanvasGroups), and no graphic drawn after it covers it. Returns whether onClick ran.</summary>
        public static bool Click(Button b)
        {
            RunStarts();   // the EventSystem handles a tap in its Update, after the frame's pending Starts
            if (b == null || !b.gameObject.LiveActive || !b.enabled || !b.IsInteractable() || !CanvasGroup.AllowsRaycasts(b.transform) || Covered(b.transform)) return false;
            try { b.onClick.Invoke(); }
            catch (Exception e) { Report(e); }
            return true;
        }

        // A raycast-target graphic drawn later (after the button or one of its parents among their siblings) takes the tap.
        static bool Covered(Transform button)
        {
            Vector3 point = button.position;
            for (Transform t = button; t.parent != null; t = t.parent)
                for (int i = t.GetSiblingIndex() + 1; i < t.parent.childCount; i++)
                    if (Covers(t.parent.GetChild(i), point)) return true;
            return false;
        }

        static bool Covers(Transform t, Vector3 point)
        {
            if (!t.gameObject.activeSelf) return false;
            Graphic g = t.GetComponent<Graphic>();
            if (g != null && g.enabled && g.raycastTarget && t is RectTransform rt && rt.Covers(point)) return true;
            for (int i = 0; i < t.childCount; i++)
                if (Covers(t.GetChild(i), point)) return true;
            return false;
        }

        // ---- reset ----
        /// <summary>Destroys everything (DontDestroyOnLoad objects and prefabs too) and clears time, input,
        /// the sound log, exceptions and pending loads. Registered scenes stay.</summary>
        public static void Reset()
        {
            if (s_InFrame) throw new InvalidOperationException("Engine.Reset called from inside a frame.");
            s_PendingLoad = null;
            foreach (GameObject go in s_GameObjects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
            s_GameObjects.Clear(); s_Components.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear();
            s_PendingDestroy.Clear(); s_Held.Clear(); s_Building = false;
            s_FixedAccumulator = 0; s_FixedPhase = 0; s_EndOfFramePhase = 0;
            Time.ResetAll();
            Input.ResetAll();
            Random.ResetAll();
            RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
            Application.s_LoadedLevelName = "";
            PlayedSounds.Clear();
            ResetSubsystems();
            Exceptions.Clear();
        }

        // ---- errors ----
        /// <summary>Print and record an exception (the loop goes on).</summary>
        internal static void Report(Exception e)
        {
            while (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Exceptions.Add(e);
            Log.WriteLine(e.ToString());
        }
    }
}
