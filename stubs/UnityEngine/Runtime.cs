// Stand-in for the rest of UnityEngine that the scripts call: Time, Input, Debug, Application, scenes,
// coroutine waits, attributes, and the drawing and animation components, which draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public enum KeyCode { Space, Escape, DownArrow, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, C, E, H, F1, F2, F3, F4 }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new(), next = new();
        internal static readonly Dictionary<string, float> axes = new();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// An axis that was never set gives 0 here. Unity throws an ArgumentException for an axis
        /// not set up in the Input Manager.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static void Quit() => Host.QuitRequested = true;
    }

    public sealed class Coroutine { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    public class Texture2D : Object { }

    public class Canvas : Behaviour { }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new();
        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.GetValueOrDefault(nameID);
    }

    public static class Shader
    {
        static readonly Dictionary<string, int> ids = new();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Renderer : Component
    {
        Material[] own;
        /// <summary>
        /// Every read returns the same array, created on first use with one material. Unity's
        /// materials returns a new array copy on each call.
        /// </summary>
        public Material[] materials => own ??= new[] { new Material() };
    }

    public class Animator : Behaviour
    {
        /// <summary>The triggers set, in order, for the host to read.</summary>
        public List<string> Triggers { get; } = new();
        public void SetTrigger(string name) => Triggers.Add(name);
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame; an index with no scene is an error.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (!Host.Scenes.ContainsKey(sceneBuildIndex))
            {
                Debug.LogError($"Scene with build index {sceneBuildIndex} couldn't be loaded: it is not in the build settings.");
                return;
            }
            Host.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene() => new() { buildIndex = Host.activeScene };
    }
}

namespace UnityEngine.Rendering
{
    public static class GraphicsSettings { }
}
