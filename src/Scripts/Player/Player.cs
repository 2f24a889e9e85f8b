/*
 * Reads the player's three keys while the game runs unpaused. Up and down move between platforms
 * -1, 0 and 1 and pass the value to PlayerPositionControler, which indexes with it plus one. The
 * dash key fires a laser from the cannon when the dash bar is full.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Player : MonoBehaviour {

	public static Player current;
	public KeyCode up;
	public KeyCode down;
	public KeyCode dash;

	 int plataform;

	public Animator motionAnimator;

	public Scrollbar dashBar;

	public float dashPowerRechargeVelocity;

	public bool canDash;
	public float dashPower;

	public GameObject laserPrefab;

	public Transform cannon;

	public float bullletVelocity;

	public GameObject explosion;

	// Use this for initialization
	void Start () {
		current = this;
		plataform = 0;
		motionAnimator = transform.Find ("sprite").GetComponent<Animator> ();
		StartCoroutine (DashTimming());
	}
	
	// Update is called once per frame
	void Update () {
		if(GameManager.current.game && !GameManager.current.gamePaused) {
		if (Input.GetKeyDown (up) && plataform < 1) {
			plataform ++;
			motionAnimator.SetTrigger ("upping");
			GetComponent<PlayerPositionControler> ().plataform = plataform;
			} else if (Input.GetKeyDown (down) && plataform > -1) {
			plataform --;
			motionAnimator.SetTrigger ("downing");
			GetComponent<PlayerPositionControler> ().plataform = plataform;
		} else if(Input.GetKeyDown(dash) && canDash) {
			GameObject laser = Instantiate (laserPrefab) as GameObject;
			laser.transform.position = cannon.transform.position;
			// Firing empties the bar and restarts the recharge.
			dashPower = 0;
			dashBar.size = 0;
			canDash = false;
			dashBar.GetComponent<Image>().color = Color.white;
		}
		}

	}
	/// <summary>
	/// True while layer 0 of the motion animator is in the "playerMotionDash" state.
	/// </summary>
	public bool IsDashing () {
		return motionAnimator.GetCurrentAnimatorStateInfo(0).IsName("playerMotionDash");
	}

	IEnumerator DashTimming () {
		// Waits one frame so that every Start in the scene, GameManager's included, has run first.
		yield return null;
		dashPower = 0;
		canDash = false;
		while(GameManager.current.game) {
			if(!canDash && !GameManager.current.gamePaused){
				// Power rises by dashPowerRechargeVelocity per second; at 0.25 the bar fills in
				// four seconds.
				dashPower += dashPowerRechargeVelocity * Time.deltaTime;
				dashBar.size = dashPower;
				if(dashPower >= 1) {
					canDash = true;
					dashBar.GetComponent<Image>().color = Color.cyan;
				}
			}
			yield return null;
		}
	}
}
