// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are build actions that the
// host registers in build order; loading one replaces every object of the current scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static readonly List<Action> scenes = new List<Action>();
        static int active = -1;
        static int pending = -1;

        /// <summary>
        /// Host side: registers the build action of the next scene in build order.
        /// </summary>
        public static int AddScene(Action build)
        {
            scenes.Add(build);
            return scenes.Count - 1;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }

        /// <summary>
        /// Takes effect at the end of the frame, or at once outside a frame.
        /// </summary>
        public static void LoadScene(int buildIndex)
        {
            pending = buildIndex;
            if (!Engine.InFrame)
            {
                LoadPending();
            }
        }

        internal static void LoadPending()
        {
            if (pending < 0)
            {
                return;
            }
            int index = pending;
            pending = -1;
            Engine.Unload();
            Engine.Loading = true;
            try
            {
                scenes[index]();
            }
            finally
            {
                Engine.Loading = false;
            }
            active = index;
            foreach (var root in Engine.Roots.ToArray())
            {
                if (root.activeSelf)
                {
                    Engine.Activate(root);
                }
            }
        }
    }
}
