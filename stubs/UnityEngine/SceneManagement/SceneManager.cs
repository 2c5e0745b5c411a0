// Stand-in for Unity's SceneManager: a scene is built by the builder that the host registered
// under its name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Additive,
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

        public static void Register(string name, Action build)
        {
            scenes[name] = build;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation { sceneName = sceneName };
            loading.Add(op);
            return op;
        }

        /// <summary>
        /// Builds the scenes whose activation was allowed on an earlier frame.
        /// </summary>
        internal static void Update()
        {
            foreach (var op in loading.ToArray())
            {
                if (op.allowSceneActivation)
                {
                    loading.Remove(op);
                    Host.Build(scenes[op.sceneName]);
                    op.progress = 1;
                    op.isDone = true;
                }
            }
        }
    }
}
