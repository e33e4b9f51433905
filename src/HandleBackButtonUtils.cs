/*
 * Quits the application when Escape is pressed, the key Unity reports for the Android back button.
 */
using UnityEngine;

public class HandleBackButtonUtils : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
