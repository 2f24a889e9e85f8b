/*
 * A clickable lever that outlines its materials on hover. On the first click it starts the menu's
 * transition into the game and plays its animation.
 */
using UnityEngine;

public class Lavanca : MonoBehaviour {

	public Shader shaderOutline;
	private bool clicked;
	// Use this for initialization
	void Start () {
		clicked = false;
		// Time scale persists across scene loads, so this undoes a pause that was left at zero.
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnMouseDown () {
		print ("clicked");
		if(!clicked) {
			MenuManager.current.Game();
			foreach (Material mat in renderer.materials) {
				mat.shader = Shader.Find("Diffuse");
			}
			animation.Play();
			clicked = true;
		}
	}
	void OnMouseEnter () {
		print ("entrou");
		if(!clicked) {			
			foreach (Material mat in renderer.materials) {
				mat.shader = shaderOutline;
			}
		}
	}

	void OnMouseExit () {
		print ("saiu");
		if(!clicked) {
			foreach (Material mat in renderer.materials) {
				mat.shader = Shader.Find("Diffuse");
			}
		}
	}
}
