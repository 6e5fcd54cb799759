/*
 * Pauses the game whenever this panel is shown and resumes it when it is hidden, and wires its
 * Menu and Restart buttons to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelPause : MonoBehaviour
{
    [SerializeField] private Button Menu;
    [SerializeField] private Button Restart;
    
    void Start()
    {
        Menu.onClick.RemoveAllListeners();
        Menu.onClick.AddListener(GameManager.instance.Menu);
        
        Restart.onClick.RemoveAllListeners();
        Restart.onClick.AddListener(GameManager.instance.Restart);
    }

    private void OnEnable()
    {
        GameManager.instance.Pause();
    }

    private void OnDisable()
    {
        // Play runs only when a GameManager can still be found.
        if (GameManager.instance)
        {
            GameManager.instance.Play();
        }
    }
}
