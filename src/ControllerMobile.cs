/*
 * Turns on-screen touch buttons into static flags: each PointerDown handler sets its flag and the
 * matching PointerUp clears it, so other scripts can poll the button state.
 */
using UnityEngine;

public class ControllerMobile : MonoBehaviour
{
	/// <summary>
	/// Being static, a flag keeps its value across scene loads until a handler changes it.
	/// </summary>
	public static bool right = false;
	public static bool left = false;
	public static bool jump = false;
	public static bool skid = false;
	public static bool pause = false;
	public static bool lamp = false;

	private void Start()
	{
		
	}

	public void playerLeftUIPointerDown()
	{
		left = true;
	}

	public void playerLeftUIPointerUp()
	{
		left = false;
	}

	public void playerRightUIPointerDown()
	{
		right = true;
	}

	public void playerRightUIPointerUp()
	{
		right = false;
	}

	public void playerJumpUIPointerDown()
	{
		jump = true;
	}

	public void playerJumpUIPointerUp()
	{
		jump = false;
	}

	public void playerSkidUIPointerDown()
	{
		Debug.Log("ee");
		skid = true;
	}

	public void playerSkidUIPointerUp()
	{
		skid = false;
	}

}
