/*
 * Holds the run's shared state: lives, score, pause and the three control keys, which it copies
 * from Player at start. Every 13 to 15 seconds SwitchKey replaces countKeysSwitching keys (two
 * once the score reaches 50) with random letters, writes them back to Player, flashes them on
 * screen and raises enemy speed. Enemies call Pain on contact and Pontuate when scoring; losing
 * the last life ends the game and opens the game-over panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
	public static GameManager current;

	public float enemysVelocity;

	public float minEnemyX;

	public float minToPonatuationX;

	public Text key1;
	public Text key2;
	public Text key3;

	public GameObject KeysOnScream;

	public int countKeysSwitching;

	public KeyCode[] keys;

	public enum keysFunctions { Up, Down, Dash };

	public Image[] hearts;
	public int lives;
	public Sprite blackHeart;

	public MeshRenderer meshPlayer;
	public bool invencibleMode;

	public int score;
	public Text textScore;

	public bool game;
	public bool gamePaused;

	public GameObject pauseLabel;

	public GameObject fumaca;
	public GameObject faiscas;

	DificultManager dificultM;
	// Use this for initialization
	void Start () {
		gamePaused = false;
		game = true;
		invencibleMode = false;
		score = 0;
		lives = 3; 
		current = this;
		// Start needs Player.current to be set already, since it reads Player's keys here.
		keys = new KeyCode[3];
		keys[0] = Player.current.up;
		keys[1] = Player.current.down;
		keys[2] = Player.current.dash;
		dificultM = GetComponent<DificultManager>();
		StartCoroutine(ShowKeys(true));
		StartCoroutine(temp());
	}
	void Update () {
		if(game && Input.GetKeyDown (KeyCode.Space)) {
			gamePaused = !gamePaused;
			pauseLabel.SetActive(gamePaused);
			// Pausing sets the time scale to zero, which also stops the WaitForSeconds timers.
			Time.timeScale = gamePaused ? 0 : 1 ;
		} 
	}

	void GenerateInitialSequences () {

	}
	
	public void SwitchKey () {
		if(score >= 50) {
			countKeysSwitching = 2;
		}


		int switched = 0;
		bool[] changed = {false,false,false};
		while (switched < countKeysSwitching) {
			int rnd = Random.Range(0, 3);
			KeyCode code = (KeyCode)Random.Range((int)KeyCode.A, (int)KeyCode.Z + 1);
			// Each slot changes at most once, and a new letter never duplicates a current key.
			if (!changed[rnd] && keys[0] != code && keys[1] != code && keys[2] != code) {
				keys[rnd] = code;
				changed[rnd] = true;
				switched++;
			}
		}	
		Player.current.up = keys[0];
		Player.current.down = keys[1];
		Player.current.dash = keys[2];
		
		StartCoroutine(ShowKeys());
		// Speed grows 40% per switch and is capped at vel2. maxTime then becomes 2 - speed/vel2:
		// for example, speed 7 with vel2 10 gives 1.3, and at the cap it is 1.
		enemysVelocity = ((enemysVelocity * 1.4) > dificultM.vel2) ? dificultM.vel2 : enemysVelocity * 1.4f;
		EnenyGenerator.current.maxTime = (enemysVelocity == dificultM.vel2) ? 1 : 2 - (enemysVelocity/dificultM.vel2);
	}

	IEnumerator ShowKeys (bool delay = false) {
		if (delay) {
			yield return new WaitForSeconds(1);
		}
		// Letter key codes are read as character values and upper-cased for display.
		key1.text = char.ConvertFromUtf32((int)keys [0]).ToUpper ();
		key2.text = char.ConvertFromUtf32((int)keys [1]).ToUpper ();
		key3.text = char.ConvertFromUtf32((int)keys [2]).ToUpper ();
		for (int i=0; i<5; i++) {
			KeysOnScream.SetActive(false);
			yield return new WaitForSeconds(0.25f);
			KeysOnScream.SetActive (true);
			yield return new WaitForSeconds(0.25f);
		}
		KeysOnScream.SetActive (false);
	}

	IEnumerator temp () {
		while (game) {
			yield return new WaitForSeconds(Random.Range (13f,15f));
			if (game) 
			SwitchKey();
		}
	}

	public void Pain () {
		if (!invencibleMode) {
		lives--;
		// Lives are decremented first, so from 3 lives the first hit blackens hearts[2].
		hearts[lives].sprite = blackHeart;
		if (lives == 2) {
			faiscas.SetActive(true);
		}else if (lives ==1 ) {
			fumaca.SetActive(true);
		}
		Player.current.motionAnimator.SetInteger ("lives",lives);
		if(lives == 0) {
				game = false;
				Player.current.explosion.SetActive(true);
				Player.current.audio.Play ();
				meshPlayer.gameObject.SetActive(false);
				StartCoroutine(GameOver());
		} else {
				// Fifteen 0.2 s blinks give three seconds of invincibility.
				StartCoroutine(InvencibleMode());
		}

		}
	}
	IEnumerator GameOver () {
		yield return null;
		PnGameOverController.current.Init();
	}

	IEnumerator InvencibleMode () {
		invencibleMode = true;
		for (int i=0; i<15; i++) {
			meshPlayer.enabled = false;
			yield return new WaitForSeconds(0.1f);
			meshPlayer.enabled = true;
			yield return new WaitForSeconds(0.1f);
		}
		invencibleMode = false;
	}

	public void Pontuate () {
		if (game) {
		score++;
		textScore.text = score.ToString();
		}
	}

}
