/*
 * Locks level buttons beyond the highest level reached, and zeroes the ad counters that
 * GameManager reads when a level is picked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelector : MonoBehaviour {

	public Button[] levelButtons;

	// Use this for initialization
	void Start () {
		int levelReched = PlayerPrefs.GetInt ("levelReched",1);

		for (int i = 0; i < levelButtons.Length; i++)
			{
			// Button i is level i+1, so with levelReched 2, indices 2 and up are locked.
			if (i + 1 > levelReched) {

				levelButtons [i].interactable = false;
			}
		}
	}
	
	public void Select(string LevelName)
	{
		PlayerPrefs.SetInt ("numberB", 0);
		PlayerPrefs.SetInt ("numberIn", 0);

	}


}
