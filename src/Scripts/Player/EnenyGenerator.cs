/*
 * Spawns the first enemy prefab at one of the first three heights in positions, waiting between
 * minTime and maxTime between spawns. GameManager lowers maxTime as enemies speed up.
 */
using UnityEngine;
using System.Collections;

public class EnenyGenerator : MonoBehaviour {

	public static EnenyGenerator current;

	public GameObject[] enemyPrefabs;
	public float[] positions;

	public float minTime;
	public float maxTime;

	// Use this for initialization
	void Start () {
		current = this;
		StartCoroutine(_Update());
	}

	IEnumerator _Update () {
		while (true) {
			if(GameManager.current.game) {
				Generate();
				yield return new WaitForSeconds(Random.Range(minTime,maxTime));
			}
			else
			{
				// Once the game ends, the loop stops for good.
				break;
			}
			yield return null;
		}
	}
	
	void Generate () {
		GameObject tmp = Instantiate(enemyPrefabs[0]) as GameObject; 
		tmp.transform.position = new Vector3(tmp.transform.position.x, positions[Random.Range(0,3)]);
	}

}
