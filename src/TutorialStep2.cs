using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement; 

/// <summary>
/// Empty component; it adds no behaviour of its own.
/// </summary>
public class TutorialStep2 : MonoBehaviour
{

}
