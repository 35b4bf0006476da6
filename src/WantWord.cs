/*
 * Runs a two-stage practice: Stage1 shows a random capitalized nev1, Stage2 shows the hands and
 * plays that word's clip with its clipart, and NextButton is usable only while no hand animation
 * plays.
 */
using UnityEngine;
using UnityEngine.UI;

public class WantWord : MonoBehaviour {
	public GameObject manager;
	public GameObject manager2;
	DatabaseRead db;
	public GameObject Hands;
	public Animation h;
	public GameObject Stage1;
	public GameObject Stage2;
	public Text Word;
	public string prevWord;
	public GameObject WordObj;
	public Button NextButton;
	string WordCaps;
	int szavak;
	MutasdScript ms;

	public void Start() {

		db = manager.GetComponent<DatabaseRead> ();
		ms = manager.GetComponent<MutasdScript> ();

		h.Stop ();
		h.Play ("Alap");
		_Stage1 ();
	}

	public void Update () {
		if (h.isPlaying == true) {
			NextButton.interactable = false;
		}
		if (h.isPlaying == false) {
			NextButton.interactable = true;
		}
	}

	public void _Reset () {
		h.Stop();
		h.Play ("Alap");
	}

	public void _Replay() {
		ms = manager.GetComponent<MutasdScript> ();
		h.PlayQueued ("Alap");
		// Word.text, already capitalized, serves as both the clip name and the clipart prefab
		// prefix, as in MutasdScript.
		ms.Clipart (Word.text);
		h.PlayQueued (Word.text);
		h.PlayQueued ("Alap");
	}

	public void _Stage1 () {
		Generate ();
		h.Play ("Alap");
		Stage1.SetActive (true);
		Stage2.SetActive (false);
		Hands.SetActive (false);
	}

	public void _Stage2 () {
		h.Play ("Alap");
		Stage1.SetActive (false);
		Stage2.SetActive (true);
		Hands.SetActive (true);
		_Replay ();
	}

	public void Generate () {
		db = manager.GetComponent<DatabaseRead> ();
		szavak = db.szavak.Count;
		Word.text = db.Szo (Random.Range (0, szavak), "nev1");

		// Capitalizing matches the clip names MutasdScript plays, e.g. alma becomes Alma.
		char[] a = Word.text.ToCharArray ();
		a [0] = char.ToUpper (a [0]);
		Word.text = new string (a);
	}
}
