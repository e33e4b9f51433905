/*
 * Slides a dialog in and out through triggers on its first child Animator, and deactivates the
 * object 0.2 seconds after the slide-out starts.
 */
using UnityEngine;
using System.Collections;

public class DialogController : MonoBehaviour {

	public void HideDialog() {
		Animator anim = GetComponentInChildren <Animator> ();
		anim.SetTrigger ("SlideOut");
		StartCoroutine (hide ());
	}

	IEnumerator hide (){
		// The 0.2 second wait lets the SlideOut animation play before the object is switched off.
		yield return new WaitForSeconds (0.2f);
		transform.gameObject.SetActive (false);
	}


	public void showDialog() {
		transform.gameObject.SetActive (true);
		Animator anim = GetComponentInChildren <Animator> ();
		anim.SetTrigger ("SlideIn");
	}
}
