/*
 * Backs end-of-level buttons: Continue saves progress and loads nextLevel, and Menu disables the
 * AudioSources found at Awake, then loads the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CompliteLevel : MonoBehaviour
{
	public AudioSource[] allaudio;
	public int RechedToUnlock=2;
	public string nextLevel = "Level2";

	private void Awake()
	{
		// Found only once, so sources created after Awake stay enabled.
		allaudio = FindObjectsOfType<AudioSource>();
	}
	public void Continue()
    {
        // Saved before loading, and never lowers a higher stored value.
        PlayerPrefs.SetInt("levelReched",Mathf.Max(RechedToUnlock, PlayerPrefs.GetInt("levelReched",1)));
		SceneManager.LoadScene(nextLevel);
		
	}

    public void Menu()
    {
		for(int a=0;a<allaudio.Length;a++)
        {
			allaudio[a].enabled = false;
        }
		Debug.Log("Go Menu");
		SceneManager.LoadScene("Menu");
    }

}
