/*
 * Toggles both car lights from the L key or the lamp button.
 */
using UnityEngine;

public class lightCar : MonoBehaviour {

		public bool iSlighting = false;
		public GameObject Lightcar1;
		public GameObject Lightcar2;
		// Use this for initialization
		void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("l"))
		{
			iSlighting = !iSlighting;
		}
		// State is reapplied each frame, so lamp's own SetActive calls only apply it before the
		// next Update.
		if (iSlighting) 
		{
			Lightcar1.SetActive (true);
			Lightcar2.SetActive (true);
		}
		else 
		{
			Lightcar1.SetActive (false);
			Lightcar2.SetActive (false);
		}

	}

	public void lamp()
	{
		// A button press flips the same flag that the L key does.
		iSlighting = !iSlighting;

		if (iSlighting) 
		{
			Lightcar1.SetActive (true);
			Lightcar2.SetActive (true);
		}
		else 
		{
			Lightcar1.SetActive (false);
			Lightcar2.SetActive (false);
		}
	}

		
}
