/*
 * Shows an error text and hides the dialog by deactivating its object; setMsgError changes only
 * the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogErrorController : MonoBehaviour
{
    public Text msgError;

    public void hideDialog()
    {
        transform.gameObject.SetActive (false);
    }

    public void setMsgError(string msg)
    {
        msgError.text = msg;
    }
}
