/*
 * When the player's TowController raises CarCoupled, moves the task trigger to newTarget and
 * activates it; the coupled car's name is ignored.
 */
using UnityEngine;

public class SetNewTarget : MonoBehaviour
{
    [SerializeField]
    Transform newTarget;
    TowController tow;
    // Start is called before the first frame update
    void Start()
    {
        tow = GameManager.instance.playerTransform.GetComponent<TowController>();
        tow.CarCoupled += name => { GameManager.instance.taskController.SetNewTarget(newTarget);
            newTarget.gameObject.SetActive(true);
        };

    }


}
