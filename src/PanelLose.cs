/*
 * Wires the lose panel's Menu and Restart buttons to the matching GameManager methods in Start,
 * clearing any listeners set earlier so each click calls one handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelLose : MonoBehaviour
{
    [SerializeField] private Button Restart;
    [SerializeField] private Button  Menu;
    
    void Start()
    {
        Menu.onClick.RemoveAllListeners();
        Menu.onClick.AddListener(GameManager.instance.Menu);
        
        Restart.onClick.RemoveAllListeners();
        Restart.onClick.AddListener(GameManager.instance.Restart);
    }

    
}
