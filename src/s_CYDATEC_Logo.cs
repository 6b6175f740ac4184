/*
 * Runs the studio logo splash. Animation events on the clips move animStage forward. A click while
 * animStage is 2 or 3 jumps to the next clip, and the finish event loads the MainMenu scene. When
 * sound comes from external files, the first clip waits until the sound clip has loaded.
 */
using UnityEngine;
using System.Collections;

public class s_CYDATEC_Logo : MonoBehaviour
{
    public AudioSource sfx;
    public Animation anim;
    int animStage = 0;
    bool doStartAnim = true;

    void Awake()
    {
        if (s_Common.loadSoundDataFromExternalFiles)
        {
            StartCoroutine(LoadSoundDataFromFiles());
            // StartAnim will not play while this is false. Once the clip is loaded, the coroutine
            // sets it back to true and calls StartAnim itself.
            doStartAnim = false;
        }
        else
        {
            doStartAnim = true;
        }
    }

    public void PlaySoundEvent()
    {
        sfx.Play();
    }

    public void StartAnim()
    {
        animStage = 1;
        if(doStartAnim)
            anim.Play("cydatec_logo_0");
    }

    public void CanSkipEvent()
    {
        animStage = 2;
    }

    public void MiddleEvent()
    {
        animStage = 3;
    }

    public void PreFinishEvent()
    {
        animStage = 4;
    }

    public void FinishEvent()
    {
        animStage = 0;
        s_Loading.ChangeScene("MainMenu");
    }

    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
            OnClick();
    }

    void OnClick()
    {
        if (animStage == 2)
        {
            anim.Stop();
            sfx.Stop();
            anim.Play("cydatec_logo_middle");
        }
        else if (animStage == 3)
        {
            anim.Stop();
            sfx.Stop();
            anim.Play("cydatec_logo_prefinish");
        }
    }

    IEnumerator LoadSoundDataFromFiles()
    {
        // Points at a folder that sits next to the game's data folder.
        string path = Application.dataPath + "/..//Sound And Music";
        WWW www = new WWW("file:///" + path + "/Sfx/cydatec.ogg");
        while (!www.isDone)
        {
            yield return null;
        }

        sfx.clip = www.audioClip;
        doStartAnim = true;
        StartAnim();
    }
}
