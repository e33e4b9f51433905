/*
 * Start button that, when pressed, sets the global game-start flag, slides the footer out, plays
 * its pressed animation and hides itself half a second later so the animation can show.
 * resetAnimation rebinds its Animator to its initial state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonStartController : MonoBehaviour, IPointerDownHandler
{
	public Animator footer;

	public void resetAnimation ()
	{
		GetComponent<Animator> ().Rebind ();
	}

	#region IPointerDownHandler implementation

	public void OnPointerDown (PointerEventData eventData)
	{
		RectangleParent.isGameStart = true;

		footer.SetTrigger ("SlideOut");

		GetComponent<Animator> ().SetTrigger ("Pressed");

		//hide when press
		StartCoroutine (disableSelf ());
	}
	#endregion

	private IEnumerator disableSelf ()
	{
		yield return new WaitForSeconds (.5f);
		this.transform.gameObject.SetActive (false);
	}
}
