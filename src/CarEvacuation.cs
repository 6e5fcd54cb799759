using UnityEngine;

public enum EvacuationState
{
    Coupled,
    Decoupled
}

/// <summary>
/// The broken-down car of a mission: whether it hangs on the hook, and the point that the hook
/// takes.
/// </summary>
public class CarEvacuation : MonoBehaviour
{
    public EvacuationState State = EvacuationState.Decoupled;

    public Transform JoinPoint
    {
        get
        {
            var joinPoint = GetComponentInChildren<JoinCarEvacuation>(true);
            return joinPoint != null ? joinPoint.transform : null;
        }
    }

    public void ChangeState(EvacuationState state)
    {
        State = state;
    }
}
