/*
 * Plays the GameObject's legacy animation once, two seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class Box_Up_Ani : MonoBehaviour {

	void Start () {
		StartCoroutine( Box_Up() );
	}

	IEnumerator Box_Up()
	{
		yield return new WaitForSeconds(2.0f);
		gameObject.animation.Play();
	}
}
