using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the song list. The list tells it which song to show; unlocked songs get the play
/// layout, locked ones the buy layout with their price.
/// </summary>
public class MenuController : MonoBehaviour
{
    public DialogController dialogUnlock;
    public Texture pointIcon;
    public Texture diamondIcon;

    private int index;

    public void ScrollCellIndex(int idx)
    {
        index = idx;
        RectTransform row = (RectTransform)transform;
        Transform normalItem = row.Find("ItemListPrefab");
        Transform lockedItem = row.Find("ItemLockedListPrefab");
        List<SongInfo> songs = GetComponentInParent<CanvasController>().songs;
        // Rows past the end of the list show nothing.
        if (idx >= songs.Count)
        {
            normalItem.gameObject.SetActive(false);
            lockedItem.gameObject.SetActive(false);
            return;
        }
        SongInfo si = songs[idx];
        if (si.isUnlock)
        {
            GetComponentInParent<MenuWrapper>().instantiateNormalItem(idx, si, row);
            return;
        }
        normalItem.gameObject.SetActive(false);
        lockedItem.gameObject.SetActive(true);
        lockedItem.Find("Title").GetComponent<Text>().text = si.songName;
        lockedItem.Find("Price").GetComponent<Text>().text = si.scoreUnlock.ToString();
        lockedItem.Find("PriceIcon").GetComponent<RawImage>().texture = si.typeUnlock == SongInfo.TYPE_DIAMOND ? diamondIcon : pointIcon;
        ButtonController buyButton = lockedItem.Find("BuyButton").GetComponent<ButtonController>();
        buyButton.songInfo = si;
        buyButton.index = idx;
        buyButton.parent = row;
    }

    public void BuyItem(SongInfo si, RectTransform row)
    {
        GetComponentInParent<MenuWrapper>().instantiateNormalItem(index, si, row);
    }

    public void showDialog()
    {
        dialogUnlock.showDialog();
    }
}
