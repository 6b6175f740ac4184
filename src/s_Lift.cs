/*
 * Carries an object between two linked platforms, one at the bottom and one at the top. Start
 * shows only the platform sprite at the lift's current end and hides small objects on both
 * platforms. DoMove copies the departing platform's sprite and object onto the moving plObj and
 * starts the trip. Update slides plObj between the two positions each frame, and FinishMotion
 * hands the object to the arriving platform, flips pos and runs the match and tutorial checks.
 * Whether plObj is active tells whether a trip is under way.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class s_Lift : MonoBehaviour
{
    public GameObject plObj;
    public GameObject objObj;
    public SpriteRenderer lightSprRend;
    private s_Object sObj;
    private SpriteRenderer plSpr;
    private Transform plTr;
    public s_Platform bottomPlatformLink;
    public s_Platform topPlatformLink;
    public TLiftPosition pos;
    /// <summary>
    /// Start and end points of the current trip, set by DoMove from the departing and arriving
    /// platform positions.
    /// </summary>
    private Vector2 vA;
    private Vector2 vB;
    [HideInInspector]
    public bool inMotion;
    /// <summary>
    /// Fraction of the trip done, from 0 to 1; with speed 1 a trip takes about one second, and with
    /// speed 2 about half a second.
    /// </summary>
    private float timeCounter;
    public float speed = 1.0F;

    void Start()
    {
        // Setup runs only when plObj and both platforms are assigned; otherwise every cached field
        // stays unset.
        if (plObj != null && bottomPlatformLink != null && topPlatformLink != null)
        {
            plTr = plObj.transform;
            plSpr = plObj.GetComponent<SpriteRenderer>();
            if (objObj != null) { sObj = objObj.GetComponent<s_Object>(); }
            // Only the platform at the lift's current end shows its sprite.
            if (pos == TLiftPosition.Bottom)
            {
                bottomPlatformLink.sprRend.enabled = true;
                topPlatformLink.sprRend.enabled = false;
            }
            else
            {
                bottomPlatformLink.sprRend.enabled = false;
                topPlatformLink.sprRend.enabled = true;
            }
            if (lightSprRend != null)
            {
                // Drawn one step above the lift's own sprite so the light stays in front of it.
                lightSprRend.sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 1;
            }
            bottomPlatformLink.lift = true;
            topPlatformLink.lift = true;
            // Small objects on either platform are hidden from the start.
            if (bottomPlatformLink.sObj.small)
            {
                bottomPlatformLink.objObj.SetActive(false);
            }
            if (topPlatformLink.sObj.small)
            {
                topPlatformLink.objObj.SetActive(false);
            }
            timeCounter = 0.0F;
        }
    }

    public void DoMove()
    {
        // plObj is active only during a trip, so a call made while the lift is moving does
        // nothing.
        if (plObj != null && bottomPlatformLink != null && topPlatformLink != null && !plObj.activeSelf)
        {
            if (pos == TLiftPosition.Bottom)
            {
                vA = bottomPlatformLink.tr.position;
                vB = topPlatformLink.tr.position;
                plSpr.sprite = bottomPlatformLink.sprRend.sprite;
                if (bottomPlatformLink.objObj.activeSelf)
                {
                    // The carried copy is rebuilt from the idle animator prefab picked by the
                    // platform object's index.
                    sObj.AssignObject(s_Prefabs.instance.pObjectsIdleAnimators[bottomPlatformLink.sObj.index].gameObject);
                    // If the departing object sits at the game's checked_x and checked_y,
                    // UnCheckObject is called before it leaves the platform.
                    if (bottomPlatformLink.sObj.pX == s_Game.instance.checked_x && bottomPlatformLink.sObj.pY == s_Game.instance.checked_y)
                    {
                        s_Game.instance.UnCheckObject();
                    }
                    objObj.SetActive(true);
                    bottomPlatformLink.objObj.SetActive(false);
                }
                else
                {
                    // An empty lift hides its carried item and travels empty.
                    sObj.gameObject.SetActive(false);
                }
            }
            else
            {
                vA = topPlatformLink.tr.position;
                vB = bottomPlatformLink.tr.position;
                plSpr.sprite = topPlatformLink.sprRend.sprite;
                if (topPlatformLink.objObj.activeSelf)
                {
                    sObj.AssignObject(s_Prefabs.instance.pObjectsIdleAnimators[topPlatformLink.sObj.index].gameObject);
                    if (topPlatformLink.sObj.pX == s_Game.instance.checked_x && topPlatformLink.sObj.pY == s_Game.instance.checked_y)
                    {
                        s_Game.instance.UnCheckObject();
                    }
                    objObj.SetActive(true);
                    topPlatformLink.objObj.SetActive(false);
                }
                else
                {
                    sObj.gameObject.SetActive(false);
                }
            }
            // Both platform sprites stay hidden during the trip, while plObj shows the departing
            // sprite.
            bottomPlatformLink.sprRend.enabled = false;
            topPlatformLink.sprRend.enabled = false;
            plObj.SetActive(true);
            timeCounter = 0.0F;
            inMotion = true;
            s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_lifts);
        }
    }

    void Update()
    {
        if (inMotion)
        {
            timeCounter += Time.deltaTime * speed;
            // Vector2.Lerp clamps its factor to 1, so overshoot on the last frame (for example
            // 1.01) still places plObj exactly on vB.
            plTr.position = Vector2.Lerp(vA, vB, timeCounter);
            if (timeCounter >= 1.0F)
            {
                FinishMotion();
            }
        }
    }

    private void FinishMotion()
    {
        if (pos == TLiftPosition.Bottom)
        {
            bottomPlatformLink.sprRend.enabled = false;
            topPlatformLink.sprRend.enabled = true;
            // An active objObj means the lift carried something, and the arriving platform's
            // s_Object takes it over.
            if (objObj.activeSelf)
            {
                topPlatformLink.sObj.AssignObject(objObj);
                topPlatformLink.objObj.SetActive(true);
            }
            else
            {
                topPlatformLink.objObj.SetActive(false);
            }
            // Flipping pos makes the next DoMove travel the other way.
            pos = TLiftPosition.Top;
        }
        else
        {
            bottomPlatformLink.sprRend.enabled = true;
            topPlatformLink.sprRend.enabled = false;
            if (objObj.activeSelf)
            {
                bottomPlatformLink.sObj.AssignObject(objObj);
                bottomPlatformLink.objObj.SetActive(true);
            }
            else
            {
                bottomPlatformLink.objObj.SetActive(false);
            }
            pos = TLiftPosition.Bottom;
        }
        // Hiding plObj puts the lift back in the idle state that DoMove checks for.
        plObj.SetActive(false);
        timeCounter = 0.0F;
        inMotion = false;
        // The match check runs only after the arriving platform has its new contents, and the
        // tutorial is told afterwards.
        s_Game.instance.DoMatchObjects(false);
        s_Tutorial.CheckForTutorialAction(TTutorialAction.LiftMoved);
    }
}
