using UnityEngine;

public class s_Cursor : MonoBehaviour
{
    public static s_Cursor instance;

    public Transform tr;

    void Start()
    {
        // Set in Start, so instance stays null for code that runs earlier.
        instance = this;
        SetVisible(s_SaveData.cursor);
    }

    /** Move the cursor to the specified location */
    public void UpdatePosition(Vector3 v)
    {
        tr.position = v;
    }

    public void SetVisible(bool value)
    {
        // Hiding deactivates the whole GameObject, not just its rendering.
        gameObject.SetActive(value);
    }
}
