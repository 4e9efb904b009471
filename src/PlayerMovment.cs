/*
 * Drives the car each physics step with a steady forward push, and brakes, steers and jumps from
 * keys or ControllerMobile flags while switching brake effects and engine sounds. Dropping to y 0
 * or below calls GameManager.EndGame, and passing distanceToWin calls WinLevel. Both paths silence
 * the car and disable this script, so neither runs again.
 */
using UnityEngine;

public class PlayerMovment : MonoBehaviour
{
     
    public float distanceToWin;       
    public Rigidbody rb;  
    public float forwardFoce; 
    public float sidewaysForce;
	public GameObject far1;
	public GameObject far2;
	public AudioSource aud1skide;
	public AudioSource aud2acce;
	public AudioSource audOver;
	public Transform pauseUI;
	private bool isGrounded;

		 // Use this for initialization
		void Start () 
	{
		
	}
		void FixedUpdate () 
		{
		// Add a forward force
		rb.AddForce(0, 0, forwardFoce * Time.deltaTime);
		// Effects are reset off each step and turned back on below only while braking.
		far1.SetActive(false);
		far2.SetActive(false);
		aud2acce.enabled = true;

		 		if (Input.GetKey ("s") || ControllerMobile.skid ) {
				// Braking applies the same force backward, cancelling that step's forward push.
				rb.AddForce (0, 0, -forwardFoce * Time.deltaTime);
				far1.SetActive (true);
				far2.SetActive (true);
				aud1skide.enabled = true;
				aud2acce.enabled = false;
			} else if (Input.GetKeyUp ("s") || !ControllerMobile.skid) {
				aud1skide.enabled = false;
				aud2acce.enabled = true;
	          }


		//increaing the force
		if (Input.GetKey ("a") || ControllerMobile.left == true)
		{
			// VelocityChange ignores mass; left takes priority when both directions are held.
			rb.AddForce (-sidewaysForce * Time.deltaTime, 0, 0, ForceMode.VelocityChange);
			}
		else if (Input.GetKey ("z") || ControllerMobile.right==true ) 
			{
			rb.AddForce (sidewaysForce * Time.deltaTime, 0, 0, ForceMode.VelocityChange);
				
			}

		// isGrounded blocks jumping in mid-air; it is set by the ground contact callbacks below.
		if (Input.GetKeyDown ("j") && isGrounded== true || ControllerMobile.jump == true && isGrounded==true) {
			rb.AddForce (0, 1000f, 0);

		}

		if (rb.position.y <= 0) {
			pauseUI.gameObject.SetActive(false);
			FindObjectOfType<GameManager>().EndGame();			
			audOver.enabled = true;
			aud1skide.enabled = false;
			aud2acce.enabled = false;
			this.enabled = false;

		}

		}
	// Update is called once per frame
	void Update () {
       	if (rb.position.z >= distanceToWin)
		{
			audOver.enabled = false;
			aud1skide.enabled = false;
			aud2acce.enabled = false;

			FindObjectOfType<GameManager> ().WinLevel ();
			this.enabled = false;

		}
			if (Input.GetKeyDown (KeyCode.Escape)) {
				audOver.enabled = false;
			aud1skide.enabled = false;
			aud2acce.enabled = false;


		}
	}	


	private void OnCollisionStay(Collision coll)
	{
		if(coll.collider.tag == "ground"){
			// Set on every frame of contact with ground and cleared on exit.
			isGrounded = true;

				}


	}


	private void OnCollisionExit(Collision coll)
	{
		if (coll.collider.tag == "ground") {
			isGrounded = false;
		}

	}

	public void pauseAudio(){
		audOver.enabled = false;
		aud1skide.enabled = false;
		aud2acce.enabled = false;
	}
}
