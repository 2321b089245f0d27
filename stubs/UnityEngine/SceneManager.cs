// Stand-in for the Unity engine: scene management. The host gives the build list, and builds each
// scene in code as it loads.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        public static string[] buildList = new string[0];
        public static Action<string> build;
        static int active = -1;
        internal static int next = -1;

        public static Scene GetActiveScene() { return new Scene { buildIndex = active, name = buildList[active] }; }

        public static void LoadScene(string sceneName) { LoadScene(Array.IndexOf(buildList, sceneName)); }

        // The scene replaces the running one at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) { next = sceneBuildIndex; }

        internal static void Open()
        {
            active = next;
            next = -1;
            build(buildList[active]);
        }
    }
}
