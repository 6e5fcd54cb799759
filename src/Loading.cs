using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the loading backdrop and loads a scene.
/// </summary>
public class Loading : MonoBehaviour
{
    public static Loading Instance;

    public GameObject Back;

    private void Awake()
    {
        Instance = this;
    }

    public static void LoadLevel(string sceneName)
    {
        Instance.Back.SetActive(true);
        SceneManager.LoadScene(sceneName);
    }
}
