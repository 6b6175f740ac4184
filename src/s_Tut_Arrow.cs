/*
 * Bobs and tilts a tutorial arrow, fades a light sprite and tints a set of platforms toward
 * markColor, then restores their colours when disabled. Start saves each platform's colour before
 * the blinking begins; Initialaize must record the resting position first, or the arrow moves
 * around the local origin.
 */
using UnityEngine;


//info ========================
/**
 * s_Tut_Arrow - it's just a visual effect
 * "on stage" it blinks arrow and brights objects
 * @usage: attach to any object and set "sPlatforms" array
 */

//========================
public class s_Tut_Arrow : MonoBehaviour
{
    public float blinkSpeed = 2.0f;
    public float lightLevel = 0.7f;

    public SpriteRenderer lightSprRend;
    public s_Platform[] sPlatforms;
    public Color markColor;

    public Transform tr;

    private Vector3 startLocPos;

    //marks system
    private Color[] savedColors;
    private int plCount;

    //animation stage
    private int animStage;

    //timers
    private float timeCounter;

    //------------
    void Start(){
        MarkPlatforms();
        //animation stage
        this.animStage = 1;
        this.timeCounter = 0.0f;
    }

    void OnDisable() {
        RestorePlatformsColor();
    }

    public void Initialaize() {
        this.startLocPos = tr.localPosition;
    }

    public void MarkPlatforms() {
        this.plCount = sPlatforms.Length;
        savedColors = new Color[plCount];

        for (int i = 0; i < plCount; i++) {
            if (sPlatforms[i] != null) {
                savedColors[i] = sPlatforms [i].sprRend.color;
            }
        }
    }

    public void RestorePlatformsColor() {
        this.plCount = sPlatforms.Length;

        if (savedColors != null) { //if savedColors were saved
            for (int i = 0; i < plCount; i++) {
                if (sPlatforms[i] != null) {
                    sPlatforms[i].sprRend.color = savedColors[i];
                }
            }
        }
    }

    void Update(){
        switch (animStage)
        {
            case 1:
                //timers
                this.timeCounter += Time.deltaTime;

                // Resets the timer at this bound so it never grows without limit.
                if (this.timeCounter >= 314159.0f ){ this.timeCounter = 0.0f; }

                //animation
                float shift = Mathf.Abs(Mathf.Sin(this.timeCounter * blinkSpeed));
                // shift runs 0..1: at 1 the arrow is 0.2 units up, the light's alpha is 1 -
                // lightLevel (0.3 by default) and platforms show their saved colour; at 0 they are
                // fully markColor.
                tr.localPosition = this.startLocPos + (new Vector3(0.0f, shift * 0.2f, 0.0f));
                tr.localRotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Sin(shift * 4.0f) * 5.0f);
                if (lightSprRend != null) { lightSprRend.color = new Color(1.0f, 1.0f, 1.0f, 1.0f - shift * lightLevel); }

                //color change
                for (int i = 0; i < plCount; i++) {
                    if (sPlatforms[i] != null) {
                        sPlatforms[i].sprRend.color = Color.Lerp( markColor, savedColors[i], shift );
                    }
                }

                break;
        }
    }
}
