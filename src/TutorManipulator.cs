using UnityEngine;
using Construction;

public class TutorManipulator : MonoBehaviour {
    public GameObject CloseManipulators;
    [SerializeField] ManipulatorControl manipulatorControl;
    [SerializeField] Manipulator manipulator;
    public bool Rotate;
    public bool Position;
    public bool Hook;

    // Use this for initialization
    void Start () {
        CloseManipulators.SetActive(false);
        manipulator = GameManager.instance.PlayerCarControllerV2.GetComponent<Manipulator>();
    }
	
	// Update is called once per frame
	void Update () {
        // Nothing runs until a Manipulator was found on the player car.
        if (!manipulator) return;
        if (Rotate) {
            // The return ends this whole frame, so a Rotate check not yet met also blocks the
            // Position and Hook checks.
            if (!manipulator.isMinPositionPart1) return;
            // Runs every frame while the condition holds, so window 13 is requested repeatedly.
            TutorialControllerV2.instance.ShowTutorialWindow(13);
        }

        if (Position) {
            if (!manipulator.isMinPositionPart2) return;
            TutorialControllerV2.instance.ShowTutorialWindow(12);
        }

        if (Hook) {
            if (!manipulator.isMinPositionHook) return;
            TutorialControllerV2.instance.ShowTutorialWindow(14);
        }
    }

}
