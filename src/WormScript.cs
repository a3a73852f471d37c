/*
 * Drives a worm's two legs in FixedUpdate on a 200-step counter, swinging LegObjA and LegObjB
 * through fixed angle ranges one phase at a time.
 */
using UnityEngine;

public class WormScript : MonoBehaviour {

	public GameObject LegObjA;
	public GameObject LegObjB;
	private int TryCnt;
	private float LegAZ, LegBZ, LegAZRe, LegBZRe;
	private float LastPosX;

	// Use this for initialization
	void Start () {
		TryCnt = 0;
		LegAZ = 1.5f;
		LegBZ = 1f;
		LegAZRe = 1f;
		LegBZRe = 1.5f;
		LastPosX = gameObject.transform.localPosition.x;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate(){
		TryCnt++;
		// Every 200 steps, if x has not increased since the last check, the four swing speeds are
		// rerolled within 1 to 2 degrees per step; otherwise x becomes the new baseline.
		if (TryCnt == 200 ) {
			TryCnt = 0;
			if(gameObject.transform.localPosition.x <= LastPosX) {
				LegBZRe = Random.Range (1f, 2f);
				LegAZ = Random.Range (1f, 2f);
				LegAZRe = Random.Range (1f, 2f);
				LegBZ = Random.Range (1f, 2f);
			}else{
				LastPosX = gameObject.transform.localPosition.x;
			}
		} else {
			// Later phases are checked first and return after one step, so only one leg moves per
			// step.
			if(TryCnt > 150) {
				if(LegObjA.transform.localEulerAngles.z < 75) {
					LegObjA.transform.localEulerAngles += new Vector3(0, 0, LegAZ);
					return;
				}
			}
			if(TryCnt > 100) {
				if(LegObjB.transform.localEulerAngles.z > 285) {
					LegObjB.transform.localEulerAngles -= new Vector3(0, 0, LegBZRe);
					return;
				}
			}
			if(TryCnt > 50) {
				if(LegObjA.transform.localEulerAngles.z > 15) {
					LegObjA.transform.localEulerAngles -= new Vector3(0, 0, LegAZRe);
					return;
				}
			}
			if(LegObjB.transform.localEulerAngles.z < 345) {
				LegObjB.transform.localEulerAngles += new Vector3(0, 0, LegBZ);
			}
		}
	}
}
