// Stand-in for the Unity engine: SceneManager. A load destroys every root object not kept by
// DontDestroyOnLoad, then calls the host's builder of that scene; it happens at the start of a frame.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Queue<(int index, AsyncOperation operation)> pending = new();

        public static void LoadScene(int sceneBuildIndex) => pending.Enqueue((sceneBuildIndex, new AsyncOperation()));

        public static void LoadScene(string sceneName) => LoadScene(IndexOf(sceneName));

        /// <summary>The load waits (progress 0.9) while allowSceneActivation is false.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            pending.Enqueue((IndexOf(sceneName), operation));
            return operation;
        }

        static int IndexOf(string sceneName)
        {
            int index = EngineHost.scenes.FindIndex(s => s.name == sceneName);
            if (index < 0) throw new System.ArgumentException($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
            return index;
        }

        /// <summary>Loads, in order, what is waiting; a load held back by allowSceneActivation holds back the later ones.</summary>
        internal static void RunPendingLoads()
        {
            while (pending.Count > 0)
            {
                var (index, operation) = pending.Peek();
                if (!operation.allowSceneActivation)
                {
                    operation.progress = 0.9f;
                    return;
                }
                pending.Dequeue();
                Load(index);
                operation.progress = 1;
                operation.isDone = true;
            }
        }

        internal static void Load(int index)
        {
            foreach (GameObject root in EngineHost.Roots)
                if (!root.keepOnLoad) Object.DestroyNow(root);
            EngineHost.scenes[index].build();
        }
    }
}
