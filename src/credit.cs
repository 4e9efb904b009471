/*
 * Quit closes a built player; it does nothing in the Unity Editor.
 */
using UnityEngine;

public class credit : MonoBehaviour
{
	public void Quit()
    {
		Application.Quit();
    }

}
