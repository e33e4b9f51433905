using Assets.PianoTiles.Scripts.Model;
using UnityEngine;

/// <summary>
/// A tile: its height in world units and whether it has been tapped.
/// </summary>
public class Rectangle : MonoBehaviour
{
    public bool isHit;

    public float heightRecInWorld;

    public void init(float height)
    {
        heightRecInWorld = height;
    }

    public void init(RectangleSound rs)
    {
        heightRecInWorld = rs.heightRectangleInRow * rs.defaultHeight;
    }

    public void reset()
    {
        isHit = false;
    }
}
