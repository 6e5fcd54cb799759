/*
 * Draws a straight line between two transforms with the required LineRenderer and moves both ends
 * every frame so the line follows them; the width is set once in Start.
 */
using UnityEngine;

[RequireComponent (typeof(LineRenderer))]
public class Rope : MonoBehaviour {
        public Transform startPosition;
        public Transform endPosition;
      [HideInInspector]
        public LineRenderer lr;
        private Vector3[] positions;
        public float width = 0.05f;

    void Start () {
        positions = new Vector3[] {startPosition.position, endPosition.position};
        lr = GetComponent<LineRenderer> ();
            lr.SetPositions (positions);
        lr.SetWidth(width, width);
    }
    void Update () {
        positions = new Vector3[] {startPosition.position, endPosition.position};
        lr.SetPositions (positions);
        // This runs every frame, so disabling the renderer elsewhere lasts only until the next
        // Update.
        lr.enabled = true;

    }
}
