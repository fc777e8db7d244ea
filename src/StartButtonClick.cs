/*
 * Title-screen start button. Start plays the title music and shows the Chinese or English title
 * according to the system language. The first click shakes the button, loads SelectCar and plays
 * the start sound.
 */
using UnityEngine;

/// <summary>
/// 挂载在第二个场景的Button上 控制Button的动画 动画之后 转换到选车场景
/// </summary>
public class StartButtonClick : MonoBehaviour
{
    private bool IsClik;

    public GameObject ChineseTitle;
    public GameObject EnglishTitle;

    private void Start()
    {
        App.MgrAudio.Play("loop4_you-got-this", true, 1f, 1f);
        // Chinese and ChineseSimplified show the Chinese title; every other language,
        // ChineseTraditional included, gets the English one.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
                ChineseTitle.gameObject.SetActive(true);
                EnglishTitle.gameObject.SetActive(false);
                    break;
            default:
                    EnglishTitle.gameObject.SetActive(true);
                    ChineseTitle.gameObject.SetActive(false);
                break;
        }
    }
    void OnClick()
    {
        if (IsClik)
        {
            return;
        }
        // IsClik makes later clicks return at once, so the load and sound run only once.
        IsClik = true;
        App.MgrTool.TweenShake(gameObject, 0f);
        App.MgrLevel.Load("SelectCar", 0.5f, LoadType.LoadingCacheStreamFadeAsync);
        App.MgrAudio.Play("play_press_truckstart", false, 1f, 1f);
    }
}
