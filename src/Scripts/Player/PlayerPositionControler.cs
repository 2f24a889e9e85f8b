using UnityEngine;

public class PlayerPositionControler : MonoBehaviour {

	public int plataform;
	public float[] velocity;
	public Transform[] references;

	public Transform player;

	// Use this for initialization
	void Start () {
		plataform = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.current.game) {
			// Slerp speed depends on remaining lives, so velocity needs one entry per life: 3.
			transform.position = Vector3.Slerp(transform.position, references[plataform+1].position, velocity[GameManager.current.lives-1] * Time.deltaTime);
		}
	}
}
