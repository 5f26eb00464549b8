/*
 * Fades a full-screen Image in or out by one step per frame while the static flag isFadeIn or
 * isFadeOut is set, keeping the image's starting RGB and changing only alpha. Each flag clears
 * itself once alpha passes its limit, and fading in also disables the image at the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeChange : MonoBehaviour
{
    private float red;
    private float green;
    private float blue;
    private float alfa;
    /// <summary>
    /// Alpha changes by this much each frame, so a full fade from 1 to 0 takes 50 frames.
    /// </summary>
    private float fadeSpeed = 0.02f;

    public static bool isFadeIn;
    public static bool isFadeOut = false;

    private Image fadeImage;



    void Start()
    {
        fadeImage = GetComponent<Image>();
        red = fadeImage.color.r;
        green = fadeImage.color.g;
        blue = fadeImage.color.b;
        alfa = fadeImage.color.a;
    }
    void Update()
    {
        if (isFadeIn)
        {
            StartFadeIn();
        }
        if (isFadeOut)
        {
            StartFadeOut();
        }
    }

    /// フェードイン開始
    public void StartFadeIn()
    {
        alfa -= fadeSpeed;
        SetAlpha();
        if (alfa <= 0)
        {
            isFadeIn = false;
            fadeImage.enabled = false;
        }
    }

    /// フェードアウト開始
    public void StartFadeOut()
    {
        fadeImage.enabled = true;
        alfa += fadeSpeed;
        SetAlpha();
        if(alfa >= 1)
        {
            isFadeOut = false;
        }
    }

    /// フェード用黒画像の透明度を更新して暗転・明転を実行
    void SetAlpha()
    {
        fadeImage.color = new Color(red, green, blue, alfa);
    }
}
