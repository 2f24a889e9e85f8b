using UnityEngine;

public class Bullet : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves along +x at Player's bullet speed, independent of frame rate.
		transform.position += new Vector3 (Player.current.bullletVelocity * Time.deltaTime,0,0);
	}
}
