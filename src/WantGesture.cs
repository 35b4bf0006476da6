/*
 * Runs a guessing round: _NewWord plays the hand clip of a random capitalized nev1, the player
 * types its name and presses Enter, and _CheckText compares case-insensitively. A correct answer
 * adds to score and allCount, a wrong one costs a life through _LoseALife, and either schedules
 * the next word 2 s later via Invoke. When lives reach 0, _Die shows the results and compares the
 * score with the best at the round's start. The best lives in PlayerPrefs under hiscore, re-read
 * by _CheckScore and raised by _WriteOut.
 */
using UnityEngine;
using UnityEngine.UI;

public class WantGesture : MonoBehaviour {
	public GameObject manager;
	public DatabaseRead db;
	public int allLives = 5;

	public Text inText;
	public string raText;
	public string prevWord;

	public int score;
	public Animation hands;
	public GameObject handsObj;
	public bool newScore;
	public int hiScore;
	public int hiScoreFirst;
	public int lives;

	public Text textScore;
	public Text textBest;
	public Text textLives;

	/// <summary>
	/// Counts answered words; as a float it makes score / allCount a float division in _Die.
	/// </summary>
	public float allCount;
	public float prevNum;

	public GameObject resultsScreen;
	public Text textResultPercentage;
	public Text textResultPoint;
	public bool dead;

	public GameObject RightWordObj;
	public GameObject RightWordObjAlt;
	public Text RightWord;
	public Text RightWordAlt;

	public GameObject Correct;
	public GameObject Incorrect;

	public AudioSource CorrectSound;
	public AudioSource IncorrectSound;

	public GameObject newHiScore;

	/// <summary>
	/// hiScoreFirst is set from the stored best here as in _Reset, so the first round is compared
	/// with it too.
	/// </summary>
	public void Start () {
		_CheckScore ();
		hiScoreFirst = hiScore;
		hands.Stop ();
		hands.Play ("Alap");
		db = manager.GetComponent<DatabaseRead> ();
		score = 0;
		lives = allLives;
		_NewWord ();
	}
	   
	/// <summary>
	/// Input is checked only while alive and no answer waits for its next word; the results screen
	/// shows the score every frame while dead.
	/// </summary>
	public void Update () {
		if (dead == false && !IsInvoking ("_NewWord") && Input.GetKeyDown (KeyCode.Return)) {
			_CheckText ();
		}

		textScore.text = score.ToString() + "/" + allCount.ToString();

		if (dead == true) {
			hands.Stop ();
			hands.Play ("Alap");
			textResultPoint.text = textScore.text;
		}

		textBest.text = hiScore.ToString();

		textLives.text = lives.ToString () + "/" + allLives;

		_CheckScore ();

		Debug.Log ("HiScore: " + hiScore);
	}

	public void _Reset () {
		hiScoreFirst = hiScore;
		hands.Stop ();
		hands.Play ("Alap");
		score = 0;
		lives = allLives;
		dead = false;
		allCount = 0;
		resultsScreen.SetActive (false);
		_CheckScore ();
	}

	public void _LoseALife () {
		// A wrong answer is added to allCount here rather than in _Incorrect, so each answer
		// counts once.
		lives--;
		allCount++;

		if (lives == 0) {
			_Die ();
		}

		_CheckScore ();
	}

	public void _NewWord () {
		Correct.SetActive (false);
		Incorrect.SetActive (false);
		handsObj.SetActive (true);
		RightWordObj.SetActive (false);

		if (lives == 0) {
			_Die ();
		} else {
		// Integer Random.Range excludes the maximum, so any index from 0 to Count-1 can be drawn.
		raText = db.Szo(Random.Range(0, db.szavak.Count), "nev1");

		// FIRST CHAR TO BIGCHAR
		char[] a = raText.ToCharArray ();
		a [0] = char.ToUpper (a [0]);
		raText = new string (a);

		// A repeat of the previous word draws again by recursion, so two words in a row differ.
		if (raText == prevWord) {
			_NewWord ();
			return;
		}
			prevWord = raText;

		_PlayCurrent ();
		}
		_CheckScore ();
	}

	public void _PlayCurrent () {
		hands.Play ("Alap");
		// Queued after Alap, the word clip plays once and the hands then return to Alap.
		hands.PlayQueued (raText);
		hands.PlayQueued ("Alap");
	}

