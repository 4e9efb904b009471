/*
 * Loads a named scene asynchronously, and a coroutine started by PlayLevel shows its progress on a
 * fill bar and text label each frame until loading finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loding_Script : MonoBehaviour
{
    public Image bar;
    public Text txt;
    string Level; 
    public void PlayLevel(string levels)
    {
        Level = levels;
        StartCoroutine(LoadGame());
    }

    IEnumerator LoadGame()
    {
        AsyncOperation gamescene = SceneManager.LoadSceneAsync(Level);
        while (!gamescene.isDone)
        {
            // Load progress stops at 0.9 before activation, so dividing by 0.9 rescales it to 0–1;
            // a raw 0.45 shows as 50 %.
            float progress = Mathf.Clamp01(gamescene.progress/ 0.9f);
            bar.fillAmount = progress;
            txt.text = "Loading Progress : " + progress * 100f + " %";
            yield return null ;
        }
    }
}
