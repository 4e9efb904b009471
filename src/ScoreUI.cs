/*
 * Shows the player's z position each frame, rounded to whole Km.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreUI : MonoBehaviour {

public Transform player;
public Text scoreText;

	void start()
	{
		
	}

	void Update(){
		
		scoreText.text = player.position.z.ToString("0")+ " Km";
	}
}
