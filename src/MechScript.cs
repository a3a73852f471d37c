/*
 * Slides objects 3_1 and 3_2 left and right by 0.01 each frame between x -0.69 and 0.69, using the
 * localScale z value (below 0.35 or not) as the direction flag that flips at each end.
 */
using UnityEngine;

public class MechScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (gameObject.name == "3_1" || gameObject.name == "3_2") {
			if(transform.localScale.z < 0.35f) {
				transform.localPosition -= new Vector3 (0.01f, 0, 0);
				if(transform.localPosition.x < -0.69f) {
					transform.localScale = new Vector3 (transform.localScale.x, 0.1f, 0.35f);
				}
			} else {
				transform.localPosition += new Vector3 (0.01f, 0, 0);
				if(transform.localPosition.x > 0.69f) {
					transform.localScale = new Vector3 (transform.localScale.x, 0.1f, 0.3f);
				}
			}
		}
	}
}
