/*
 * Plays practice rounds by typing answers or calling methods by path through Game.Run, then checks
 * canvases, texts, the stored best score and the printed log. Gesture reads the expected word from
 * the gesture canvas, and Answer uses it, so a test must open a canvas before answering.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PracticeTests {
	static WantGesture Gesture {
		get { return Game.Get<WantGesture> ("CanvasPracticeWantGesture"); }
	}

	/// <summary>
	/// Restarts the game, hides the normal buttons, activates the chosen canvas and returns what
	/// that activation printed.
	/// </summary>
	static string Enter (string canvas) {
		Game.Start ();
		Game.Run ("/CanvasNormalButtons.SetActive false");
		return Game.Run ("/" + canvas + ".SetActive true");
	}

	static void Answer (bool right, int times) {
		for (int i = 0; i < times; i++) {
			// A right answer is the expected word in upper case, so matching must ignore case.
			Game.Run (right ? Gesture.raText.ToUpper () : "rossz");
		}
	}

	[Fact]
	public void WantWordShowsTheWordThenItsSignWithNextFollowingTheHands () {
		Enter ("CanvasPracticeWantWord");
		string word = Game.Get<Text> ("Word").text;
		Assert.Contains (word.ToLower (), Game.Get<DatabaseRead> ("Manager").szavak.ConvertAll (w => w ["nev1"]));
		Assert.True (Engine.Find ("Stage1").activeSelf);
		Assert.False (Engine.Find ("Hands").activeSelf);
		string printed = Game.Run ("/WantWord._Stage2");
		Assert.True (Engine.Find ("Stage2").activeSelf && Engine.Find ("Hands").activeSelf);
		float sign = Game.At (printed, "Hands: plays " + word);
		// The Next button is disabled before the sign plays and is enabled again no sooner than
		// 1.9 after the sign starts.
		Assert.True (Game.At (printed, "NextButton: not interactable") < sign);
		Assert.True (Game.At (printed, "NextButton: interactable") > sign + 1.9f);
		Assert.True (Game.Get<Button> ("NextButton").interactable);
		Game.Run ("/WantWord._Stage1");
		Assert.True (Engine.Find ("Stage1").activeSelf);
		Assert.False (Engine.Find ("Hands").activeSelf);
	}

	[Fact]
	public void RightAnswerScoresAndTheNextWordFollows () {
		string first = Enter ("CanvasPracticeWantGesture");
		string word = Gesture.raText;
		Assert.Contains ("Hands: plays " + word, first);
		string printed = Game.Run (word.ToUpper ());
		Assert.Contains ("CorrectSound: plays", printed);
		Assert.Equal (word, Game.Get<Text> ("RightWordAlt").text);
		Assert.Equal ("1/1", Game.Get<Text> ("TextScore").text);
		// The score reads right/total. The correct mark stays up for about two before the next
		// word's sign plays.
		Assert.InRange (Game.At (printed, "Correct: hidden") - Game.At (printed, "Correct: shown"), 1.9f, 2.1f);
		Assert.NotEqual (word, Gesture.raText);
		Assert.Contains ("Hands: plays " + Gesture.raText, printed);
		// Return pressed again during the two-second feedback pause counts no second answer.
		Gesture.inText.text = Gesture.raText;
		Engine.PressKey (KeyCode.Return);
		Engine.Frame ();
		printed = Game.Run (Gesture.raText);
		// Both the early Return and the typed answer happened, yet the score only reaches 2/2, so
		// just one of them counted.
		Assert.Equal ("2/2", Game.Get<Text> ("TextScore").text);
		Assert.DoesNotContain ("CorrectSound", printed);
	}

	[Fact]
	public void FifthWrongAnswerEndsTheRound () {
		Enter ("CanvasPracticeWantGesture");
		string word = Gesture.raText;
		string printed = Game.Run ("rossz");
		Assert.Contains ("Incorrect: shown", printed);
		Assert.Contains ("IncorrectSound: plays", printed);
		Assert.Equal (word, Game.Get<Text> ("RightWord").text);
		Assert.Equal ("4/5", Game.Get<Text> ("TextLives").text);
		// One wrong answer, one right, then four more wrong gives five misses in six answers: 1/6,
		// and 16.7% rounds to 17%.
		Answer (true, 1);
		Answer (false, 4);
		Assert.True (Engine.Find ("ResultsScreen").activeSelf);
		Assert.Equal ("17%", Game.Get<Text> ("TextResultPercentage").text);
		Assert.Equal ("1/6", Game.Get<Text> ("TextResultPoint").text);
		Assert.Equal (1, PlayerPrefs.GetInt ("hiscore"));
		Answer (true, 1);
		Assert.Equal ("1/6", Game.Get<Text> ("TextScore").text);
	}

	[Fact]
	public void NewBestShowsOnlyWhenTheStoredBestIsBeaten () {
		Game.Start ();
		// One right answer only ties the stored best of 1, so no new-best mark appears. Two right
		// answers beat it, and 2 is stored.
		PlayerPrefs.SetInt ("hiscore", 1);
		Game.Run ("/CanvasPracticeWantGesture.SetActive true");
		Answer (true, 1);
		Answer (false, 5);
		Assert.False (Engine.Find ("NewHiScore").activeSelf);
		Game.Run ("/WantGesture._Reset");
		Answer (true, 2);
		Answer (false, 5);
		Assert.True (Engine.Find ("NewHiScore").activeSelf);
		Assert.Equal (2, PlayerPrefs.GetInt ("hiscore"));
	}

	[Fact]
	public void ShareUrlCarriesTheScore () {
		Enter ("CanvasPracticeWantGesture");
		Answer (true, 1);
		Answer (false, 5);
		string record = Game.Run ("/WantGesture._ShareFacebook");
		Assert.Contains ("Application: opens https://www.facebook.com/dialog/feed?", record);
		Assert.Contains ("rekordom", record);
		// The score sits URL-encoded between spaces. Only the 1/6 round's link carries the record
		// word; the 0/5 round's link does not.
		Assert.Contains ("%201/6%20pontot", record);
		Game.Run ("/WantGesture._Reset");
		Answer (false, 5);
		string plain = Game.Run ("/WantGesture._ShareFacebook");
		Assert.DoesNotContain ("rekordom", plain);
		Assert.Contains ("%200/5%20pontot", plain);
	}

	[Fact]
	public void ResetStartsANewRound () {
		Enter ("CanvasPracticeWantGesture");
		Answer (false, 5);
		Game.Run ("/WantGesture._Reset");
		// Reset hides the results, restores score 0/0 and full lives 5/5, and scoring works again
		// afterwards.
		Assert.False (Engine.Find ("ResultsScreen").activeSelf);
		Assert.Equal ("0/0", Game.Get<Text> ("TextScore").text);
		Assert.Equal ("5/5", Game.Get<Text> ("TextLives").text);
		Answer (true, 1);
		Assert.Equal ("1/1", Game.Get<Text> ("TextScore").text);
	}
}
