/*
 * Shows alap divided by the slider value, refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedScript : MonoBehaviour {
	public Text alapText;
	public Text resultText;
	public Slider slider;
	public Text sliderValue;
	public Image panel;

	public float alap;
	public float result;

	public void Start () {
		alap = 5f;
		alapText.text = alap.ToString ();
	}

	public void Update () {
		sliderValue.text = slider.value.ToString ();

		result = CalculatedValue (alap, slider.value);

		resultText.text = string.Format ("Eredmény: {0}", result);
	}

	public float CalculatedValue (float original, float slider) {
		// With alap 5 and slider 0.5 the result is 10; a slider at 0 gives float infinity rather
		// than an exception.
		float result = original / slider;

		return result;
	}
}
