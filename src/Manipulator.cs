/*
 * Controls a three-part tow crane: a rotating first arm, a second arm that slides along its local
 * z, and a hook that moves on its local y. A line renderer is drawn from hookBase to the hook. GUI
 * slider values map to Down, Zero or Up states, and Update turns those states into moves each
 * frame. Arm moves push the hook upward whenever it comes within 0.4 units of the regulator, and
 * HookMove refuses to lower it that close. When the TowController reports an attachment, a
 * coroutine retracts the hook, the second arm and the first arm, in that order.
 */
using UnityEngine;
using System.Collections;

public class Manipulator : MonoBehaviour
{
    [SerializeField] private Transform basePart;
    [SerializeField] private Transform partFirst;
    [SerializeField] private Transform partSecond;
    [SerializeField] private Transform hook;
    [SerializeField] private Transform hookBase;

    [SerializeField] private Transform regulator;

    [SerializeField] private string partFisrtEvent;
    [SerializeField] private string partSecondEvent;
    [SerializeField] private string partThirdEvent;

    [SerializeField] private float MOVE_SPEED = 3.0f;
    [SerializeField] private float PART_FIRST_MAX_ANGLE = 70;
    [SerializeField] private float PART_FIRST_MIN_ANGLE = 0;
    [SerializeField] private float PART_FIRST_ROTATE_SPEED = 20f;


    [SerializeField] private float PART2_MAX_POSITION = 5.5f;

    [SerializeField] private float PART_MIN_POSITION = 0f;

    [SerializeField] private float PART_MAX_POSITION = 6.5f;
    [SerializeField] private float HOOK_MIN_POSITION = -10;
    [SerializeField] private float HOOK_MAX_POSITION;

    [SerializeField] private LineRenderer cableLine;
    private float currentPartFirstAngle = 0;
    
    private bool carCoupled = false;

    public bool isMaxPositionPart1;
    public bool isMinPositionPart1 = false;

    public bool isMaxPositionPart2;
    public bool isMinPositionPart2 = false;

    public bool isMaxPositionHook;
    public bool isMinPositionHook = false;

    private TowController towController;

    private Vector3 currentPartSecondOffset;
    private Vector3 currentPartThirdOffset;
    private Vector3 currentPartFourthOffset;
    private Vector3 currentHookOffset;


    private Vector3 startPartFirstLocation;
    private Vector3 startPartSecondLocation;
    private Vector3 startPartThirdLocation;
    private Vector3 startPartFourthLocation;
    private Vector3 startHookLocation;


    private ManipulatorState firstManipulatorState = ManipulatorState.Zero;
    private ManipulatorState secondManipulatorState = ManipulatorState.Zero;
    private ManipulatorState hookManipulatorState = ManipulatorState.Zero;

    void Start()
    {
        GUIControllerManipulator.Instance.AddEventListener(partFisrtEvent, FirstChangeState);
        GUIControllerManipulator.Instance.AddEventListener(partSecondEvent, SecondChangeState);
        GUIControllerManipulator.Instance.AddEventListener(partThirdEvent, ThirdChangeState);

        //save start position.
        startPartFirstLocation = partFirst.localPosition;
        // Second-arm positions are always this start position plus an offset, so it must be read
        // before any move.
        startPartSecondLocation = partSecond.localPosition;
        startHookLocation = hook.localPosition;

        //cable init.
        cableLine.widthMultiplier = 0.36f;
        currentPartFirstAngle = 0;

        towController = GetComponent<TowController>();

        // carCoupled mirrors the tow state from these events.
        towController.CarCoupled += (string s) => {
            carCoupled = true;
        };
        towController.CarDecoupled += () => {
            carCoupled = false;
        };
        // An attachment starts the automatic retraction.
        towController.AttachAction += () => {
            StartCoroutine(BackCarEvacuate());
        };

        // Captures the starting limits so the SetBloked methods can restore them after narrowing
        // them.
        HOOK_TOW_POSITION = HOOK_MIN_POSITION;
        BLOCK_POSITION_FIRTS = PART_FIRST_MAX_ANGLE;
        BLOCK_POSITION_SECOND = PART_FIRST_MAX_ANGLE;
        // These preset flags make BackCarEvacuate skip each phase until a move recomputes them.
        isMaxPositionPart1 = true;
        isMaxPositionPart2 = true;
        isMaxPositionHook = true;
        isMinPositionPart1 = false;
        isMinPositionPart2 = false;
        isMinPositionHook = false;
    }

