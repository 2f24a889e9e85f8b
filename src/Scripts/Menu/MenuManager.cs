/*
 * Sets a fixed 1024x600 full-screen resolution. When Game is called it plays the background
 * animation, then the curtain two seconds later, then loads "cena1" three seconds after that.
 */
using UnityEngine;
using System.Collections;

public class MenuManager : MonoBehaviour {

	public static MenuManager current;

	private Animator animator;

	public Animation curtina;
	public Animation fundo;

	// Use this for initialization
	void Start () {
		Screen.SetResolution(1024,600, true);
		current = this;
		animator = GetComponent<Animator> ();

	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Game () {
		StartCoroutine(CountToGetInTheGame());
		print ("ok");
	}

	IEnumerator CountToGetInTheGame () {
		fundo.Play ();
		yield return new WaitForSeconds(2);
		curtina.Play ();
		yield return new WaitForSeconds(3);
		
		Application.LoadLevel("cena1");
	}
}
