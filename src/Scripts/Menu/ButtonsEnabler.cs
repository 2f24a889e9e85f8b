/*
 * Switches every BoxCollider under this object, including those on inactive children, so the menu
 * buttons stop or resume taking clicks.
 */
using UnityEngine;

public class ButtonsEnabler : MonoBehaviour {

	public static ButtonsEnabler current;

	void Start () {
		current = this;
	}

	public void Turn (bool on) {
		BoxCollider[] Bts = gameObject.GetComponentsInChildren<BoxCollider>(true);
		foreach (BoxCollider bt in Bts) {
			bt.enabled = on;
		}
	}
}
