/*
 * Serializable settings holding an object, a set of key strings and a density value.
 */
using UnityEngine;

[System.Serializable]
public class BotSet
{
    public GameObject objectWithAllowedLayer;
    public string[] keys = null;

    public int density;
}
