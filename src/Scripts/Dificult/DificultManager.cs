using UnityEngine;

public class DificultManager : MonoBehaviour {

	public float vel1;
	/// <summary>
	/// Upper limit for GameManager.enemysVelocity; it also sets the shortest spawn interval.
	/// </summary>
	public float vel2;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
