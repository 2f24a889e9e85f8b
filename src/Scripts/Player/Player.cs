using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Player : MonoBehaviour {

	public static Player current;
	public KeyCode up;
	public KeyCode down;
	public KeyCode dash;

	 int platarform;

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
		platarform = 0;
		motionAnimator = transform.Find ("sprite").GetComponent<Animator> ();
		StartCoroutine (DashTimming());
	}
	
	// Update is called once per frame
	void Update () {
		if(GameManager.current.game && !GameManager.current.gamePaused) {
		if (Input.GetKeyDown (up) && platarform < 1) {
			platarform ++;
			motionAnimator.SetTrigger ("upping");
			GetComponent<PlayerPositionControler> ().plataform = platarform;
			} else if (Input.GetKeyDown (down) && platarform > -1) {
			platarform --;
			motionAnimator.SetTrigger ("downing");
			GetComponent<PlayerPositionControler> ().plataform = platarform;
		} else if(Input.GetKeyDown(dash) && canDash) {
			GameObject laser = Instantiate (laserPrefab) as GameObject;
			laser.transform.position = cannon.transform.position;
			dashPower = 0;
			dashBar.size = 0;
			canDash = false;
			dashBar.GetComponent<Image>().color = Color.white;
		}
		}

	}
	public bool IsDashing () {
		bool isDashing = motionAnimator.GetCurrentAnimatorStateInfo(0).IsName("playerMotionDash");
		return isDashing;
	}

	IEnumerator DashTimming () {
		yield return null;
		dashPower = 0;
		canDash = false;
		while(GameManager.current.game) {
			if(!canDash && !GameManager.current.gamePaused){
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
