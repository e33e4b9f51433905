using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start button's handler, which loads the play scene asynchronously and clears the game-over
/// flag.
/// </summary>
public class ViewModel : MonoBehaviour
{
    public void buttonClickStart()
    {
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("Playscene");
        // Progress is read right after the load starts, so it logs an early value, not the
        // finished load.
        Debug.Log("button clicked " + asyncOperation.progress);
        RectangleParent.isGameOver = false;
    }
}
