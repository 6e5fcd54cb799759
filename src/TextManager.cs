/*
 * Shows a message by activating textObject and writing into its child Text; ShowText also looks
 * the Text up in case it runs before Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextManager : MonoBehaviour
{
    [SerializeField]
    GameObject textObject;
    Text _textMessage;

    void Awake()
    {
        _textMessage = textObject.GetComponentInChildren<Text>();

    }

    public void ShowText(string text)
    {
        if (_textMessage == null)
        {
            _textMessage = textObject.GetComponentInChildren<Text>();
        }

        // Null or empty text returns early and leaves any earlier message and its visibility
        // unchanged.
        if (string.IsNullOrEmpty(text) || _textMessage == null)
        {
            return;
        }
        textObject.SetActive(true);
        _textMessage.text = text;
    }
}
