/*
 * Rotates and moves the camera object according to the shared static code MoveDir. Codes 1 to 3
 * turn the yaw by −15, +15 or +20 degrees per frame until it reaches a right angle, then clear the
 * code and raise GameManager flags. Codes above 4 slide the camera along its facing axis, and
 * after a frame count they reset it and advance the stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraManager : MonoBehaviour
{
    public static int CurAng = 0;
    public static bool InitAng = false;
    public static int MoveDir = 0;
	
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (InitAng == true)
        {
            InitAng = false;
            this.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }
		
        // Above 4, MoveDir also counts frames: starting from 5, 145 steps of 0.02 carry the camera
        // 2.9 units before the 150 limit.
        if (MoveDir > 4)
        {
            if (CurAng == 0){
                this.gameObject.transform.localPosition += new Vector3(0f, 0f, 0.02f);
            }
            if (CurAng == 90){
                this.gameObject.transform.localPosition += new Vector3(0.02f, 0f, 0f);
            }
            if (CurAng == 180){
                this.gameObject.transform.localPosition += new Vector3(0f, 0f, -0.02f);
            }
            if (CurAng == 270){
                this.gameObject.transform.localPosition += new Vector3(-0.02f, 0f, 0f);
            }
            MoveDir++;
            if (MoveDir > 149 && GameManager.StageNum < 24)
            {
                GoogleMobileAdsScript.InterstitialNum++;
                GameManager.StageNum++;
                MoveDir = 0;
                this.gameObject.transform.localPosition = new Vector3(0f, 1.5f, 0f);
                GameManager.ExitBlockActive = false;
            }
            
            // From stage 24 on, the limit is 350 and the position resets only when z is below 0.1.
            if (MoveDir > 349 && GameManager.StageNum >= 24)
            {
                MoveDir = 0;
                GameManager.ExitBlockActive = false;
                if (this.gameObject.transform.localPosition.z < 0.1f)
                {
                    this.gameObject.transform.localPosition = new Vector3(0f, 1.5f, 0f);
                }
            }
        }
		
		// Nine steps of 20 make a half turn, for example 90 to 270; six steps of 15 make a quarter
		// turn.
		if (MoveDir == 3)
		{
			CurAng += 20;
		}
		
		if (MoveDir == 2)
		{
			CurAng += 15;
		}

        if (MoveDir == 1)
        {
            CurAng -= 15;
        }
		
		if (MoveDir > 0 && MoveDir < 5)
		{
            // Only these three overshoots can occur, because each turn starts at 0, 90, 180 or
            // 270.
            if (CurAng == -90)
            {
                CurAng = 270;
            }
			if (CurAng == 360)
            {
                CurAng = 0;
            }
            if (CurAng == 450)
            {
                CurAng = 90;
            }
			
			this.gameObject.transform.localEulerAngles = new Vector3(0f, CurAng, 0f);
			if (CurAng == 0 || CurAng == 90 || CurAng == 180 || CurAng == 270)
			{
				GameManager.BreakChange = true;
				MoveDir = 0;
				GameManager.ExitActive = true;
			}
		}
    }
}
