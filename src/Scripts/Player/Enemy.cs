/*
 * Moves an enemy left at the shared enemy speed while the game is not paused, and spins its comet
 * model. An enemy scores once, either when it passes minToPonatuationX or when a bullet hits it,
 * and is then destroyed.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {

	Animator animator;
	private bool alive;
	public Transform cometa;
	Vector3 rotationDirection;
	public GameObject effects;
		
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		alive = true;
		rotationDirection = new Vector3(Random.Range(0f,20f),Random.Range(0f,20f),Random.Range(0f,20f));
		// The spin axis is random, and its speed is 100 to 180 degrees per second.
		rotationDirection = rotationDirection.normalized * Random.Range(100f,180f);
	}
	
	// Update is called once per frame
	void Update () {
		if(!GameManager.current.gamePaused) {		
		transform.Translate(-GameManager.current.enemysVelocity * Time.deltaTime, 0, 0);

		cometa.eulerAngles += rotationDirection * Time.deltaTime;

		//Pontuate
		if(alive) {
			if(transform.position.x < GameManager.current.minToPonatuationX) {
				GameManager.current.Pontuate();
				StartCoroutine(DestroyMe());
				alive = false;
			}
		}
		}
	}
	IEnumerator DestroyMe () {
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
	}
	public void Die () {
		alive = false;
		// Disabling the collider stops a second bullet or the player from hitting a dying enemy.
		GetComponent<BoxCollider2D>().enabled = false;
		StartCoroutine(WaitDeath());
	}

	IEnumerator WaitDeath () {
		cometa.gameObject.SetActive(false);
		effects.SetActive(true);
		audio.Play();
		yield return new WaitForSeconds(0.8f);
		Destroy(gameObject);
	}

	void OnTriggerEnter2D(Collider2D collider) {
		// Contact hurts only while the game is running; GameManager.Pain also ignores hits during
		// invincibility.
		if( collider.gameObject.tag.Equals ("Player") && GameManager.current.game) {
			GameManager.current.Pain();
		}else if (collider.gameObject.tag.Equals ("Bullet")) {
			GameManager.current.Pontuate();
			Destroy(collider.gameObject);
			Die();
		}
	}

}
