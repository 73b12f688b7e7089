/*
 * Turns touches into figure drags. While nothing is held, a touch that begins or moves over a
 * "Spot" collider holding a figure grabs that figure. Once no touches remain, the held figure is
 * placed if CanPlace allows it, otherwise released, and the hold is cleared.
 */
using UnityEngine;

public class Hand : MonoBehaviour {
	Figure grabbedFigure;
	
    void FixedUpdate()
    {
        if (Input.touchCount > 0 && grabbedFigure == null)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 rayPosition = Input.GetTouch(0).position;
                rayPosition = Camera.main.ScreenToWorldPoint(rayPosition);
                // A zero direction makes the raycast a point test at the touch's world position.
                RaycastHit2D hitPoint = Physics2D.Raycast(rayPosition,Vector2.zero);

                if (hitPoint.collider != null && hitPoint.collider.tag == "Spot" && hitPoint.collider.GetComponent<Spot>().currentlyHolding != null)
                {
                    grabbedFigure = hitPoint.collider.GetComponent<Spot>().currentlyHolding;
                    grabbedFigure.Grab();
                }
            }
        }

        if (Input.touchCount == 0 && grabbedFigure != null)
        {
            if (grabbedFigure.CanPlace())
            {
                grabbedFigure.Place();
            }
            else
            {
                grabbedFigure.Release();
            }
            grabbedFigure = null;

        }
    }
}
