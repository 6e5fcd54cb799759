/*
 * An empty component: it declares no fields and no behavior.
 */
using UnityEngine;

class JoinCarEvacuation : MonoBehaviour
{
}
