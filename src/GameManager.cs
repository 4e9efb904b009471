using UnityEngine;

public class GameManager : MonoBehaviour
{

	bool GameHasWon;
	bool GameHasEnded;

	//Screen the player will get when he loses
	public GameObject gameOverUI;

	//Screen the player will get when he wins the game
	public GameObject compliteLevel;

	public Ads ads;

	public float restarDelay = 1f;

	void Start()
	{

		// A banner is requested only when both counters are 0 before this start is counted. Select
		// in LevelSelector zeroes both.
		if (PlayerPrefs.GetInt ("numberB") == 0 && PlayerPrefs.GetInt ("numberIn") == 0) {
			ads.RequestBanner ();

		}
		// The start count is raised before the checks below, so it runs 1, 2, 3, then 0 on the
		// fourth start, and repeats.
		PlayerPrefs.SetInt ("numberIn", PlayerPrefs.GetInt ("numberIn") + 1);
		Debug.Log (PlayerPrefs.GetInt ("numberIn"));

	// The interstitial is requested on the third start. EndGame shows it only while the count is
	// still 3.
	if ( PlayerPrefs.GetInt ("numberIn") == 3) {
			ads.RequestInterstitial ();
		}
	if (PlayerPrefs.GetInt ("numberIn") > 3) {
			PlayerPrefs.SetInt ("numberIn", 0);

		}

		gameOverUI.SetActive (false);
		compliteLevel.SetActive (false);
	}		
	void Update ()

	{
	}

	public void WinLevel()
	{

		// The flag keeps the ad request and the delayed screen to a single run, even when this is
		// called again.
		if (GameHasWon == false) {
			ads.RequestRewardBasedVideo ();
			// Clearing the static touch flags stops a held button from still acting on the car.
			ControllerMobile.left = false;
			ControllerMobile.right = false;
			ControllerMobile.jump = false;
			ControllerMobile.skid = false;
		GameHasWon = true;
		Invoke("activeGameWin", restarDelay);

		}
	}
//Delay the Game over for a second 
public void EndGame()
	{
		// Timer calls this every frame once time is out. The flags keep the ad and the Invoke to
		// one run, and a won level from ending.
		if (GameHasEnded == false && GameHasWon == false) {

			GameHasEnded = true;
			ControllerMobile.left = false;
			ControllerMobile.right = false;
			ControllerMobile.jump = false;
			ControllerMobile.skid = false;
			if ( PlayerPrefs.GetInt ("numberIn") == 3) {
		      
		
			ads.ShowInterstitial ();
		}
			Invoke("activeGameOver", restarDelay);
		}
	}
	//Function create to pop the screen when the player loses
	void activeGameOver()
	{
		compliteLevel.SetActive(false);

		gameOverUI.SetActive(true);
	}

//function to activate the win game screen
void activeGameWin()
{
	gameOverUI.SetActive(false);

	compliteLevel.SetActive(true);
		ads.ShowRewardBasedVideo ();
}
}
