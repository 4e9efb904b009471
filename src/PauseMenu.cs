/*
 * Pauses the game and toggles mute from Escape or the buttons. The buttons only flip flags, and
 * Update applies them every frame to the pause panel, Time.timeScale, listener volume, the saved
 * mute key and the button label.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PauseMenu : MonoBehaviour {

	public GameObject pausemenu;
	public Animator anim;
	private bool paused;
	private bool muted;
	public AudioSource[] allaudio;
	[SerializeField]
	private Text muteText;


	void Awake()
	{
		muted = false;
		// 0 is stored for muted and 1 for unmuted. A missing key reads 1, so a first run starts
		// unmuted.
		if (PlayerPrefs.GetInt ("mute", 1) == 0) {
			muted = true;
		} else if (PlayerPrefs.GetInt ("mute") == 1) {
			muted = false;
		}

	}

	void Start()
	{
		allaudio = FindObjectsOfType<AudioSource> ();


		pausemenu.SetActive (false);
	}
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape toggles, so one press pauses and the next resumes.
			paused = !paused;
		}

		if(paused){
			pausemenu.SetActive (true);
			Time.timeScale = 0;

		} else if (paused == false) {
			pausemenu.SetActive (false);
			Time.timeScale = 1;

		}


		if (muted) {
			AudioListener.volume = 0;
			// The key is rewritten each frame, and Awake reads it, so the choice carries into
			// later scenes and runs.
			PlayerPrefs.SetInt ("mute", 0);
			muteText.text = "Unmute";
		} else if(!muted){

				AudioListener.volume = 1;
			PlayerPrefs.SetInt ("mute", 1);
			muteText.text="mute";
		}
	}

	public void Resume()
	{
		paused = false;
	}
	public void MainMenu () 
	{
		StartCoroutine (DisplayPause ());
		// Unpausing restores timeScale 1 in the next Update; WaitForSeconds runs on scaled time,
		// so the load would otherwise stall.
		paused = false;

	}
	public void Mute()
	{
		muted = !muted;
	}
	public void Quit ()
	{
		Application.Quit ();
	}

	public void ButtonPaused (  )
	{
		// Clears held touch inputs so the car doesn't keep steering after resuming.
		ControllerMobile.left = false;
		ControllerMobile.right = false;
		ControllerMobile.jump = false;
		ControllerMobile.skid = false;
		paused = !paused;
	}

	IEnumerator DisplayPause()
	{
		Debug.Log ("aa");
		yield return new WaitForSeconds (0.3f);
		SceneManager.LoadScene ("Menu");
		for (int i = 0; i < allaudio.Length; i++) {
			allaudio [i].enabled = false;

		}
		Debug.Log ("Go Menu");
	}
}
