// A plain stand-in for the Unity engine, not the engine itself: the engine's own part, loading a
// scene and delivering Awake, Start and Update.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Stand-in only: the host's handle on what the engine does by itself, loading a scene that
    /// the host builds and running frames.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static bool loaded;

        public static Action<string> buildScene;

        // Frames run at a fixed rate.
        const int FramesPerSecond = 30;

        public static void Load(string sceneName)
        {
            foreach (GameObject g in scene.ToArray())
            {
                Object.Destroy(g);
            }
            loaded = false;
            buildScene(sceneName);
            loaded = true;
            foreach (GameObject g in scene.ToArray())
            {
                if (g.activeInHierarchy)
                {
                    g.Wake();
                }
            }
        }

        public static void Frame()
        {
            Time.deltaTime = 1f / FramesPerSecond;
            List<MonoBehaviour> live = new List<MonoBehaviour>(Object.FindObjectsOfType<MonoBehaviour>());
            foreach (MonoBehaviour m in live)
            {
                if (!m.started && !m.destroyed)
                {
                    m.started = true;
                    m.Call("Start", null, false);
                }
            }
            foreach (MonoBehaviour m in live)
            {
                if (!m.destroyed && m.gameObject.activeInHierarchy)
                {
                    m.Call("Update", null, false);
                }
            }
        }

        // Runs the frames of the given number of seconds.
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * FramesPerSecond); i++)
            {
                Frame();
            }
        }
    }
}
