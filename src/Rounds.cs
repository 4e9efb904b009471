/*
 * On enable, counts the shown distance up from 0 by one Km every 0.05 seconds, after a 0.7 second
 * pause, until it reaches the player's z.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Rounds : MonoBehaviour {

	public ScoreUI scoreUI;
	public Text roundText;

	void OnEnable()
	{
		StartCoroutine ("AnimateText");


	}
	IEnumerator AnimateText()
	{
		roundText.text = "0";
		int rounds = 0;
		yield return new WaitForSeconds (0.7f);
		while (rounds < scoreUI.player.position.z) 
		{
			rounds += 1;
			roundText.text = rounds.ToString ()+" Km";
			yield return new WaitForSeconds(0.05f);
			}
		}
	
}
