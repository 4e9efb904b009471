/*
 * Handles the lose screen's buttons: reload the current scene, or silence audio and load Menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour {
	public AudioSource[] allaudio;

	void Start()
	{
		// Sources are collected once, so any created later stay enabled after Menu.
		allaudio = FindObjectsOfType<AudioSource> ();
	}

	public void Retry () 
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}


	public void Menu ()
	{
		for (int i = 0; i < allaudio.Length; i++) {
			allaudio [i].enabled = false;

		}
		SceneManager.LoadScene ("Menu");
		Debug.Log ("Go Menu");

	}


}
