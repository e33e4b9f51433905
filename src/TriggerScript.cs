using UnityEngine;

/// <summary>
/// Ends the round when a block reaches this trigger without having been hit.
/// </summary>
public class TriggerScript : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        Rectangle iDs = other.GetComponent<Rectangle>();
        Debug.Log("on trigger enter 2d");
        if (iDs != null)
        {
            Debug.Log("on trigger enter 2d 11 " + iDs.isHit);
            if (!iDs.isHit)
            {
                RectangleParent.isGameStart = false;
            }
        }
    }
}
