/*
 * Fills wordsContent with every entry's capitalized nev1 and writes a count line; Start builds it
 * once and PanelScript calls Collect again on each word-list toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class SzokincsScript : MonoBehaviour {
	public GameObject manager;
	DatabaseRead db;
	public Text wordsContent;
	public Text wordsNumbers;
	public int betuk;
	public int szamok;

	public string szavakString;
	public string betukString;
	public string szamokString;

	public void Start () {
		db = manager.GetComponent<DatabaseRead> ();

		Collect ();
	}

	public void Collect () {
		wordsNumbers.text = string.Empty;
		wordsContent.text = string.Empty;

		for (int i = 0; i < db.szavak.Count; i++) {
			string szo = db.Szo (i, "nev1");

			// ELSŐ BETŰ NAGYBETŰSSÉ
			char[] a = szo.ToCharArray ();
			a [0] = char.ToUpper (a [0]);
			szo = new string (a);

			wordsContent.text += "- " + szo + "\n";
		}

		// The letter and number counts come from the betuk and szamok fields, not from the data.
		wordsNumbers.text = "(" + db.szavak.Count + " " + szavakString + " + " + betuk + " " + betukString + " + " + szamok + " " + szamokString + ")";
	}
}
