/*
 * Keeps the archer's Animator "Action" integer in step with the mouseAim and walking flags, the
 * aim_Mode state and spawn.isArrowThrown, and tells the main camera by SendMessage to switch
 * between its aim and walk views. FollowEffect starts a coroutine that hands the view to the
 * arrow-follow camera for a slowed stretch and then gives it back. Contact with objects tagged
 * "Arm" drains playerPower, and at zero gameOver is set, which stops both the animation logic in
 * Update and any further damage.
 */
using UnityEngine;
using System.Collections;

public class ArcherControll : MonoBehaviour {

	public Animator anim;
	public bool mouseAim;
	public bool walking;
	public bool aim_Mode;
	public SpawnScript spawn;
	public GameObject cam;

	//follow cam
	public GameObject cam_follow;
	public bool Follow_;
	public int playerPower;
	public GameObject BloodParticleObj;

	public GameController Controller;
	private bool gameOver;
	void Start()
	{
		playerPower = 20;
		Controller = GameObject.Find ("Controller").GetComponent<GameController> ();
	}
	void ThrowArrow()
	{
		spawn.Throw_Arrow();
	}
	
	void Update () 
	{
		// Until an object tagged "ArrowFollow" exists, each frame only searches for it and none of
		// the animation logic runs.
		if (cam_follow == null) {
			cam_follow = GameObject.FindGameObjectWithTag ("ArrowFollow");
		} else {
			if (!gameOver) {
				// Any animator state other than AimLoop clears isArrowThrown, so Action 3 is only
				// set while the animator is still in AimLoop.
				if (!anim.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.AimLoop")) {
					Debug.Log ("hit arrow0000");
					spawn.isArrowThrown = false;
				}
				//if Arrow Thrown
				if (spawn.isArrowThrown) {
					Debug.Log ("hit arrow");
					anim.SetInteger ("Action", 3); 
				} else {
					//if aiming 
					if (aim_Mode) {
						if (anim.GetInteger ("Action") != 1) {
							anim.SetInteger ("Action", 1);
						}
					}
				}

				//if right mouse
				if (mouseAim && (!aim_Mode)) {
					aim_Mode = true;
					cam.SendMessage ("SetCamAim");
				}
				//if walking
				if (walking) {
					if (aim_Mode) {
						aim_Mode = false;
						cam.SendMessage ("SetCamWalk");
					}
					anim.SetInteger ("Action", 2);
				} else {//if not walking
					if (!aim_Mode) {
						anim.SetInteger ("Action", 0);
					}
				}
			}
		}
	}

    IEnumerator FollowCam()
	{
		Follow_ = true;
		cam_follow.GetComponent<Camera> ().enabled = true;
		cam.GetComponent<Camera> ().enabled = false;
		Controller.HideFireButton ();
		
		Time.timeScale = 0.8f;
		// WaitForSeconds counts scaled time, so at a time scale of 0.8 these 4 seconds last 5 real
		// seconds.
		yield return new WaitForSeconds (4);
       
		Time.timeScale = 1;
		cam_follow.GetComponent<Camera> ().enabled = false;
		cam.GetComponent<Camera> ().enabled = true;

		Controller.ShowFireButton ();
		Follow_=false;
	}
	public void FollowEffect()
	{
		StartCoroutine (FollowCam());
	}

	void OnTriggerEnter(Collider obj)
	{
		if (obj.gameObject.tag.Equals ("Arm")&&!gameOver) {
			
				// Starting from the 20 set in Start, the twentieth Arm contact brings playerPower
				// to 0 and ends the game.
				playerPower--;
				Controller.PowerLimit ();
				if (playerPower <= 0) {
					gameOver = true;
				//SpawnBlood / Particles
				Instantiate (BloodParticleObj, new Vector3 (transform.position.x, transform.position.y + 1.2f, transform.position.z - 0.8f), Quaternion.identity);
				
				aim_Mode = false;
				anim.SetInteger ("Action", 5);
				Controller.ragdoll ();
			}
		}
	}
	
}
