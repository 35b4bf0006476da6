/*
 * Drives the main screen: typed text is split into words, each word is looked up by any of its
 * five names in DatabaseRead, and a match plays the hand clip named after its capitalized nev1
 * with description, history and an optional clipart, while an unmatched word is spelled letter by
 * letter. RegisterText is one coroutine that waits for each animation, so words play in sequence.
 * DescFadeOut clears the description and input after DescriptionVisible seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MutasdScript : MonoBehaviour {
	 public Text InputText;
	 public GameObject InputTextGo;
	 public Text HistoryText;
	 public GameObject HistoryContent;
	 public GameObject ListFrame;
	 public Animation Hands;
	 public GameObject HandsObj;
	 public Text Description;
	 public GameObject ClipArts;
	 public GameObject ExitButton;
	 public Image SendButton;
	 public Slider QualitySlider;
	 public float DescriptionVisible = 3f;
	 public GameObject Manager;
	 public GameObject DescriptionGo;
	public DatabaseRead db;
	public GameObject currentClipart;
	public GameObject sliderObj;
	public GameObject panelButton;
	public Text speedText;
	IEnumerator descFadeOut;

	void Start () {
		Hands.Play ("Init");
	}

	void Update () {
		if (InputTextGo.activeInHierarchy == true && Input.GetKeyDown (KeyCode.Return)) {
			_SendText ();
		}

		// Shows the speed slider as a rounded percent, e.g. 0.754 becomes 75%.
		speedText.text = Mathf.Round (sliderObj.GetComponent<Slider> ().value * 100).ToString () + "%";
	}

	public void _ChangeScreen () {
		Screen.fullScreen = !Screen.fullScreen;
	}

	public void _QuitGame () {
		Debug.Log ("A program kilépett!");
		Application.Quit ();
	}

	public void _ClearHistory () {
		HistoryText.text = "Nincs előzmény!";
		Description.text = string.Empty;
		Debug.Log ("Előzmény törölve");
	}

	public void _SendText () {
		StartCoroutine (RegisterText());
	}


	public IEnumerator RegisterText () {
		// Empty input and the fixed literal are ignored; the literal written by _ClearHistory is
		// wiped before the first history entry is appended.
		if (InputText.text != "Írj ide valamit..." && InputText.text != string.Empty) {
			if (HistoryText.text == "Nincs előzmény!") {
				HistoryText.text = string.Empty;
			}



			// DEL OLD CLIPART
			Destroy (currentClipart);



			// START
			Description.text = string.Empty;

			// SPLIT THINGS
			char[] splitCharacters = { ' ', '-', '_', ',', '.'};
			// Lowercased and split on space, hyphen, underscore, comma and period with empty
			// pieces dropped, so "Jó-napot, te" gives jó, napot, te.
			string[] splitArray = InputText.text.ToLower().Split (splitCharacters, System.StringSplitOptions.RemoveEmptyEntries);
			DatabaseRead db = Manager.GetComponent<DatabaseRead> ();

			// VARIABLES
			bool found = false;
			// Set by any single mismatched name during the search, so it stays false only if every
			// name of every entry equals the word.
			bool daktilKell = false;
			int foundIndex = 0;
			int foundAltIndex = 0;
			string foundAltString = string.Empty;

			// LOOP THROUGH WORDS
			for (int i = 0; i < splitArray.Length; i++) {
				// The fade-out started for an earlier word would clear this word's description.
				if (descFadeOut != null) {
					StopCoroutine (descFadeOut);
				}
				// LOOP THROUGH DB
				for (int j = 0; j < db.szavak.Count; j++) {
					Debug.Log ("Search started!");
					// Names nev1 to nev5 are tried in order; the first hit over all entries and
					// names fixes foundIndex and foundAltString, and later hits only log.
					for (int k = 1; k < 6; k++) {
						string nev = "nev" + k;

						Debug.Log (db.Szo (j, nev));
						if (splitArray [i] == db.Szo (j, nev)) {
							if (found == false) {
								found = true;
								foundIndex = j;
								foundAltString = nev;
								foundAltIndex = k;
							}
							Debug.LogWarning ("Found! Index: " + j + ", " + k + ": " + nev + ". " + db.Szo (foundIndex, foundAltString) + " = " + splitArray [i]);
						} else
						{
							Debug.Log ("Not found. Index: " + j + ", " + k + ": " + nev  + ". " + db.Szo(j, nev) + " != " + splitArray[i]);
							daktilKell = true;
						}
					}
				}

				if (found == true) {
					// ENABLE SETTINGS
					sliderObj.SetActive(true);

					Debug.LogWarning ("Searching done! Found the word! It's index: " + foundIndex + ", " + foundAltIndex + ". " + db.Szo (foundIndex, foundAltString) + " Main word: " + db.Szo (foundIndex, "nev1"));

					string szo = db.Szo(foundIndex, "nev1");
					string leiras = db.Szo(foundIndex, "leiras");
					string beirt = db.Szo (foundIndex, foundAltString);
					string tipus = db.Szo(foundIndex, "tipus");

					// ELSŐ BETŰ NAGYBETŰSSÉ
					char[] a = szo.ToCharArray ();
					a [0] = char.ToUpper (a [0]);
					szo = new string (a);
					tipus = tipus.ToUpper();

					Debug.Log (szo);

					// ELSŐ BETŰ NAGYBETŰSSÉ
					string beirt1 = beirt;
					char[] b = beirt1.ToCharArray ();
					b [0] = char.ToUpper (b [0]);
					beirt1 = new string (b);

					// When the word matched nev1 the capitalized forms are equal and only the
					// typed form is shown; an alternate name adds nev1 in parentheses.
					if (beirt1 == szo) {
						Description.text = string.Empty;
						Description.text += "\n" + beirt + " - " + "<i>" + leiras + "</i>" + "\n " + "<color=#ffa500ff>[" + tipus + "]</color>";
					} else if (beirt1 != szo) {
						Description.text = string.Empty;
						Description.text += "\n" + beirt + " " + "(" + szo + ")" + " - " + "<i>" + leiras + "</i>" + "\n" + " " + "<color=#ffa500ff>[" + tipus + "]</color>";
					}

					HistoryText.text += "<b>" + beirt + "</b>" + " - " + leiras + "\n";


					Hands.CrossFade ("Alap");

					// Only entries whose clipart field is exactly van spawn a clipart, through
					// ClipartI.
					if (db.Szo(foundIndex, "clipart") == "van") {
						Clipart(szo);
					}

					Hands.CrossFade (szo);

					// SPEED
					float sliderValue = sliderObj.GetComponent<Slider> ().value;
					Debug.Log ("Eredeti speed: " + Hands [szo].speed);
					Debug.Log ("Eredeti length: " + Hands [szo].length);

					panelButton.SetActive (false);
					// Time.timeScale takes the slider value, which also stretches the scaled
					// WaitForSeconds below: a 2 s clip at 0.5 waits about 4 real seconds.
					Time.timeScale = sliderValue;

					Debug.Log ("Módosított speed: " + Hands [szo].speed);
					Debug.Log ("Módosított length: " + Hands [szo].length);

					// RESET HANDS
					yield return new WaitForSeconds (Hands [szo].length);
					found = false;
					DescFadeOut ();
					Time.timeScale = 1f;
					panelButton.SetActive (true);
					Hands.CrossFade ("Alap");
				} else if (daktilKell == true) {
					Description.text = "\n" + splitArray[i] + " - ";
					Description.text += "<Daktil betűzés>";

					HistoryText.text += "<b>" + splitArray[i] + "</b>" + " - " + "<Daktil betűzés>" + "\n";

					// Accented vowels are mapped to the plain letter, e.g. Ő to O; only A to Z and
					// digits 1 to 9 play a clip, and any other character just pauses 1 s.
					for (int l = 0; l < splitArray [i].Length; l++) {
						string cLetter = splitArray [i] [l].ToString ().ToUpper ();

						if (cLetter == "Á")
							cLetter = "A";
						if (cLetter == "É")
							cLetter = "E";
						if (cLetter == "Í")
							cLetter = "I";
						if (cLetter == "Ú")
							cLetter = "U";
						if (cLetter == "Ü")
							cLetter = "U";
						if (cLetter == "Ű")
							cLetter = "U";
						if (cLetter == "Ó")
							cLetter = "O";
						if (cLetter == "Ö")
							cLetter = "O";
						if (cLetter == "Ő")
							cLetter = "O";
						
						// BETÜ ELLENŐRZÉS
						if (cLetter == "A" || cLetter == "B" || cLetter == "C" || cLetter == "D" || cLetter == "E" || cLetter == "F" || cLetter == "G" || cLetter == "H" || cLetter == "I" || cLetter == "J" || cLetter == "K" || cLetter == "L" || cLetter == "M" || cLetter == "N" || cLetter == "O" || cLetter == "P" || cLetter == "Q" || cLetter == "R" || cLetter == "S" || cLetter == "T" || cLetter == "U" || cLetter == "V" || cLetter == "W" || cLetter == "X" || cLetter == "Y" || cLetter == "Z" || cLetter == "1" || cLetter == "2" || cLetter == "3" || cLetter == "4" || cLetter == "5" || cLetter == "6" || cLetter == "7" || cLetter == "8" || cLetter == "9") {
							Hands.CrossFade (cLetter);
							Hands[cLetter].speed = 2f;
							Debug.Log(cLetter);

							// The wait uses the state's length as stored, not divided by the speed
							// of 2 set above.
							yield return new WaitForSeconds(Hands[cLetter].length);
						} else {
							yield return new WaitForSeconds(1f);
						}
					}

					Hands.CrossFade ("Alap");
					Hands.Play ("Alap");
					DescFadeOut();
					daktilKell = false;
				}
			}
		}
	}

	public void Clipart (string c) {
		StartCoroutine (ClipartI (c));
	}

	/// <summary>
	/// Sets alpha 0 on the loaded prefab itself, so the instance made after delaySeconds starts
	/// transparent until ClipartScript plays its FadeIn clip; the instance is kept in
	/// currentClipart so the next RegisterText can destroy it.
	/// </summary>
	public IEnumerator ClipartI (string c) {
		GameObject prefab = Resources.Load<GameObject> (c + "_clipart");
		ClipartScript ca = prefab.GetComponent<ClipartScript> ();
		float toWait = ca.delaySeconds;

		// SET INVISIBLE
		SpriteRenderer s = prefab.GetComponent<SpriteRenderer> ();
		s.color = new UnityEngine.Color (s.color.r, s.color.g, s.color.b, 0f);
		yield return new WaitForSeconds (toWait);

		// INSTANTIATE
		currentClipart = Instantiate (prefab);
	}

	public void _ResetHiScore () {
		// Writes 0 to the same hiscore key that WantGesture reads as its best score.
		PlayerPrefs.SetInt ("hiscore", 0);
	}

	public void DescFadeOut () {
		descFadeOut = DescFadeOutI ();
		StartCoroutine (descFadeOut);
	}

	public IEnumerator DescFadeOutI () {
		// Runs only if RegisterText does not stop it before DescriptionVisible seconds pass.
		yield return new WaitForSeconds (DescriptionVisible);
		Description.text = string.Empty;
		InputText.text = string.Empty;
	}
}
