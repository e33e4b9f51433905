/*
 * Sets this object's SpriteRenderer to background3 when the scene starts.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BackgroundController : MonoBehaviour
{
	public Sprite background1;
	public Sprite background2;
	public Sprite background3;

	// Use this for initialization
	void Start ()
	{
		SpriteRenderer bg = GetComponent<SpriteRenderer> ();

		int randomIndex = UnityEngine.Random.Range (1,3);

		bg.sprite = background3;
	}
}
