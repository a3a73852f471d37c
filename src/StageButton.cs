/*
 * Keeps a stage-select button in step with GameManager.StageLevel. It starts disabled and dimmed,
 * unlocks and shows StageSelectNum as its label once StageLevel reaches that number, and locks
 * again if StageLevel drops below it.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageButton : MonoBehaviour {

	public int StageSelectNum;
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Button>().enabled = false;
		gameObject.GetComponent<Image>().color = new Color (0f, 0f, 0f, 0.4f);
	}
	
	// Update is called once per frame
	void Update () {
		// The empty label doubles as the locked flag, so each change is applied only once.
		if (gameObject.transform.FindChild ("Text").gameObject.GetComponent<Text>().text.Length == 0 && GameManager.StageLevel >= StageSelectNum) {
			gameObject.transform.FindChild ("Text").gameObject.GetComponent<Text>().text = StageSelectNum.ToString ();
			gameObject.GetComponent<Button>().enabled = true;
			gameObject.GetComponent<Image>().color = new Color (0.2f, 0.2f, 0.2f, 1f);
		}
		if (gameObject.transform.FindChild ("Text").gameObject.GetComponent<Text>().text.Length > 0 && GameManager.StageLevel < StageSelectNum) {
			gameObject.transform.FindChild ("Text").gameObject.GetComponent<Text>().text = System.String.Empty;
			gameObject.GetComponent<Button>().enabled = false;
			gameObject.GetComponent<Image>().color = new Color (0f, 0f, 0f, 0.4f);
		}
	}
}
