/*
 * Starts play by loading the next scene in build order.
 */
using UnityEngine.SceneManagement;
using UnityEngine;


public class MenuFastCar : MonoBehaviour 
{
	public void StartGame()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex + 1);
	}
}
