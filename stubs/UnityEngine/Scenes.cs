// Stand-in for the Unity engine: scene loading through the host's registered scene builders.
using System;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;

        internal void Complete()
        {
            isDone = true;
            progress = 1f;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) => Queue(sceneName, null);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            return Queue(sceneName, op) ? op : null;
        }

        static bool Queue(string name, AsyncOperation op)
        {
            if (!Host.scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return false;
            }
            Host.QueueLoad(name, op);
            return true;
        }

        internal static void RaiseLoaded(Scene scene)
        {
            if (sceneLoaded == null) return;
            foreach (UnityAction<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
            {
                try
                {
                    // Handlers always get LoadSceneMode.Single here. Unity passes the mode the
                    // scene was loaded with.
                    handler(scene, LoadSceneMode.Single);
                }
                catch (Exception e)
                {
                    Host.Report(e);
                }
            }
        }

        internal static void ClearEvents() => sceneLoaded = null;
    }
}
