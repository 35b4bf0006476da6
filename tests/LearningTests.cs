/*
 * Each test starts from a newly built scene, because xUnit makes a new instance for each test and
 * the constructor rebuilds the shared static Engine. Tests send lines through Game.Run. They check
 * the printed lines, the Text values left behind, and the simulated times read from the printed
 * prefixes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LearningTests {
	public LearningTests () {
		Game.Start ();
	}

	[Fact]
	public void WordListLoadsAtStart () {
		DatabaseRead db = Game.Get<DatabaseRead> ("Manager");
		Assert.Equal (6, db.szavak.Count);
		Assert.Equal ("gépkocsi", db.Szo (1, "nev3"));
	}

	[Fact]
	public void AnotherNameSignsTheMainWordWithItsClipart () {
		string printed = Game.Run ("Kocsi");
		Assert.Contains ("Description: \"\\nkocsi (Autó) - <i>négykerekű jármű</i>\\n <color=#ffa500ff>[FŐNÉV]</color>\"", printed);
		Assert.Equal ("<b>kocsi</b> - négykerekű jármű\n", Game.Get<Text> ("HistoryText").text);
		Assert.True (Game.At (printed, "Autó_clipart(Clone): made") - Game.At (printed, "Hands: plays Autó") >= 0.5f);
		Assert.True (Game.At (printed, "Autó_clipart(Clone): destroyed") > Game.At (printed, "Hands: plays Alap"));
		Assert.Null (Engine.Find ("Autó_clipart(Clone)"));
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal ("", Game.Get<Text> ("Description").text);
		Assert.Equal ("", Game.Get<Text> ("InputText").text);
	}

	[Fact]
	public void HalfSpeedSignsTwiceAsLong () {
		float atFullSpeed = Sign ("alma");
		Assert.Contains ("SpeedText: \"50%\"", Game.Run ("/SpeedSlider.value 0.5"));
		Assert.InRange (Sign ("alma") / atFullSpeed, 1.8f, 2.2f);
		Assert.Equal (1f, Time.timeScale);
	}

	/// <summary>
	/// The printed times come from realtimeSinceStartup, which grows 1/30 s each frame whatever
	/// Time.timeScale is, so a slower clip shows as a larger gap.
	/// </summary>
	static float Sign (string word) {
		string printed = Game.Run (word);
		return Game.At (printed, "Hands: plays Alap") - Game.At (printed, "Hands: plays Alma");
	}

	[Fact]
	public void UnknownWordIsSpelledLetterByLetter () {
		string printed = Game.Run ("xé9!");
		Assert.Contains ("Description: \"\\nxé9! - <Daktil betűzés>\"", printed);
		Assert.Equal ("<b>xé9!</b> - <Daktil betűzés>\n", Game.Get<Text> ("HistoryText").text);
		float x = Game.At (printed, "plays X"), e = Game.At (printed, "plays E"), nine = Game.At (printed, "plays 9");
		// Stub clips last 1 s and a queued clip starts once the one before it ends, so letters
		// start about 1 s apart; the range allows for 1/30 s frame steps.
		Assert.InRange (e - x, 0.9f, 1.1f);
		Assert.InRange (nine - e, 0.9f, 1.1f);
		Assert.InRange (Game.At (printed, "plays Alap") - nine, 1.9f, 2.2f);
	}

	[Fact]
	public void WordsOfOneLineAreSignedInTurnWithNoEmptyEntry () {
		string printed = Game.Run ("alma, xy");
		Assert.Equal ("<b>alma</b> - kerek, piros vagy zöld gyümölcs\n<b>xy</b> - <Daktil betűzés>\n", Game.Get<Text> ("HistoryText").text);
		Assert.True (Game.At (printed, "plays Alma") < Game.At (printed, "plays X"));
		Assert.True (Game.At (printed, "plays X") < Game.At (printed, "plays Y"));
	}

	[Fact]
	public void EmptyInputAndPlaceholderDoNothing () {
		Assert.DoesNotContain ("plays", Game.Run ("") + Game.Run ("Írj ide valamit..."));
		Assert.Equal ("", Game.Get<Text> ("HistoryText").text);
	}

	[Fact]
	public void ClearingTheHistory () {
		Game.Run ("alma");
		// No object is named MutasdScript, so Command searches every component of that class and
		// calls its public _ClearHistory with no arguments.
		Game.Run ("/MutasdScript._ClearHistory");
		Assert.Equal ("Nincs előzmény!", Game.Get<Text> ("HistoryText").text);
	}
}
