/*
 * Handles a panel's buttons: it slides the panel and its history and word-list panels in and out,
 * switches between the learning canvas and the practice canvases, and forwards a score reset to
 * MutasdScript on manager2 with a popup confirmation.
 */
using UnityEngine;

public class PanelScript : MonoBehaviour {
	public bool opened;
	public bool historyOpened;
	public bool wordsOpened;
	public GameObject manager;
	public GameObject manager2;
	public Transform updateIcon;
	public GameObject FullScreenButton;
	public GameObject CanvasPracticeSelect;
	public GameObject CanvasPracticeWantWord;
	public GameObject CanvasPracticeWantGesture;
	public GameObject CanvasNormalButtons;
	public GameObject HistoryPanel;
	public GameObject WordsPanel;
	public SzokincsScript szokincsScript;
	public GameObject arrowPanel;
	public UnityEngine.UI.Scrollbar scrollbar;
	public GameObject Frame;
	public GameObject Content;
	public GameObject popup;

	public void Awake() {
		// On these mobile platforms the fullscreen button is hidden.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.BlackBerryPlayer || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player) {
			FullScreenButton.SetActive (false);
			Debug.Log ("Platform is mobile. Fullscreen button disabled.");
		} 
	}

	public void Update() {
		// arrowPanel shows only while the handle covers under 99% of the track and the scrollbar
		// is off its zero end.
		if (scrollbar.size < 0.99f && scrollbar.value != 0f) {
			arrowPanel.SetActive (true);
		} else {
			arrowPanel.SetActive (false);
		}
	}

	/// <summary>
	/// opened flips first, so the clip matches the new state: PanelIn when it becomes true,
	/// PanelOut when it becomes false.
	/// </summary>
	public void TogglePanel() {
		Animation anim = gameObject.GetComponent<Animation> ();

		opened = !opened;

		if (opened == true) {
			anim.Play ("PanelIn");
		} 

		if (opened == false) {
			anim.Play ("PanelOut");
		}
	}

	/// <summary>
	/// Switches to learning mode and turns HandsObj back on; both mode buttons also toggle the
	/// panel.
	/// </summary>
	public void ButtonTanulo () {
		TogglePanel ();
		manager2.GetComponent<MutasdScript> ().HandsObj.SetActive (true);
		CanvasNormalButtons.SetActive (true);
		CanvasPracticeSelect.SetActive (false);
		CanvasPracticeWantWord.SetActive (false);
		CanvasPracticeWantGesture.SetActive (false);
	}

	public void ButtonGyakorlo () {
		TogglePanel ();
		CanvasNormalButtons.SetActive (false);
		CanvasPracticeSelect.SetActive (true);
		CanvasPracticeWantWord.SetActive (false);
		CanvasPracticeWantGesture.SetActive (false);
	}

	public void ButtonFullScreen () {
		Screen.fullScreen = !Screen.fullScreen;
		Debug.Log ("Fullscreen toggled!");
	}

	public void ButtonResetScore () {
		manager2.GetComponent<MutasdScript> ()._ResetHiScore ();
		// Shows the text with no delay and plays UpdateOut 3 s later.
		popup.GetComponent<PopupHandler> ().Alert (3,"Pontszám törölve!",0);
		Debug.Log ("Score reseted!");
	}

	public void ButtonQuit () {
		Application.Quit ();
		Debug.Log ("Application quitted!");
	}

	public void ToggleHistory () {
		historyOpened = !historyOpened;

		if (historyOpened == false) {
			HistoryPanel.GetComponent<Animation> ().CrossFade ("HistoryPanelDown");
		} else if (historyOpened == true) {
			HistoryPanel.GetComponent<Animation> ().CrossFade ("HistoryPanelUp");
		}
	}

	public void ToggleWords() {
		wordsOpened = !wordsOpened;

		// The word list is rebuilt on every toggle, before the animation, so it reflects the
		// current szavak.
		szokincsScript.Collect ();

		if (wordsOpened == false) {
			WordsPanel.GetComponent<Animation> ().CrossFade ("WordsPanelDown");
		} else if (wordsOpened == true) {
			WordsPanel.GetComponent<Animation> ().CrossFade ("WordsPanelUp");
		}
	}
}
