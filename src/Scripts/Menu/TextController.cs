/*
 * Types pages of text onto TextMesh lines one character at a time, each with a random key sound.
 * The monitor stays on and the menu buttons stay off until all pages are done.
 */
using UnityEngine;
using System.Collections;

public class TextController : MonoBehaviour {

	public TextMesh[] lines;
	public AudioClip[] clips;
	public int charForLine;

	public float minTime;
	public float maxTime;

	int charsLimit;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Write (string[] text) {
		StartCoroutine(Writer(text));
	}

	IEnumerator Writer (string[] text) {	
		Monitor.current.Turn(true);
		ButtonsEnabler.current.Turn (false);
		for (int j=0; j<text.Length; j++) {
			print (j.ToString () + "/" + text.Length.ToString()) ;
			ClearText();
			char[] vector = text[j].ToCharArray();
			int line = 0;
			for (int i=0; i<vector.Length; i++) {
				// A '%' moves to the next line. The '%' itself is skipped, and the character after
				// it starts that line.
				if (vector[i] == '%') {
					line++;
					i++;
					yield return new WaitForSeconds(Random.Range(minTime * 2, maxTime * 2));
				}else if (lines[line].text.Length == charForLine) {
					line++;
					yield return new WaitForSeconds(Random.Range(minTime * 2, maxTime * 2));
				}
				lines[line].text += vector[i];
				audio.clip = clips[Random.Range (0, clips.Length)];
				audio.Play ();
				yield return new WaitForSeconds(Random.Range (minTime, maxTime));
			}
			yield return new WaitForSeconds(1);
		}
		yield return new WaitForSeconds(2);
			Monitor.current.Turn (false);
			ButtonsEnabler.current.Turn (true);
	}
	void ClearText () {
		foreach (TextMesh line in lines) {
			line.text = string.Empty;
		}
	}
}
