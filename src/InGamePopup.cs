using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A floating message; it goes back to the pool (inactive) when its time is up.
/// </summary>
public class InGamePopup : MonoBehaviour
{
    public Text messageText;
    public float showTime = 2f;

    public void Show(Vector3 position, Color color, string message, float delay)
    {
        StartCoroutine(ShowMessage(position, color, message, delay));
    }

    IEnumerator ShowMessage(Vector3 position, Color color, string message, float delay)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        transform.position = position;
        messageText.color = color;
        messageText.text = message;
        yield return new WaitForSeconds(showTime);
        gameObject.SetActive(false);
    }
}
