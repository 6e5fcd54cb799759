/*
 * Breaks a "Tree" that has no Rigidbody when it enters this trigger. Its siblings are regrouped
 * under it, and it becomes a 2000-mass physics body. The close button's click is fired, and the
 * body and collider are removed five seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Collider))]
public class ObjectBreaker : MonoBehaviour
{
    const string COLLIDERTAG = "Tree";
    public Button winchButtonClose;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == COLLIDERTAG)
        {
            Rigidbody rb = other.gameObject.GetComponent<Rigidbody>();
            if (rb != null)
            {
                // A tree that already has a Rigidbody is left alone.
                return;
            }


            other.gameObject.GetComponent<Collider>().enabled = true;

            int hitIndex = other.gameObject.transform.GetSiblingIndex();
            // Walks backwards because each reparented sibling leaves the parent, shifting the
            // indices of later children while the hit tree keeps a valid position.
            for (int i = other.gameObject.transform.parent.GetChildCount() - 1; i >= 0; i--)
            {
                if (hitIndex != i)
                {
                    var sibling = other.gameObject.transform.parent.GetChild(i);
                    sibling.SetParent(other.gameObject.transform);
                }
            }
            rb = other.gameObject.AddComponent<Rigidbody>();
            rb.mass = 2000;

            winchButtonClose.onClick.Invoke();

            StartCoroutine(Destroy(rb, other.gameObject.GetComponent<Collider>()));
        }
    }

    IEnumerator Destroy(Rigidbody rb, Collider col)
    {
        
        yield return new WaitForSeconds(5);
        Destroy(rb);
        Destroy(col);
    }

    private void OnTriggerExit(Collider other)
    {
    }
}
