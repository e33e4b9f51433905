/*
 * Ends the game when a 2D collider carrying a Rectangle that is not marked hit enters this
 * trigger, by clearing the static RectangleParent.isGameStart flag.
 */
using UnityEngine;

public class TriggerScript : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        Rectangle rectangle = other.GetComponent<Rectangle>();
        Debug.Log("on trigger enter 2d");
        // Colliders without a Rectangle are ignored, apart from the first log line.
        if (rectangle != null)
        {
            Debug.Log("on trigger enter 2d 11 " + rectangle.isHit);
            if (!rectangle.isHit)
            {
                RectangleParent.isGameStart = false;
            }
        }
    }
}
