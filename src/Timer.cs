/*
 * Counts timeAmt seconds down on a fill image and label; at zero it stops the car, silences its
 * sounds, hides pause and ends the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
	Image fillImage;
	public float timeAmt = 10.0f;
	float time;
	public Text timeText;
	public PlayerMovment movement;
	public Transform pauseUI;
	public AudioSource aud1skide;
	public AudioSource aud2acce;
	public AudioSource audOver;

	void Start()
	{
		fillImage = GetComponent<Image> ();
		time = timeAmt;
	}

	void Update() {
		if (time >= 0) {
			time -= Time.deltaTime;
			fillImage.fillAmount = time / timeAmt;
			timeText.text = "Time for Level :"+time.ToString ("F");
		}
		if (time <= 0) {
			movement.enabled = false;
			audOver.enabled = false;
			aud1skide.enabled = false;
			aud2acce.enabled = false;
			pauseUI.gameObject.SetActive (false);
			// Called every frame after timeout; GameManager's flags let it act only once.
			FindObjectOfType<GameManager>().EndGame();
		}
	}
		

	}
