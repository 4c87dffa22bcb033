// Stand-in for the Unity engine, not Unity: scenes as lists of objects, with unloads and loads
// deferred to the end of the frame as in Unity. What a named scene holds is laid out by the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum UnloadSceneOptions { UnloadAllEmbeddedSceneObjects }

    public class Scene
    {
        public string name;
        internal readonly List<GameObject> objects = new List<GameObject>();
    }

    public static class SceneManager
    {
        static readonly List<Scene> loaded = new List<Scene>();
        static readonly List<Scene> unloading = new List<Scene>();
        static Scene active = CreateScene("");
        static string loading;

        /// <summary>Host side: lays out what a scene loaded by name holds.</summary>
        public static Action<Scene> sceneLoaded;

        public static Scene CreateScene(string name)
        {
            Scene scene = new Scene { name = name };
            loaded.Add(scene);
            return scene;
        }

        public static Scene GetActiveScene() => active;

        public static bool SetActiveScene(Scene scene)
        {
            active = scene;
            return true;
        }

        public static void UnloadSceneAsync(Scene scene) => unloading.Add(scene);

        public static void UnloadSceneAsync(Scene scene, UnloadSceneOptions options) => unloading.Add(scene);

        public static void LoadScene(string name) => loading = name;

        internal static IEnumerable<GameObject> Objects() => loaded.SelectMany(s => s.objects);

        internal static void EndOfFrame()
        {
            loaded.RemoveAll(unloading.Contains);
            unloading.Clear();
            if (loading != null)
            {
                loaded.Clear();
                active = CreateScene(loading);
                loading = null;
                sceneLoaded?.Invoke(active);
            }
        }
    }
}
