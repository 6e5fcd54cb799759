using UnityEngine;

/// <summary>
/// A panel that is shown and closed as a whole.
/// </summary>
public class Popup : MonoBehaviour
{
    public bool closeOnAwake;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
