// A plain stand-in for the Unity engine, not the engine itself: no physics, rendering or sound,
// only the members the game's scripts call, keeping what they are told.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        /// <summary>
        /// Math.Clamp throws ArgumentException when min exceeds max, so a negative maximum fails
        /// here, unlike Unity's Mathf.Clamp, which does not throw.
        /// </summary>
        public static int Clamp(int value, int min, int max)
        {
            return Math.Clamp(value, min, max);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        // The int form leaves out its maximum.
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class RenderSettings
    {
        public static float fogEndDistance = 300;
    }

    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // Stand-in only: the host registers a prefab, which leaves the scene.
        public static void Add(string path, GameObject prefab)
        {
            Engine.scene.Remove(prefab);
            assets[path] = prefab;
        }

        public static Object Load(string path)
        {
            Object asset;
            assets.TryGetValue(path, out asset);
            return asset;
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        /// <summary>
        /// Save writes nothing in this stub, unlike Unity, which writes the preferences to storage.
        /// </summary>
        public static void Save()
        {
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    // Velocity, forces and torque are kept on the body; nothing moves it.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public Vector3 force;
        public Vector3 torque;

        public void AddForce(Vector3 f)
        {
            force += f;
        }

        public void AddTorque(Vector3 t)
        {
            torque += t;
        }
    }

    public class Animation : Component
    {
        string clip;

        public void CrossFade(string animation)
        {
            clip = animation;
        }

        public bool IsPlaying(string animation)
        {
            return clip == animation;
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class GUITexture : Component
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class MeshRenderer : Component
    {
    }

    public class MeshFilter : Component
    {
    }

    public class Sprite : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host builds the scene again.
        public static void LoadScene(string sceneName)
        {
            // The new scene is built and woken within this call, unlike Unity, where LoadScene
            // completes in the next frame.
            Engine.Load(sceneName);
        }
    }
}
