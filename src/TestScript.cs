using UnityEngine;

/// <summary>
/// On the play view's root: puts up the game-over screen and takes it down to play again.
/// </summary>
public class TestScript : MonoBehaviour
{
    public GameObject gameOverPrefab;

    private GameObject gameOverScreen;

    public void starGameOverState()
    {
        gameOverScreen = (GameObject)Instantiate(gameOverPrefab, transform.position, transform.rotation);
        gameOverScreen.transform.SetParent(transform);
    }

    public void reloadPlayScene()
    {
        DestroyObject(gameOverScreen);
        RectangleParent.isGameOver = false;
        GetComponentInChildren<RectangleControl>().resetEverything();
    }
}
