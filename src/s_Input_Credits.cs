/*
 * Each frame moves the custom cursor to the mouse's world position, raycasts there, lights the
 * first object tagged Button and clicks it on Fire1; when no button is hit,
 * s_Button.lastOverButtonHash is reset to 0.
 */
using UnityEngine;

public class s_Input_Credits : MonoBehaviour
{
    private void Update()
    {
        UpdateInput();
    }

    private void UpdateInput()
    {
        bool noOverButton = true;


        Vector2 v = Camera.main.ScreenToWorldPoint( Input.mousePosition );

        s_Cursor.instance.UpdatePosition( v );
        RaycastHit2D[] hits;
        // A zero direction makes RaycastAll return the colliders overlapping the point itself.
        hits = Physics2D.RaycastAll( v, Vector2.zero );

        foreach (RaycastHit2D hit in hits)
        {
            Transform tr = hit.transform;
            if (tr != null)
            {
                if (tr.CompareTag( "Button" ))
                {
                    noOverButton = false;
                    var sButton = tr.GetComponent<s_Button>();
                    sButton.LightUp();
                    if (Input.GetButtonDown( "Fire1" ))
                    {
                        sButton.OnClick();
                    }
                    break;
                }
            }
        }

        if (noOverButton == true)
        {
            s_Button.lastOverButtonHash = 0;
        }
    }
}
