/*
 * Creates the objects the scripts run among, then fills in the values an editor would have set.
 * Engine.Reset empties the shared scene first. Root objects are placed with their components, the
 * layout pairs set parents, and the clipart prefabs are registered. Wire then runs on every script
 * collected from Place and Prefabs. Find makes any object that is not there yet, so any name in
 * layout, aliases or a field brings its object into being. No frame runs here, so Awake and Start
 * wait for the first Engine frame.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the editor's part: builds the scene the scripts expect and fills in their inspector fields.
/// An object is named after the field that holds it (capitalised, or as aliases says); a field of a
/// component type gets that component of the object.
/// </summary>
public static class SceneBuilder {
	static readonly Dictionary<string, string> aliases = new Dictionary<string, string> {
		{ "manager", "Manager" }, { "manager2", "Manager" }, { "db", "Manager" },
		{ "h", "Hands" }, { "HandsObj", "Hands" }, { "handsObj", "Hands" },
		{ "sliderObj", "SpeedSlider" }, { "QualitySlider", "SpeedSlider" },
		{ "DescriptionGo", "Description" }, { "WordObj", "Word" }, { "szokincsScript", "Szokincs" }
	};

	/// <summary>child:parent pairs; every other object sits at the root.</summary>
	const string layout = "InputTextGo:CanvasNormalButtons InputText:InputTextGo Description:CanvasNormalButtons " +
		"SpeedSlider:CanvasNormalButtons SpeedText:CanvasNormalButtons PanelButton:CanvasNormalButtons SendButton:CanvasNormalButtons " +
		"HistoryContent:HistoryPanel HistoryText:HistoryContent Frame:WordsPanel Content:Frame WordsContent:Content " +
		"WordsNumbers:Content Scrollbar:WordsPanel ArrowPanel:WordsPanel FullScreenButton:SidePanel TitleText:Popup " +
		"Stage1:CanvasPracticeWantWord Word:Stage1 Stage2:CanvasPracticeWantWord NextButton:Stage2 " +
		"InText:CanvasPracticeWantGesture TextScore:CanvasPracticeWantGesture TextBest:CanvasPracticeWantGesture " +
		"TextLives:CanvasPracticeWantGesture ResultsScreen:CanvasPracticeWantGesture TextResultPercentage:ResultsScreen " +
		"TextResultPoint:ResultsScreen NewHiScore:ResultsScreen RightWordObj:CanvasPracticeWantGesture RightWord:RightWordObj " +
		"RightWordObjAlt:CanvasPracticeWantGesture RightWordAlt:RightWordObjAlt Correct:CanvasPracticeWantGesture " +
		"Incorrect:CanvasPracticeWantGesture CorrectSound:CanvasPracticeWantGesture IncorrectSound:CanvasPracticeWantGesture";

	/// <summary>Starts the engine anew with the scene in it; no frame has run yet.</summary>
	public static void Build () {
		// Without the reset, a second Build (each test constructor makes one) would find the
		// previous build's objects by name and reuse them.
		Engine.Reset ();
		List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
		// Place hands back every MonoBehaviour on the new object; only these go through Wire.
		scripts.AddRange (Place ("Manager", typeof (DatabaseRead), typeof (MutasdScript)));
		// Animation is a Behaviour, not a MonoBehaviour, so Place returns an empty array here and
		// nothing is added to scripts.
		Place ("Hands", typeof (Animation));
		Place ("HistoryPanel", typeof (Animation));
		Place ("WordsPanel", typeof (Animation));
		Place ("CanvasNormalButtons");
		Place ("CanvasPracticeSelect");
		scripts.AddRange (Place ("CanvasPracticeWantWord", typeof (WantWord)));
		scripts.AddRange (Place ("CanvasPracticeWantGesture", typeof (WantGesture)));
		scripts.AddRange (Place ("SidePanel", typeof (PanelScript), typeof (Animation)));
		scripts.AddRange (Place ("Popup", typeof (PopupHandler), typeof (Animation)));
		scripts.AddRange (Place ("SceneChecker", typeof (SceneChecker)));
		scripts.AddRange (Place ("Szokincs", typeof (SzokincsScript)));
		scripts.AddRange (Place ("SpeedCalculator", typeof (SpeedScript)));
		// Each pair such as "InputTextGo:CanvasNormalButtons" gives child InputTextGo and parent
		// CanvasNormalButtons; Find makes either one if it does not exist yet.
		foreach (string pair in layout.Split (' ')) {
			string[] names = pair.Split (':');
			// activeInHierarchy follows this parent chain, so hiding a canvas later also stops its
			// children's scripts.
			Find (names [0]).transform.parent = Find (names [1]).transform;
		}
		// Prefabs adds the clipart scripts to scripts, so it must come before the Wire loop for
		// them to be wired.
		Prefabs (scripts);
		foreach (MonoBehaviour script in scripts) {
			Wire (script);
		}

		// LearningTests later sets SpeedSlider to 0.5 and expects SpeedText to show "50%".
		Find ("SpeedSlider").GetComponent<Slider> ().value = 1f;
		Find ("Slider").GetComponent<Slider> ().value = 1f;
		SzokincsScript szokincs = Find ("Szokincs").GetComponent<SzokincsScript> ();
		szokincs.betuk = 26;
		szokincs.szamok = 9;
		szokincs.szavakString = "szó";
		szokincs.betukString = "betű";
		szokincs.szamokString = "szám";
		Find ("Popup").GetComponent<PopupHandler> ().updateText = "Új frissítés érhető el!";
		SceneChecker checker = Find ("SceneChecker").GetComponent<SceneChecker> ();
		checker.disableIn = new [] { Find ("CanvasPracticeWantWord"), Find ("CanvasPracticeWantGesture") };
		checker.disableThem = new [] { Find ("HistoryPanel"), Find ("WordsPanel") };
		// The objects stay in Engine.objects, so Find still reaches them, but Frame skips their
		// scripts while they are inactive; each SetActive(false) prints a "hidden" line at 0.00s.
		foreach (string hidden in new [] { "CanvasPracticeSelect", "CanvasPracticeWantWord", "CanvasPracticeWantGesture", "ResultsScreen", "NewHiScore", "RightWordObjAlt" }) {
			Find (hidden).SetActive (false);
		}
	}

	/// <summary>
	/// The object is made at the root, with its components added after its Transform in the order
	/// given.
	/// </summary>
	static MonoBehaviour[] Place (string name, params Type[] components) {
		GameObject go = new GameObject (name);
		foreach (Type type in components) {
			go.AddComponent (type);
		}
		return go.GetComponents<MonoBehaviour> ();
	}

	static GameObject Find (string name) {
		return Engine.Find (name) ?? new GameObject (name);
	}

	/// <summary>Fills every empty public field that holds an object or a component, but the clipart shown.</summary>
	static void Wire (MonoBehaviour script) {
		foreach (FieldInfo field in script.GetType ().GetFields ()) {
			Type type = field.FieldType;
			// Fields that already hold a value keep it; currentClipart stays null; fields of other
			// types, such as strings or numbers, are skipped.
			if (field.GetValue (script) != null || field.Name == "currentClipart" || (type != typeof (GameObject) && !typeof (Component).IsAssignableFrom (type))) {
				continue;
			}
			string name;
			// Field "inText" gives "InText", which layout places under CanvasPracticeWantGesture,
			// and "h" gives "Hands" through aliases.
			GameObject go = Find (aliases.TryGetValue (field.Name, out name) ? name : char.ToUpper (field.Name [0]) + field.Name.Substring (1));
			// A component field takes the object's first component of that type, or a newly added
			// one if it has none.
			field.SetValue (script, type == typeof (GameObject) ? go : go.GetComponent (type) ?? go.AddComponent (type));
		}
	}

	/// <summary>Registers "Word_clipart", the picture MutasdScript.ClipartI loads, for each word whose clipart is "van".</summary>
	static void Prefabs (List<MonoBehaviour> scripts) {
		// This DatabaseRead sits on no GameObject, so Engine never sends it messages; GetList is
		// called here by hand before szavak and Szo are read.
		DatabaseRead words = new DatabaseRead ();
		words.GetList ();
		for (int i = 0; i < words.szavak.Count; i++) {
			if (words.Szo (i, "clipart") != "van") {
				continue;
			}
			// A nev1 of "autó" gives "Autó" and the prefab path "Autó_clipart"; an empty nev1
			// would throw at index 0.
			string word = char.ToUpper (words.Szo (i, "nev1") [0]) + words.Szo (i, "nev1").Substring (1);
			// The constructor puts the object in the scene; RegisterPrefab takes it out again, so
			// only clones made by Instantiate get frames.
			GameObject prefab = new GameObject (word + "_clipart");
			ClipartScript clipart = prefab.AddComponent<ClipartScript> ();
			prefab.AddComponent<SpriteRenderer> ();
			prefab.AddComponent<Animation> ();
			clipart.clipartName = word;
			clipart.clipart = new Sprite ();
			clipart.position = new Vector2 (3f, 1f);
			clipart.scale = new Vector2 (1f, 1f);
			clipart.visibleSeconds = 2f;
			clipart.delaySeconds = 0.5f;
			Engine.RegisterPrefab (word + "_clipart", prefab);
			// Wire fills this script's fields by looking up objects in the scene by name, not on
			// the prefab.
			scripts.Add (clipart);
		}
	}
}
