/*
 * Enables exactly one of three audio sources, chosen at random, and destroys the object after
 * waitTime seconds.
 */
using UnityEngine;

public class waitAndDestroy : MonoBehaviour
{

	public float waitTime = 5;

	public AudioSource aud1, aud2, aud3;

	// Use this for initialization
	void Start()
	{
		// Integer Random.Range excludes its upper bound, so audRan is 0, 1 or 2.
		int audRan = Random.Range(0, 3);
		if (audRan == 0){
			aud1.enabled = true;
			aud2.enabled = false;
			aud3.enabled = false;
		}
		if (audRan == 1) {
			aud1.enabled = false;
			aud2.enabled = true;
			aud3.enabled = false;
		}
		if (audRan == 2) {
			aud1.enabled = false;
			aud2.enabled = false;
			aud3.enabled = true;
		}
		Destroy(this.gameObject,waitTime);
	}

}
