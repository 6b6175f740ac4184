/*
 * On Awake, shifts this object by the txtData offset of a parent s_Tut_Object; OpenEvent sets
 * s_Common.isTutorialNow to 2.
 */
using UnityEngine;


public class s_Tut_Message : MonoBehaviour
{
    void Awake() {
        s_Tut_Object sTutObj = this.GetComponentInParent<s_Tut_Object>();

        //shift
        if (sTutObj != null)
        {
            Vector3 offSet = new Vector3(sTutObj.txtData.offSet.x, sTutObj.txtData.offSet.y, 0f);
            this.transform.localPosition += offSet;
        }
    }

    public void OpenEvent() {
        s_Common.isTutorialNow = 2;
    }
}
