/*
 * Shows a titled popup with UpdateIn after a delay and plays UpdateOut after a set time unless
 * Dismiss came first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PopupHandler : MonoBehaviour {
	public Text titleText;
	Animation anim;
	public string updateText;
	bool stillNotCanceled = true;

	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animation> ();
	}

	public void Popup(int seconds) {
		// Integer Random.Range excludes the upper bound, so the delay is 1 or 2 s.
		Alert (seconds, updateText, Random.Range(1, 3));
	}

	public void Alert(int seconds, string title, int delay) {
		titleText.text = title;
		stillNotCanceled = true;
		StartCoroutine (Animation (seconds, delay));
	}

	public void Dismiss() {
		anim.Play ("UpdateOut");
		stillNotCanceled = false;
	}

	IEnumerator Animation(int seconds, int delay) {
		yield return new WaitForSeconds(delay);
		anim.Play ("UpdateIn");
		yield return new WaitForSeconds (seconds);
		// Alert resets this flag, so only a Dismiss after the latest Alert skips this UpdateOut.
		if (stillNotCanceled == true) {
			anim.Play ("UpdateOut");
		}
	}
}
