/*
 * When hitpoints reach zero or less, Update spawns explosion here and destroys this object.
 */
using UnityEngine;

public class explosive : MonoBehaviour
{
	public float hitpoints = 100;
	public GameObject explosion;

	private void Update()
	{
		if (hitpoints <= 0)
		{
			Instantiate(explosion, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}
}
