/*
 * Resets level progress to level one and loads Level1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class resetLevel : MonoBehaviour {

	public void Reset(){
		PlayerPrefs.SetInt ("levelReched", 1);
		SceneManager.LoadScene ("Level1");
	}
}
