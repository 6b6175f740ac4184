/*
 * Flies a matched figure from where it stands to the world origin. A quadratic Bézier curve is
 * used, with its control point halfway between the two ends. Speed rises by speedUp per second up
 * to speedmax. As progress goes from 0 to 1, scale grows from 1 to 1.5 and shadow alpha from 0 to
 * maxShadow, while the figure wobbles. StartMatchAnimation hides the board cells the figure covers
 * and sets the finish-level flag; reaching the end opens the result message once.
 */
using UnityEngine;

public class s_Figure : MonoBehaviour {
	
	public Transform tr;
	public GameObject shadowObj;
	public SpriteRenderer shadowSprRend;
	
	public Transform shadowTr;
	
	public Vector3 offSet = new Vector3(0,0,0);
	public float speedUp = 0.15f;
	public float speedmax = 0.8f;
	public float maxShadow = 0.7f;
	
	private float speed;
	private float timeCounter;
	
	private Vector3 A;
	private Vector3 B;
	private Vector3 C;
	
	private bool finished;
	
	private Color scol;

    public void StartMatchAnimation(s_Object isObj) {
		
        timeCounter = 0;
        
        HideParts(isObj);
		
        A = tr.position;
        C = new Vector2(0, 0);
        B = Vector3.Lerp(A, C, 0.5f);
		
        scol = shadowSprRend.color;
        
        shadowTr.position = new Vector3(0, 0, 0);
        shadowSprRend.color = new Color(scol.r, scol.g, scol.b, 0);
        shadowObj.SetActive(true);
        
        s_Common.isFinishLevelNow = 1;
        
        finished = false;

        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_figure, s_Audio.instance.clips.clip_figure[1]);
    }

    private void HideParts(s_Object isObj) {

        int type = isObj.objType;

        int pX = isObj.pX;
        int pY = isObj.pY;

        // Types 21 and 24 cover three cells to the right, 23 and 25 three cells downward in Y, and
        // 22 a 2x2 block; any other type hides nothing.
        switch (type) {

            case 21:

                CheckAndHide(pX, pY);
                CheckAndHide(pX + 1, pY);
                CheckAndHide(pX + 2, pY);
                break;

            case 22:

                CheckAndHide(pX, pY);
                CheckAndHide(pX + 1, pY);
                CheckAndHide(pX, pY + 1);
                CheckAndHide(pX + 1, pY + 1);
                break;

            case 23:

                CheckAndHide(pX, pY);
                CheckAndHide(pX, pY + 1);
                CheckAndHide(pX, pY + 2);
                break;

            case 24:

                CheckAndHide(pX, pY);
                CheckAndHide(pX + 1, pY);
                CheckAndHide(pX + 2, pY);
                break;

            case 25:

                CheckAndHide(pX, pY);
                CheckAndHide(pX, pY + 1);
                CheckAndHide(pX, pY + 2);
                break;

        }
    }

    private void CheckAndHide(int iX, int iY) {

        s_Level sLevel = s_Level.instance;

        if (sLevel.ObjectCreatedAndActive(iX, iY)) {

            sLevel.Map[iX, iY].objObj.SetActive(false);
        }
    }

	void Update() {
		
		if (speed < speedmax) {
			
			// With the defaults the speed reaches 0.8 after about 0.8 / 0.15 ≈ 5.3 seconds and
			// then stays there.
			speed += Time.deltaTime * speedUp;
			
			if (speed >= speedmax) {
				speed = speedmax;
			}
		}
		
		timeCounter += Time.deltaTime * speed;
		float tc = timeCounter;
		
		if (tc > 1f) {
			
			// The finished flag makes the result message open only once, while Update keeps
			// running with progress held at 1.
			if (!finished) {
				FinishEvent();
			}
			
			tc = 1f;
		}
		
		tr.position = F.AS_BezierCurve(A, B, C, tc);
		
		float scl = 1f + tc * 0.5f;
		tr.localScale = new Vector3(scl, scl, 1);
		
		shadowSprRend.color = new Color(scol.r, scol.g, scol.b, tc * maxShadow);
		
		//rotation
		float angle = Mathf.Sin(timeCounter * 5) * 2.5f;
		tr.rotation = Quaternion.Euler(0,0,angle);
		
		// The shadow is pinned to the world origin, the end point of the flight, every frame.
		shadowTr.position = new Vector3(0, 0, 0);
	}
	
	public void FinishEvent() {

        finished = true;

        s_Game_GUI.instance.sResultMsg.Open(true);
	}
	
}
