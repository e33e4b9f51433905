// Stand-in for the LoopScrollRect list: its rows are the children of content; filling the cells
// sends row i the message ScrollCellIndex(first shown index + i).
using UnityEngine;

public class LoopScrollRect : MonoBehaviour
{
    public RectTransform content;
    private int offset;

    private void Start()
    {
        RefillCells(offset);
    }

    private void OnEnable()
    {
        if (started) RefillCells(offset);
    }

    /// <summary>Scrolls so that the first row shows item offset, and fills every row.</summary>
    public void RefillCells(int offset = 0)
    {
        this.offset = offset;
        RefreshCells();
    }

    public void RefreshCells()
    {
        for (int i = 0; i < content.childCount; i++)
        {
            content.GetChild(i).SendMessage("ScrollCellIndex", offset + i);
        }
    }
}
