/*
 * Gives each puzzle item its behaviour, choosing what to do from the GameObject's name or tag.
 * Update turns a left-click release on this object's collider into an item selection written to
 * GameManager, or into a camera move for Exit-tagged objects, which a press must arm first.
 * FixedUpdate slides a few named objects back and forth between fixed bounds. OnCollisionEnter
 * sets GameManager stage flags, keys and sound triggers when particular named objects touch. All
 * shared state lives in static GameManager and CameraManager fields, and clicks are ignored while
 * CameraManager.MoveDir is nonzero or the pointer is over UI.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemScript : MonoBehaviour {

	Ray myRay;
	Ray myRayMouse;
	RaycastHit myHit;

	/// <summary>
	/// Per-step move sizes for the oscillating objects; the sign gives the current direction and
	/// flips at the bounds in FixedUpdate.
	/// </summary>
	float MonoEyeSpeed;
	float MoveSpeedX;
	float MoveSpeedZ;
	// Use this for initialization
	void Start () {

		MoveSpeedX = 0.02f;
		MoveSpeedZ = 0.03f;
		MonoEyeSpeed = -0.1f;
	}
	
	// Update is called once per frame
	void Update () {

		// Object 17_1 is respawned once it drops below local y -1, for example after falling off
		// the floor.
		if (gameObject.name == "17_1") { 
			if(gameObject.transform.localPosition.y < -1){
				ResetItemPosition();
			}
		}

		// Clicks that land on UI elements must not also select the scene object behind them.
		if (EventSystem.current.IsPointerOverGameObject())
		{
			return;
		}
		myRayMouse = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Reacts on release only when the ray's nearest hit is this object's own collider and the
		// camera is idle (MoveDir 0), so every ItemScript tests the same click but only the object
		// that was hit responds.
		if (Input.GetMouseButtonUp(0) && Physics.Raycast(myRayMouse.origin, myRayMouse.direction, out myHit, Mathf.Infinity) && myHit.collider == gameObject.GetComponent<Collider>() && CameraManager.MoveDir == 0)
		{
			if (myHit.collider.gameObject.tag != "Exit")
			{
				GameManager.ItemName = myHit.collider.gameObject.name;
				GameManager.ItemActive = true;
			}
			else if (myHit.collider.gameObject.tag == "Exit"&& !GameManager.ExitBlockActive && GameManager.ExitActive)
			{
				CameraManager.MoveDir = 5;
				GameManager.ExitActive = false;
			}
		}
		// A press on an unblocked Exit arms ExitActive, so leaving needs both the press and the
		// release on the exit.
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(myRayMouse.origin, myRayMouse.direction, out myHit, Mathf.Infinity) &&  myHit.collider == gameObject.GetComponent<Collider>() && CameraManager.MoveDir == 0)
		{
			if (myHit.collider.gameObject.tag == "Exit"&& !GameManager.ExitBlockActive && !GameManager.ExitActive)
			{
				GameManager.ExitActive = true;
			}
		}
	}


	void FixedUpdate(){
		if (gameObject.name == "17_0") {
			gameObject.transform.localPosition = gameObject.transform.localPosition + new Vector3(MonoEyeSpeed, 0, 0);
			// Bounces between x -15 and 15; the sign check stops a second flip on the next step
			// while the object is still past the bound.
			if(gameObject.transform.localPosition.x < -15 && MonoEyeSpeed < 0) {
				MonoEyeSpeed = 0.1f;
			} else if(gameObject.transform.localPosition.x > 15 && MonoEyeSpeed > 0) {
				MonoEyeSpeed = -0.1f;
			}
		}
		if (gameObject.name == "18_1") {
			gameObject.transform.localPosition = gameObject.transform.localPosition + new Vector3(MoveSpeedX, 0, 0);
			if(gameObject.transform.localPosition.x < -1.2f && MoveSpeedX < 0) {
				MoveSpeedX = 0.02f;
			} else if(gameObject.transform.localPosition.x > 1.2f && MoveSpeedX > 0) {
				MoveSpeedX = -0.02f;
			}
		}
		if (gameObject.name == "18_2" || gameObject.name == "18_3") {
			gameObject.transform.localPosition = gameObject.transform.localPosition + new Vector3(0, 0, MoveSpeedZ);
			if(gameObject.transform.localPosition.z < -1f && MoveSpeedZ < 0) {
				MoveSpeedZ = 0.03f;
			} else if(gameObject.transform.localPosition.z > 1f && MoveSpeedZ > 0) {
				MoveSpeedZ = -0.03f;
			}
		}
	}

	/// <summary>
	/// Clears motion and rotation before putting 17_1 back at (0, 6, 0.9), so it falls in afresh.
	/// </summary>
	void ResetItemPosition(){
		if (gameObject.name == "17_1") {
			gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
			gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			gameObject.transform.localEulerAngles = Vector3.zero;
			gameObject.transform.localPosition = new Vector3(0f, 6f, 0.9f);
		}
	}
	void OnCollisionEnter (Collision other) {
		if (gameObject.transform.localPosition.z < 2.5f) {
			GameManager.CollisionSeActive = true;
		}
		if (gameObject.tag == "Stage1" && other.gameObject.name == "1_4") {
			GameManager.LastStageKey1 = true;
			other.gameObject.SetActive(false);
		}
		if (gameObject.name == "3_0" && other.gameObject.name == "3_3") {
			Debug.Log("3_0 and 3_3 hits each other.");
		}
		if (gameObject.name == "14_9" && other.gameObject.name == "14_10") {
			GameManager.LastStageKey14 = true;
			other.gameObject.SetActive(false);
		}
		if (gameObject.name == "17_1" && other.gameObject.name == "Floor") {
			if(gameObject.transform.localPosition.z > 1.5f || gameObject.transform.localPosition.z < -1.5f
			   || gameObject.transform.localPosition.x > 1.5f || gameObject.transform.localPosition.x < -1.5f){
				
				ResetItemPosition();
			}
		}
		if (gameObject.name == "17_1" && other.gameObject.name == "17_0") {
			GameManager.StageKey = 1;
		}
		if (gameObject.name == "18_0" && other.gameObject.name == "18_4" && GameManager.StageKey == 0) {
			GameManager.StageKey = 1;
		}
		if (gameObject.name == "18_0" && other.gameObject.name == "18_5") {
			GameManager.LastStageKey18 = true;
			other.gameObject.SetActive(false);
		}
		// Stage 20 keys must be hit in order: each pair raises StageKey only from the value before
		// it, stepping from 0 up to 4.
		if (gameObject.name == "20_0" && other.gameObject.name == "20_4" && GameManager.StageKey == 0) {
			GameManager.StageKey = 1;
		}
		if (gameObject.name == "20_1" && other.gameObject.name == "20_5" && GameManager.StageKey == 1) {
			GameManager.StageKey = 2;
		}
		if (gameObject.name == "20_2" && other.gameObject.name == "20_6" && GameManager.StageKey == 2) {
			GameManager.StageKey = 3;
		}
		if (gameObject.name == "20_3" && other.gameObject.name == "20_7" && GameManager.StageKey == 3) {
			GameManager.StageKey = 4;
		}
		if (gameObject.name == "21_1" && other.gameObject.tag == "Wall") {
			GameManager.ItemName = gameObject.name;
			GameManager.ItemActive = true;
		}
		if (gameObject.name == "22_1" && other.gameObject.name == "Floor") {
			gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(1, 1, 1, 1));
		}
		if (gameObject.name == "22_2" && other.gameObject.name == "Floor") {
			gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor",new Color(1, 1, 1, 1));
		}
		if (gameObject.name == "22_3" && other.gameObject.name == "Floor") {
			gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor",new Color(1, 1, 1, 1));
		}
		if (gameObject.name == "22_4" && other.gameObject.name == "Floor") {
			gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor",new Color(1, 1, 1, 1));
		}
		if (gameObject.name == "22_5" && other.gameObject.name == "Floor") {
			gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor",new Color(1, 1, 1, 1));
		}
		if (gameObject.name == "22_6" && other.gameObject.tag == "Stage22") {
			GameManager.LastStageKey22 = true;
			gameObject.SetActive(false);
		}
	}
}
