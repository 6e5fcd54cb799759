// The download server of the level packs is not rebuilt: a pack's content counts as already
// downloaded, so its scene loads as a built-in one.
using System;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace DLCSystem
{
    /// <summary>
    /// Loads the scene of a downloadable level pack, then calls back.
    /// </summary>
    public class DLCManager : Singleton<DLCManager>
    {
        public void LoadSceneFromDLC(string sceneName, Action onLoaded = null)
        {
            UnityAction<Scene, LoadSceneMode> loaded = null;
            loaded = (scene, mode) =>
            {
                SceneManager.sceneLoaded -= loaded;
                if (onLoaded != null)
                {
                    onLoaded();
                }
            };
            SceneManager.sceneLoaded += loaded;
            SceneManager.LoadScene(sceneName);
        }
    }
}
