/*
 * Clicking this object's Button hides the object and restores normal game speed by setting
 * timeScale to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddOnClickListener : MonoBehaviour
{
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            Time.timeScale = 1;
        }); 
    }
}
