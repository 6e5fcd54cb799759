/*
 * Delivers float values to listeners by string tag: each tag maps to one combined delegate,
 * listeners join or leave by delegate combination, and raising a tag with no entry does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIControllerManipulator : Singleton<GUIControllerManipulator>
{
    Dictionary<string, System.Action<float>> guiEvents = new Dictionary<string, System.Action<float>>();

    public void RaiseGuiEvent(string tag, float value)
    {
        System.Action<float> onEvent;
        if (guiEvents.TryGetValue(tag, out onEvent))
        {
            onEvent(value);
        }
    }

    public void AddEventListener(string tag, System.Action<float> onEvent)
    {
        System.Action<float> midleEvent;
        if (guiEvents.TryGetValue(tag, out midleEvent))
        {
            // Delegates are immutable, so the combined result has to be written back into the
            // dictionary.
            midleEvent += onEvent;
            guiEvents[tag] = midleEvent;
        }
        else
        {
            guiEvents[tag] = onEvent;
        }
    }

    public void RemoveEventListener(string tag, System.Action<float> onEvent)
    {
        System.Action<float> midleEvent;
        if (guiEvents.TryGetValue(tag, out midleEvent))
        {
            // When the stored delegate is exactly the one being removed, the whole tag entry is
            // dropped.
            if (midleEvent == onEvent)
            {
                guiEvents.Remove(tag);
            }
            else
            {
                midleEvent -= onEvent;
                guiEvents[tag] = midleEvent;
            }
        }
    }
}
