/*
 * Caches the player transform and the transform and game object of each CarAI among its children,
 * then starts the DistanceOptimizer coroutine.
 */
using UnityEngine;

public partial class CarOptimizer : MonoBehaviour { 
    Transform player;

    Transform[] children;
    GameObject[] childrenGameobjecs;
    CarAI[] carAI;

    void Start()
    {
        player = GameManager.instance.playerTransform;
        carAI = GetComponentsInChildren<CarAI>();

        // Both arrays follow the CarAI order, so index i in each refers to the same car.
        children = new Transform[carAI.Length];
        childrenGameobjecs = new GameObject[carAI.Length];

        for (int index = 0; index < carAI.Length; index++)
        {
            children[index] = carAI[index].transform;
            childrenGameobjecs[index] = carAI[index].gameObject;
        }

        StartCoroutine(DistanceOptimizer());
    }
}
