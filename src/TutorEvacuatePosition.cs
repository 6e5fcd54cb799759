using UnityEngine;

public class TutorEvacuatePosition : MonoBehaviour
{
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            // Euler difference wrapped into 0..360: alignment counts when it lies in (-2, 25) or
            // (335, 360), so a 350 and 10 degree pair (340) and a 2 and 350 pair (12) pass.
            float difference = Mathf.Repeat(other.gameObject.transform.eulerAngles.y - this.gameObject.transform.eulerAngles.y, 360);
            Debug.Log(difference);

            if ((difference < 25 && difference > -2) || (difference > 335 && difference < 360))
            {
                // The truck must be within 5 units of the marker along z and along x.
                if (Mathf.Abs(other.gameObject.transform.position.z - this.gameObject.transform.position.z) < 5)
                {
                    if (Mathf.Abs(other.gameObject.transform.position.x - this.gameObject.transform.position.x) < 5)
                    {
                        SetCarToPosition(other.gameObject);
                    }
                }
            }                   
        }
    }
    /// <summary>
    /// Snaps the car onto this marker, shows tutorial window 9, and removes the marker so this runs
    /// once.
    /// </summary>
    private void SetCarToPosition(GameObject car)
    {
        if (car.GetComponent<RCCCarControllerV2>())
        {
            car.transform.position = this.gameObject.transform.position;
            car.transform.rotation = this.gameObject.transform.rotation;
            car.AddComponent<TutorialPosition>();
            TutorialControllerV2.instance.ShowTutorialWindow(9);
            Destroy(gameObject);
        }
        
    }
    
}
