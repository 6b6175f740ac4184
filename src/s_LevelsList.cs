/*
 * Swaps the scene's LevelObject for the level prefab picked by the static loadLevel. This is
 * skipped in edit mode or when level loading is turned off.
 */
using UnityEngine;

public class s_LevelsList : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value across scene loads. A value of -1 means defaultLevel is used.
    /// </summary>
    public static int loadLevel = -1;
    public int defaultLevel;
    public GameObject[] pLevels;

    GameObject levObj;
    Transform parentTr;
    Transform prevTr;

    void Start()
    {
        if (!s_Common.editLevelMode && !s_Common.dontLoadLevels)
        {
            levObj = GameObject.Find("LevelObject");
            if (levObj != null)
            {
                // The old object is deactivated first because Destroy only takes effect at the end
                // of the frame. Its parent is kept for the new instance.
                levObj.SetActive(false);
                prevTr = levObj.transform;
                parentTr = prevTr.parent;
                Destroy(levObj);
            }

            if (loadLevel == -1)
                loadLevel = defaultLevel;

            Transform tr = pLevels[loadLevel].transform;
            levObj = Instantiate(pLevels[loadLevel], tr.position, Quaternion.identity);
            levObj.name = "LevelObject";
            levObj.transform.parent = parentTr;
        }
    }
}