    [SerializeField]
    private float HOOK_TOW_POSITION = -10;

    [SerializeField]
    private float BLOCK_POSITION_FIRTS = -10;
    [SerializeField]
    private float BLOCK_POSITION_SECOND = -10;

    /// <summary>
    /// Runs each phase once per frame until its flag turns true. The hook and the second arm get
    /// positive increments, and the first arm turns in -1 steps until its angle would drop below
    /// the minimum.
    /// </summary>
    IEnumerator BackCarEvacuate() {
        Debug.Log("WHILE 1");
        while (!isMaxPositionHook) {
            Debug.Log("WHILE 1_1");
            yield return new WaitForEndOfFrame();
            HookMove(MOVE_SPEED * Time.deltaTime);
        }
        while (!isMaxPositionPart2) {
            PartSecondMove(MOVE_SPEED * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        while (!isMaxPositionPart1) {
            PartFirsRotate(-1f);
            yield return new WaitForEndOfFrame();
        }
    }

    void Update()
    {
            switch (firstManipulatorState)
            {
                case ManipulatorState.Up:
                    PartFirsRotate(1);
                    break;
                case ManipulatorState.Down:
                    PartFirsRotate(-1);
                    break;
            }
            switch (secondManipulatorState)
            {
                case ManipulatorState.Up:
                    PartSecondMove(MOVE_SPEED * Time.deltaTime);
                    break;
                case ManipulatorState.Down:
                    PartSecondMove(-(MOVE_SPEED * Time.deltaTime));
                    break;
            }
            // Hook Up sends negative increments and Down sends positive ones, the reverse of the
            // second arm.
            switch (hookManipulatorState)
            {
                case ManipulatorState.Up:
                    HookMove(-(MOVE_SPEED * Time.deltaTime));
                    break;
                case ManipulatorState.Down:
                    HookMove(MOVE_SPEED * Time.deltaTime);
                    break;
            }
        //update cable
        UpdateCable();
    }

    private void FirstChangeState(float value)
    {
            // Dead zone: values from 0.4 to 0.6 inclusive stop the part. For example, 0.5 gives
            // Zero and 0.7 gives Up.
            if (value < 0.4f)
            {
                firstManipulatorState = ManipulatorState.Down;
            }
            else if (value > 0.6f)
            {
                firstManipulatorState = ManipulatorState.Up;
            }
            else
            {
                firstManipulatorState = ManipulatorState.Zero;
            }

    }

    private void SecondChangeState(float value)
    {
            if (value < 0.4f)
            {
                secondManipulatorState = ManipulatorState.Down;
            }
            else if (value > 0.6f)
            {
                secondManipulatorState = ManipulatorState.Up;
            }
            else
            {
                secondManipulatorState = ManipulatorState.Zero;
            }
    }

    private void ThirdChangeState(float value)
    {
            if (value < 0.4f)
            {
                hookManipulatorState = ManipulatorState.Down;
            }
            else if (value > 0.6f)
            {
                hookManipulatorState = ManipulatorState.Up;
            }
            else
            {
                hookManipulatorState = ManipulatorState.Zero;
            }
    }

    private void PartFirsRotate(float regulatorRotate)
    {
        // The step is in degrees: with speed 20 and a 0.02 s frame it is 0.4 per call, signed by
        // regulatorRotate.
        float incrementAngle = PART_FIRST_ROTATE_SPEED * Time.deltaTime * regulatorRotate;
        float newAngle = currentPartFirstAngle + incrementAngle;
        // A step that would leave the range is dropped, not clamped, so the arm stops short of the
        // limit by up to one step.
        if ((newAngle > PART_FIRST_MAX_ANGLE) || (newAngle < PART_FIRST_MIN_ANGLE))
        {
                incrementAngle = 0f;
        }

        
        // While the hook is within 0.4 units vertically of the regulator, it is pushed by positive
        // steps until the gap reaches 0.4 or the hook its highest position. The loop runs inside a
        // single frame.
        while (Mathf.Abs(hook.position.y - regulator.position.y) < 0.4f && hook.localPosition.y < HOOK_MAX_POSITION)
        {
           HookMove(MOVE_SPEED * Time.deltaTime);
        }
        

        // The flags come from the attempted angle. With minimum 0, an angle of 0.1 and a -0.4
        // step, newAngle is -0.3, which sets isMaxPositionPart1 and drops the step.
        isMaxPositionPart1 = newAngle < PART_FIRST_MIN_ANGLE;
        isMinPositionPart1 = newAngle >= PART_FIRST_MAX_ANGLE;
        currentPartFirstAngle += incrementAngle;
        // Rotates about local left by the step, while currentPartFirstAngle keeps the running
        // total.
        partFirst.Rotate(Vector3.left, incrementAngle);

        // The sound plays on every call, even when the step was dropped.
        AudioManager.instance.PlaySound("hydraulic");
    }

    private void PartSecondMove(float incrementPos)
    {
        // Clamped to the range: an offset of 5.46 plus a 0.06 step gives 5.5, and so does any
        // larger step.
        currentPartSecondOffset.z = Mathf.Clamp(currentPartSecondOffset.z + incrementPos,
            PART_MIN_POSITION, PART2_MAX_POSITION);

        // This runs before the arm is moved, so it measures the gap from the previous pose.
        while(Mathf.Abs(hook.position.y - regulator.position.y) < 0.4f && hook.localPosition.y < HOOK_MAX_POSITION)
        {
            HookMove(MOVE_SPEED * Time.deltaTime);
        }

        // isMaxPositionPart2 holds only when the offset is back at about zero; isMinPositionPart2
        // holds within 0.1 of the minimum.
        isMaxPositionPart2 = System.Math.Abs(currentPartSecondOffset.z) < 0.0001f;
        isMinPositionPart2 = currentPartSecondOffset.z <= (PART_MIN_POSITION + 0.1f);
        partSecond.localPosition = startPartSecondLocation + currentPartSecondOffset;

        AudioManager.instance.PlaySound("hydraulic");
    }

    private void HookMove(float incrementPos)
    {
        // The condition groups as (negative and gap over 0.4) or positive. Lowering needs more
        // than 0.4 units of clearance, and raising is always allowed.
        if (incrementPos < 0f && (Mathf.Abs(hook.position.y - regulator.position.y) > 0.4f) || incrementPos > 0f  )
        {
            currentHookOffset = hook.localPosition;
            // Clamped to the hook limits, which the SetBloked methods can move.
            currentHookOffset.y = Mathf.Clamp(currentHookOffset.y + incrementPos,
                HOOK_MIN_POSITION, HOOK_MAX_POSITION);
            // Reads the position from before this step is applied, so the flag lags by one call.
            isMaxPositionHook = System.Math.Abs(hook.localPosition.y) < 0.1f;
            isMinPositionHook = currentHookOffset.y <= (HOOK_MIN_POSITION + 0.1f);
            hook.localPosition = currentHookOffset;

            AudioManager.instance.PlaySound("hydraulic");
        }
    }

    private void UpdateCable()
    {
        if (cableLine != null)
        {
            // Two points, refreshed every frame so the cable follows both ends.
            cableLine.positionCount = 2;
            Vector3[] positions = new Vector3[2] { hookBase.position, hook.position };
            cableLine.SetPositions(positions);
        }
    }

    public void SetBlokedPostionHook(bool isMin)
    {
        // true restores the minimum captured in Start; false fixes the minimum at the hook's
        // current height, so the hook cannot go lower.
        HOOK_MIN_POSITION = isMin ? HOOK_TOW_POSITION: hook.localPosition.y;
    }

    public void SetBlokedPostionFirstPart(bool isMin)
    {
        // false caps the maximum angle at the current angle; true restores the captured maximum.
        PART_FIRST_MAX_ANGLE = !isMin ? currentPartFirstAngle : BLOCK_POSITION_FIRTS;
    }

    public void SetBlokedPostionSecondPart(bool isMin)
    {
        // Applies the same hook-minimum change as SetBlokedPostionHook.
        HOOK_MIN_POSITION = isMin ? HOOK_TOW_POSITION: hook.localPosition.y;
    }
}
