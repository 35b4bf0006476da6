/*
 * Loads the word list from the szavak XML resource into szavak, one dictionary per szo element,
 * and answers lookups through Szo; other scripts use szavak.Count and Szo to pick and describe
 * words.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;


public class DatabaseRead : MonoBehaviour {
	public TextAsset szavakXML;
	public List <Dictionary<string, string>> szavak = new List<Dictionary<string, string>>();
	public Dictionary <string, string> tulajdonsagok;

	void Start () {
		GetList ();
	}

	void Update () {
		// Ha nincs szo a 0. és a "nev1"-es keresőbe, újra bedumpolunk mindent
		if (Szo (0, "nev1") == null) {
			GetList ();
		}
	}

	/// <summary>
	/// Only the eight known child names are kept and others are skipped; a szo holding the same
	/// known child twice makes Dictionary.Add throw. Entries are appended without clearing szavak,
	/// so a second call adds the file's words again after the existing ones.
	/// </summary>
	public void GetList () {
		szavakXML = Resources.Load ("szavak", typeof(TextAsset)) as TextAsset;

		XmlDocument XML = new XmlDocument ();
		XML.LoadXml (szavakXML.text);

		XmlNodeList itemList = XML.GetElementsByTagName ("szo");


		foreach (XmlNode szo in itemList) {
			XmlNodeList szoInfo = szo.ChildNodes;
			tulajdonsagok = new Dictionary<string, string> ();

			foreach (XmlNode node in szoInfo) {
				if (node.Name == "nev1") {
					tulajdonsagok.Add ("nev1", node.InnerText);
				}
				if (node.Name == "nev2") {
					tulajdonsagok.Add ("nev2", node.InnerText);
				}
				if (node.Name == "nev3") {
					tulajdonsagok.Add ("nev3", node.InnerText);
				}
				if (node.Name == "nev4") {
					tulajdonsagok.Add ("nev4", node.InnerText);
				}
				if (node.Name == "nev5") {
					tulajdonsagok.Add ("nev5", node.InnerText);
				}
				if (node.Name == "leiras") {
					tulajdonsagok.Add ("leiras", node.InnerText);
				}
				if (node.Name == "clipart") {
					tulajdonsagok.Add ("clipart", node.InnerText);
				}
				if (node.Name == "tipus") {
					tulajdonsagok.Add ("tipus", node.InnerText);
				}
			}

			szavak.Add (tulajdonsagok);
		}
		Debug.Log ("Szavak beolvasva!");
	}

	/// <summary>
	/// Returns null when the entry lacks the key; an index outside szavak throws.
	/// </summary>
	public string Szo(int index, string tulajdonsag) {
			string val;

			szavak [index].TryGetValue (tulajdonsag, out val);

			return val;
		}
	}
