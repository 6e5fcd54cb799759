/*
 * Attaches a single public integer Id to a GameObject.
 */
using UnityEngine;

public class TreeIds : MonoBehaviour
{
    public int Id;
}
