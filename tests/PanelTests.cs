/*
 * Checks the side-panel UI. Each test drives the game with Game.Run commands, then reads active
 * flags, text fields, stored preferences and the printed log. Game.Start in the constructor gives
 * every test a fresh game, because xUnit builds a new instance for each fact.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests {
	public PanelTests () {
		Game.Start ();
	}

	/// <summary>
	/// Reads the object's own active flag, so an object whose parent is hidden still counts as
	/// shown.
	/// </summary>
	static bool Shown (string name) {
		return Engine.Find (name).activeSelf;
	}

	[Fact]
	public void PanelTogglesAndModeButtonsSwitchCanvases () {
		Assert.Contains ("SidePanel: plays PanelIn", Game.Run ("/PanelScript.TogglePanel"));
		Assert.Contains ("SidePanel: plays PanelOut", Game.Run ("/PanelScript.TogglePanel"));
		Game.Run ("/PanelScript.ButtonGyakorlo");
		Assert.True (Shown ("CanvasPracticeSelect"));
		Assert.False (Shown ("CanvasNormalButtons") || Shown ("CanvasPracticeWantWord") || Shown ("CanvasPracticeWantGesture"));
		Game.Run ("/CanvasPracticeSelect.SetActive false");
		Game.Run ("/CanvasPracticeWantWord.SetActive true");
		Assert.False (Shown ("Hands"));
		Game.Run ("/PanelScript.ButtonTanulo");
		Assert.True (Shown ("CanvasNormalButtons") && Shown ("Hands"));
		Assert.False (Shown ("CanvasPracticeSelect") || Shown ("CanvasPracticeWantWord") || Shown ("CanvasPracticeWantGesture"));
	}

	[Fact]
	public void ScoreResetPopupHidesItselfAlsoAfterADismissedOne () {
		// A nonzero best score proves that the reset really writes zero. The alert is dismissed
		// first, so the reset popup must still hide itself afterwards.
		PlayerPrefs.SetInt ("hiscore", 7);
		Game.Run ("/PopupHandler.Alert 1 Szia 0");
		Game.Run ("/PopupHandler.Dismiss");
		string printed = Game.Run ("/PanelScript.ButtonResetScore");
		Assert.Equal (0, PlayerPrefs.GetInt ("hiscore"));
		Assert.Equal ("Pontszám törölve!", Game.Get<Text> ("TitleText").text);
		// The hide entry must follow the show entry in the log by about three, with 0.1 of slack
		// either way.
		Assert.InRange (Game.At (printed, "Popup: plays UpdateOut") - Game.At (printed, "Popup: plays UpdateIn"), 2.9f, 3.1f);
	}

	[Fact]
	public void HistoryAndWordsTogglesRebuildTheWordList () {
		Assert.Contains ("HistoryPanel: plays HistoryPanelUp", Game.Run ("/PanelScript.ToggleHistory"));
		Assert.Contains ("HistoryPanel: plays HistoryPanelDown", Game.Run ("/PanelScript.ToggleHistory"));
		// Clearing the text first proves that opening the panel rebuilds the list instead of
		// keeping old content.
		Game.Get<Text> ("WordsContent").text = "";
		Assert.Contains ("WordsPanel: plays WordsPanelUp", Game.Run ("/PanelScript.ToggleWords"));
		Assert.Equal ("- Alma\n- Autó\n- Ház\n- Szia\n- Eszik\n- Nagy\n", Game.Get<Text> ("WordsContent").text);
		Assert.Equal ("(6 szó + 26 betű + 9 szám)", Game.Get<Text> ("WordsNumbers").text);
		Assert.Contains ("WordsPanel: plays WordsPanelDown", Game.Run ("/PanelScript.ToggleWords"));
	}

	[Fact]
	public void ScrollArrowShowsOnlyWhenContentOverflowsAndIsScrolled () {
		// A size of 0.5 means the content is twice the view, so a nonzero value shows the arrow. A
		// value of 0, or a size of 1, hides it.
		Game.Run ("/Scrollbar.size 0.5");
		Game.Run ("/Scrollbar.value 0.4");
		Assert.True (Shown ("ArrowPanel"));
		Game.Run ("/Scrollbar.value 0");
		Assert.False (Shown ("ArrowPanel"));
		Game.Run ("/Scrollbar.size 1");
		Game.Run ("/Scrollbar.value 0.4");
		Assert.False (Shown ("ArrowPanel"));
	}

	[Fact]
	public void FullScreenButtonIsHiddenOnMobileOnly () {
		Assert.True (Shown ("FullScreenButton"));
		Game.Start (RuntimePlatform.Android);
		Assert.False (Shown ("FullScreenButton"));
	}

	[Fact]
	public void SceneCheckerHidesPanelsDuringPractice () {
		Game.Run ("/CanvasPracticeWantGesture.SetActive true");
		Assert.False (Shown ("HistoryPanel") || Shown ("WordsPanel"));
		Game.Run ("/CanvasPracticeWantGesture.SetActive false");
		Assert.True (Shown ("HistoryPanel") && Shown ("WordsPanel"));
	}

	[Fact]
	public void SpeedCalculatorDividesByTheSlider () {
		Assert.Equal ("5", Game.Get<Text> ("AlapText").text);
		// With AlapText at 5, a slider value of 0.5 gives 5 / 0.5 = 10.
		Game.Run ("/Slider.value 0.5");
		Assert.Equal ("0.5", Game.Get<Text> ("SliderValue").text);
		Assert.Equal ("Eredmény: 10", Game.Get<Text> ("ResultText").text);
	}
}
