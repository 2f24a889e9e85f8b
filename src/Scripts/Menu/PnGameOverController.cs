/*
 * Game-over panel. Init shows its image, then reveals the title after 1 s, the buttons 0.8 s later
 * and the score from GameManager 0.5 s after that.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PnGameOverController : MonoBehaviour {

	public static PnGameOverController current;

	public GameObject txGameOver;
	public GameObject btRestart;
	public GameObject btExit;

	public GameObject txScore;
	
	// Use this for initialization
	void Start () {
		current = this;
	}
	
	/// <summary>
	/// Called by GameManager one frame after the last life is lost.
	/// </summary>
	public void Init () {
		GetComponent<Image>().enabled = true;
		StartCoroutine (_Init());
	}
	// Update is called once per frame
	void Update () {
	
	}

	 IEnumerator _Init () {
		yield return new WaitForSeconds (1);
		txGameOver.SetActive (true);
		yield return new WaitForSeconds (0.8f);
		btRestart.SetActive (true);
		btExit.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		txScore.SetActive (true);
		txScore.GetComponent<Text> ().text = ("Score: " + GameManager.current.score.ToString());
	}
	public void OnClick_Exit () {
		Application.LoadLevel ("menu");
	}

	public void OnCLick_Restart () {
		// Reloads the current scene by its index to restart the run.
		Application.LoadLevel( Application.loadedLevel );
	}

}
