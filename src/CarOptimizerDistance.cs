using System.Collections;
using UnityEngine;

public partial class CarOptimizer
{
    [SerializeField] private float activeDistance = 150f;
    [SerializeField] private float checkInterval = 1f;

    /// <summary>
    /// Every checkInterval seconds, switches off each traffic car farther than activeDistance from
    /// the player and switches the near ones back on.
    /// </summary>
    IEnumerator DistanceOptimizer()
    {
        while (true)
        {
            for (int index = 0; index < children.Length; index++)
            {
                bool near = Vector3.Distance(children[index].position, player.position) <= activeDistance;
                if (childrenGameobjecs[index].activeSelf != near)
                {
                    childrenGameobjecs[index].SetActive(near);
                }
            }
            yield return new WaitForSeconds(checkInterval);
        }
    }
}
