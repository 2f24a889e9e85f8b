/*
 * Tints a menu light on hover and click; a click also plays this object's sound and asks Monitor
 * to show either the history text or the how-to-play text.
 */
using UnityEngine;
using System.Collections;

public class ButtonMenuPainel : MonoBehaviour {

	public Light theLight;
	public Color normal;
	public Color onHover;
	public Color onClick;

	/// <summary>
	/// Holds the hover state reached while the click sound plays. It is applied when the sound
	/// ends.
	/// </summary>
	private Color lastColor;

	private bool clicked;

	/*1 for History
	 *2 for about how to play */
	public int type;

	void Start () {
		clicked = false;
	}

	void Update () {

	}
	void OnMouseEnter () {
		if (!clicked) {
			theLight.color = onHover;
		}
		else {
			lastColor = onHover;
			}

	}
	
	void OnMouseExit () {
		if (!clicked) {
			theLight.color = normal;
		}
		else {
			lastColor = normal;
		}
	}
	
	void OnMouseDown () {
		// Further clicks are ignored until the previous sound finishes.
		if(!clicked) {
			theLight.color = onClick;
			clicked = true;
			StartCoroutine(PlayEffect());
			lastColor = onHover;
			if(type == 1) {
				Monitor.current.ShowHistory();
			}else if (type == 2) {
				Monitor.current.ShowAbout();
			}
		}
	}
	IEnumerator PlayEffect () {
		audio.Play ();
		while (audio.isPlaying) {
			yield return null;
		}  
		theLight.color = lastColor;
		clicked = false;
	}

}
