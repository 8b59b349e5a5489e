/*
 * Turns the object off one second after each time it is enabled.
 */
using UnityEngine;
using System.Collections;

public class Effect : MonoBehaviour {

	void OnEnable () {
		StartCoroutine ("MakeUnable");
	}

	IEnumerator MakeUnable () {
		yield return new WaitForSeconds (1f);
		gameObject.SetActive (false);
	}
}
