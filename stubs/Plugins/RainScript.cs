// Stand-in for the rain plug-in's RainScript: only the intensity the scripts set; no rain is drawn.
using UnityEngine;

namespace DigitalRuby.RainMaker
{
    public class RainScript : MonoBehaviour
    {
        public float RainIntensity;
    }
}
