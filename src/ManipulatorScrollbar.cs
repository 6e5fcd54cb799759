using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A crane slider: every change of its Scrollbar's value raises its GUI event.
/// </summary>
[RequireComponent(typeof(Scrollbar))]
public class ManipulatorScrollbar : MonoBehaviour
{
    public string eventName;

    private void Awake()
    {
        GetComponent<Scrollbar>().onValueChanged.AddListener(OnValueChanged);
    }

    private void OnValueChanged(float value)
    {
        GUIControllerManipulator.Instance.RaiseGuiEvent(eventName, value);
    }
}
