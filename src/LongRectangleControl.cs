using UnityEngine;

/// <summary>
/// Scales the parts of a long tile: its blue body and its black edge.
/// </summary>
public class LongRectangleControl : MonoBehaviour
{
    public Transform blueLine;

    public Transform blackLine;

    public void initScale(float blueX, float heightY, float blackXY)
    {
        blueLine.localScale = new Vector2(blueX, heightY);
        blackLine.localScale = new Vector2(blackXY, blackXY);
    }
}
