/*
 * Pairs a Wheeles value with a connected anchor float setting.
 */
using UnityEngine;

public class WheelesSettings
{
    public Wheeles wheeles;
    public float connectedAnchor;
}
