/*
 * Drives the menu screen, whose material is black when off and green while text is typed. Each
 * Show call hands a string array to the TextController on the same object.
 */
using UnityEngine;

public class Monitor : MonoBehaviour {

	public static Monitor current;

	public Material matTela;

	public bool clicked;

	public string[] history;
	public string[] about;


	// Use this for initialization
	void Start () {
		current = this;
		matTela.color = Color.black;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ShowAbout () {
		GetComponent<TextController>().Write(about);
	}

	public void ShowHistory () {
		GetComponent<TextController>().Write(history);
	}

	public void Turn (bool on) {
		matTela.color = (on) ? Color.green : Color.black;
	}
}
