/*
 * A toggle that lights only while the options screen is on. OnClick flips IsChecked, plays the
 * click animation and sound, and writes the new state to s_SaveData. For fullscreen and cursor
 * kinds it applies the setting; for the tutorial kind, unchecking finishes a running tutorial. The
 * hover glow works as in s_Button: LightUp raises it to full level and Update fades it. The two
 * share s_Button.lastOverButtonHash for the hover sound.
 */
using UnityEngine;

public class s_CheckBox : MonoBehaviour
{
    public SpriteRenderer boxSprRend;
    public Transform boxTr;
    public GameObject lightObj;
    public SpriteRenderer lightSpr;
    public Sprite checkedSprite;
    public Sprite unCheckedSprite;
    public Sprite checkedSprite_lighted;
    public Sprite unCheckedSprite_lighted;
    public Animator anim;
    public float lightUpMaxLevel = 0.5f;
    public float fadeOutSpeed = 2f;
    public bool doSound = true;
    public bool enabled = true;
    private float lightLevel = 0f;
    public bool unscaledMode = false;
    public TButtonKind kind;
    private Color lightColor;
    private bool isChecked;

    public bool IsChecked
    {
        get { return isChecked; }
        // Swaps both the box sprite and the glow sprite, so the glow always matches the check
        // state. It does so even when the value is unchanged.
        set
        {
            isChecked = value;
            switch (value)
            {
                case false:
                    boxSprRend.sprite = unCheckedSprite;
                    lightSpr.sprite = unCheckedSprite_lighted;
                    break;
                case true:
                    boxSprRend.sprite = checkedSprite;
                    lightSpr.sprite = checkedSprite_lighted;
                    break;
            }
        }
    }

    void Start()
    {
        lightColor = lightSpr.color;
    }

    void Update()
    {
        // Only the scaled-time path fades here. In unscaledMode, OnGUI switches the glow off
        // instead.
        if ((lightSpr != null) && lightObj.activeSelf && !unscaledMode)
        {
            if (lightLevel > 0f)
            {
                lightLevel -= Time.deltaTime * fadeOutSpeed;
            }
            // A 0.5 glow at fadeOutSpeed 2 reaches zero after 0.25 seconds and is then hidden.
            if (lightLevel <= 0f)
            {
                lightLevel = 0f;
                lightObj.SetActive(false);
            }
            Color col = lightColor;
            lightSpr.color = new Color(col.r, col.g, col.b, lightLevel);
        }
    }

    void OnGUI()
    {
        if ((lightObj != null) && lightObj.activeSelf && unscaledMode)
        {
            lightObj.SetActive(false);
            lightSpr.color = new Color(1f, 1f, 1f, 0f);
        }
    }

    public void LightUp()
    {
        // The glow needs the options screen to pass its mouse-block check and be fully on.
        if ((lightSpr!=null) && s_Common.CheckMouseBlock(TCheckMouseBlock.Options) && s_Common.isOptionsNow==(int)TOptionsNow.On)
        {
            if (!lightObj.activeSelf)
            {
                int hs = this.GetHashCode();
                if ((s_Button.lastOverButtonHash != hs) && doSound)
                {
                    s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_button_over);
                }
            }
            lightLevel = lightUpMaxLevel;
            if (!lightObj.activeSelf)
            {
                lightObj.SetActive(true);
                if (unscaledMode)
                {
                    lightObj.transform.position = boxTr.position;
                }
            }
            Color col = lightColor;
            lightSpr.color = new Color(col.r, col.g, col.b, lightLevel);
        }
        s_Button.lastOverButtonHash = this.GetHashCode();
    }

    public void OnClick()
    {
        // A click during the running click animation is dropped, so the state cannot flip twice in
        // one animation.
        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("checkbox_click"))
        {
            anim.updateMode = AnimatorUpdateMode.UnscaledTime;
            anim.Play("checkbox_click");
            IsChecked = !IsChecked;
            s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_button_click);
            switch (kind)
            {
                case TButtonKind.Fullscreen:
                    s_SaveData.fullscreen = isChecked;
                    s_Common.ChangeFullScreen(s_SaveData.fullscreen);
                    break;
                case TButtonKind.Cursor:
                    s_SaveData.cursor = isChecked;
                    s_Common.ChangeCursor(s_SaveData.cursor);
                    break;
                case TButtonKind.Tutorial:
                    s_SaveData.tutorial = isChecked;
                    // Unchecking the tutorial also ends a tutorial in progress, if one exists.
                    if (!isChecked && (s_Tutorial.instance != null))
                    {
                        s_Tutorial.instance.Finish();
                    }
                    break;
            }
        }
    }
}
