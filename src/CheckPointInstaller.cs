/*
 * Snaps this object onto terrain from the editor context menu. It lifts the object to a fixed
 * height, raycasts straight down and moves it to the hit point.
 */
using UnityEngine;

public class CheckPointInstaller : MonoBehaviour
{
    [ContextMenu("Set")]
    public void Set()
    {
        Up();
        Ray ray = new Ray(transform.position,  Vector3.down);
        RaycastHit hit = new RaycastHit();

        Physics.Raycast(ray,out hit);
    
        
        // On a miss or a hit on anything not tagged Terrain, the object stays lifted at y 256.
        if (hit.collider != null)
        if (hit.collider.gameObject.CompareTag("Terrain"))
            {
               
                transform.position = hit.point;
            }
          
    } 

    private void Up()
    {
        Vector3 v = transform.position;
        v.y = 256f;
        transform.position = v;
    }

}
