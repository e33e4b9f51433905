using UnityEngine;
using UnityEngine.SceneManagement;

public class ViewModel : MonoBehaviour
{
    public ViewModel()
    {
    }

    public void buttonClickStart()
    {
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("Playscene");
        Debug.Log(string.Concat("button clicked ", asyncOperation.progress));
        // Reset while Playscene loads asynchronously, before the new scene runs.
        RectangleParent.isGameOver = false;
    }
}
