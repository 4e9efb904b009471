/*
 * Destroys its own object once a Player-tagged collider leaves its trigger.
 */
using UnityEngine;

public class OptimateScene : MonoBehaviour {

	void OnTriggerExit(Collider coll)
	{
		if (coll.gameObject.tag == "Player") {
			Debug.Log ("DestroyCube");
			GameObject.Destroy (gameObject);
		}
	}
}
