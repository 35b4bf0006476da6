/*
 * Shows one clipart sprite for a limited time: Start launches Play, which cross-fades in, holds
 * for visibleSeconds, fades out and destroys the object. Meanwhile Update re-applies position,
 * scale and sprite from the public fields every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ClipartScript : MonoBehaviour {
	public string clipartName;
	public Vector2 position;
	public Vector2 scale;
	public Sprite clipart;
	public float visibleSeconds;
	public float delaySeconds;
	public bool behindTheHands;
	public bool otherAnimation;
	public Scrollbar speedSlider;
	public MutasdScript manager;

	Animation a;

	void Start () {
		a = gameObject.GetComponent<Animation> ();

		StartCoroutine (Play());

		MovementAnimation ();
	}

	void Update () {
		Transform t = gameObject.GetComponent<Transform> ();
		SpriteRenderer sr = gameObject.GetComponent<SpriteRenderer> ();


		// In front of the hands the z is -400 and the scale shrinks to 48%, e.g. scale (2,2)
		// becomes (0.96,0.96).
		if (behindTheHands == true) {
			t.position = new Vector3 (position.x, position.y, 0);
			t.localScale = scale;
		} else {
			t.position = new Vector3 (position.x, position.y, -400);
			t.localScale = scale * 0.48f;
		}

		sr.sprite = clipart;
	}

	void MovementAnimation () {
		if (otherAnimation == true) {
			a.Blend (clipartName + "_animation");
		}
	}

	IEnumerator Play() {
		a.CrossFade ("FadeIn");
		yield return new WaitForSeconds(a ["FadeIn"].length);

		yield return new WaitForSeconds(visibleSeconds);

		a.CrossFade ("FadeOut");
		yield return new WaitForSeconds(a ["FadeOut"].length);

		Destroy (gameObject);
	}
}