	public void _CheckText () {
		// E.g. typed alma matches Alma, since both sides are lowercased.
		if (inText.text.ToLower() == raText.ToLower()) {
			_Correct ();
		} else if (inText.text.ToLower () != raText.ToLower ()) {
			_Incorrect ();
		}
		_CheckScore ();
	}

	public void _ShareFacebook () {
		string Url = string.Empty;
		// Picks one of two fixed share messages by newScore and inserts score/allCount into it.
		if (newScore == true) {
			Url = "https://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=http%3A%2F%2Fapp.example%2F&picture=http%3A%2F%2Fapp.example%2Fimages%2FresizedIcon.png&name=Megd%C3%B6nt%C3%B6ttem%20a%20rekordom%20a%20Mutasd!%20alkalmaz%C3%A1sban!&caption=%20&description=Wow!%20K%C3%A9pzeld!%20Siker%C3%BClt%20megd%C3%B6ntenem%20a%20rekordomat%20gyakorl%C3%B3%20m%C3%B3dban!%20Te%20le%20tudn%C3%A1l%20gy%C5%91zni%3F%20%C3%89n%20" + score + "/" + allCount + "%20pontot%20szereztem!%20Neked%20mennyi%20siker%C3%BClne%3F%20Tanulj%20te%20is%20jelnyelvet!%20El%C3%A9rhet%C5%91%20mobilon%20is!&redirect_uri=http%3A%2F%2Fwww.facebook.com%2F";
		} else if (newScore == false) {
			Url = "https://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=http%3A%2F%2Fapp.example%2F&picture=http%3A%2F%2Fapp.example%2Fimages%2FresizedIcon.png&name=Micsoda%20pontot%20szereztem%20a%20Mutasd!%20alkalmaz%C3%A1sban!&caption=%20&description=Wow!%20K%C3%A9pzeld!%20%C3%89n%20" + score + "/" + allCount + "%20pontot%20szereztem!%20Te%20le%20tudn%C3%A1l%20gy%C5%91zni%3F%20Neked%20mennyi%20siker%C3%BClne%3F%20Tanulj%20te%20is%20jelnyelvet!%20El%C3%A9rhet%C5%91%20mobilon%20is!&redirect_uri=http%3A%2F%2Fwww.facebook.com%2F";
		}
		Application.OpenURL (Url);
	}

	public void _Correct () {
		handsObj.SetActive (false);
		Correct.SetActive (true);
		Incorrect.SetActive (false);
		CorrectSound.Play ();

		RightWordObjAlt.SetActive(true);
		RightWordAlt.text = raText;

		if (lives == 0) {
			_Die ();
		} else {
			Invoke ("_NewWord", 2);
		}

		allCount++;
		score++;
		_WriteOut ();
		_CheckScore ();
	}

	public void _Incorrect () {
		handsObj.SetActive (false);
		Correct.SetActive (false);
		Incorrect.SetActive (true);
		IncorrectSound.Play ();

		RightWordObj.SetActive(true);
		RightWord.text = raText;

		if (lives == 0) {
			_Die ();
		} else {
			Invoke ("_NewWord", 2);
			// If this takes the last life, _LoseALife calls _Die at once; the scheduled _NewWord
			// then sees lives at 0 and calls _Die again.
			_LoseALife ();
		}
		_WriteOut ();
		_CheckScore ();
	}

	public void _Die () {
		dead = true;
		resultsScreen.SetActive (true);
		// E.g. 7 correct of 10 answered gives 70%.
		textResultPercentage.text = (Mathf.Round (score / allCount * 100)).ToString () + "%";
		_WriteOut ();
		
		// hiScoreFirst holds the best from the round's start, since _WriteOut may already have
		// stored this round's score as hiScore.
		if (score > hiScoreFirst) {
			newHiScore.SetActive (true);
			newScore = true;
		} else {
			newHiScore.SetActive (false);
			newScore = false;
		}
	}

	public void _WriteOut () {
		_CheckScore ();
		// Only a higher score is stored, so the key keeps the best ever reached.
		if (score > hiScore) {
			PlayerPrefs.SetInt ("hiscore", score);
		}
	}

	public void _CheckScore () {
		// GetInt returns 0 when the key was never set.
		hiScore = PlayerPrefs.GetInt ("hiscore");
	}

	public void _ResetHiScore () {
		PlayerPrefs.SetInt ("hiscore", 0);
	}
}
