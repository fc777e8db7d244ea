/*
 * Takes in-game photos and keeps up to three for display. StartTakePicture runs CaptureByCamera,
 * which flashes, renders the main camera into a texture, shows it in image during a short
 * real-time freeze, and stores it in the next PictureContains slot. ShowPictures then hides unused
 * slots and slides the photos in, or loads SelectCar when none were taken. DeletePictureInList
 * throws one photo away and loads SelectCar after the last one goes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
///挂载在拍照上 拍照以及所有拍出图片 进入保存功能 并且显示上次拍照图片
/// </summary>
public class jirping : MonoBehaviour
{
    public UITexture image;
    /// <summary>
    /// Set in Start, so other objects can use it only after Start has run.
    /// </summary>
    public static jirping mInstance;
    public Transform PictureContains;
    private TweenPosition mTp;
    private TweenScale mTs;
    private TweenAlpha mTa;

    /// <summary>
    /// Frame object under image, shown only while a new photo is on display.
    /// </summary>
    GameObject kuang;

    //保存展示拍照图片的列表
    private List<UITexture> ShowUiTexturesList = new List<UITexture>();

    /// <summary>
    /// 获取图片的时候记录已经拍摄过几张图片
    /// </summary>
    private int mPictureCount;

    /// <summary>
    /// Sound names for the shot; one is picked at random, and with one entry it is always that one.
    /// </summary>
    string[] TakePhotonMusic = new string[] {
        "camera-shot"
    };


    void Start()
    {
        mInstance = this;
        mTp = image.GetComponent<TweenPosition>();
        mTs = image.GetComponent<TweenScale>();
        mTa = GetComponentInChildren<TweenAlpha>();
        // Sorting order 150 draws the flash sprite above sprites with a lower order in its layer.
        mTa.GetComponent<SpriteRenderer>().sortingOrder = 150;
        kuang = image.transform.Find("Kuang").gameObject;
        //设置比例
        image.GetComponent<UITexture>().aspectRatio = Camera.main.aspect;
        kuang.GetComponent<UITexture>().aspectRatio = Camera.main.aspect;
        //设置UI相片的aspcetratio
        for (int i = 0; i < PictureContains.GetComponentsInChildren<UITexture>().Length; i++)
        {
            PictureContains.GetComponentsInChildren<UITexture>()[i].aspectRatio = Camera.main.aspect;
        }
    }
    //获取当前屏幕的图片
    IEnumerator GetCapture()
    {
        // Waiting for the end of the frame lets ReadPixels read the finished screen image.
        yield return new WaitForEndOfFrame();        
        int width = Screen.width;//图片宽度
        int height = Screen.height;//图片高度
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);//创建指定大小的纹理
        image.mainTexture = tex;//贴图到UI控件上
        //截图某一部分
        tex.ReadPixels(new Rect(50, 50, width, height), 0, 0, true);//保存屏幕像素到纹理
        tex.Compress(false);
    }

    //相机截图
    IEnumerator CaptureByCamera(Camera mCamera, Rect mRect)
    {
        yield return new WaitForEndOfFrame();
        mTa.ResetToBeginning();
        mTa.PlayForward();
        //播放拍照音效
        App.MgrAudio.Play(TakePhotonMusic[Random.Range(0, TakePhotonMusic.Length)], false, 1f, 1f);
        yield return new WaitForSeconds(mTa.duration);
        //根据所选矩形创建纹理
        Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB24, false, false);
        mTexture.filterMode = FilterMode.Point;
        //获取图片方法
        GetImage(mCamera, mRect, mTexture);

        image.mainTexture = mTexture;
        //将当前拍照纹理输送到数组里
        AddUITexture(mTexture);
        //执行展示照片
        kuang.SetActive(true);
        // timeScale 0 freezes the game for 0.5 s; the loop uses realtimeSinceStartup because
        // scaled WaitForSeconds would not advance while paused.
        float time = Time.realtimeSinceStartup;
        Time.timeScale = 0;
        while (Time.realtimeSinceStartup - time <= 0.5f)
        {
            yield return new WaitForEndOfFrame();
        }
        Time.timeScale = 1;
        //展示照片
        mTs.ResetToBeginning();
        mTp.PlayForward();
        mTs.PlayForward();

        yield return new WaitForSeconds(1f);
        image.mainTexture = null;
        // The texture is destroyed only when no slot shows it, which happens once all three slots
        // are full.
        if (!ShowUiTexturesList.Exists(u => u.mainTexture == mTexture)) Destroy(mTexture);
        kuang.SetActive(false);
        // The reverse slide back uses 0.2 s; the duration goes back to 1 afterwards so the next
        // forward slide takes 1 s.
        mTp.duration = 0.2f;
        mTp.PlayReverse();
        mTp.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(mTp.duration);

        mTp.duration = 1f;
    }


    /// <summary>
    /// 将相机画面读入2d纹理
    /// </summary>
    private void GetImage(Camera mCamera, Rect mRect, Texture2D texture)
    {
        // A RenderTexture the size of the rect, with no depth buffer.
        RenderTexture rt = new RenderTexture((int)mRect.width, (int)mRect.height, 0);

        mCamera.targetTexture = rt;
        mCamera.Render();

        // ReadPixels reads from RenderTexture.active, so it must be set first; targetTexture and
        // active are cleared afterwards so the camera draws to the screen again.
        RenderTexture.active = rt;
        //读出图片 以2d纹理输出
        texture.ReadPixels(mRect, 0, 0);
        texture.Apply();

        mCamera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);
    }

    public void StartTakePicture()
    {
        // Captures the full screen from the main camera.
        StartCoroutine(CaptureByCamera(Camera.main, new Rect(0, 0, Screen.width, Screen.height)));
    }

    /// <summary>
    /// 将纹理结果装进列表里
    /// </summary>
    private void AddUITexture(Texture2D texture)
    {
        // With three slots filled (mPictureCount 3), later photos are not stored, and
        // CaptureByCamera then destroys their textures.
        if (mPictureCount > 2)
        {
            return;
        }
        UITexture uit = PictureContains.GetChild(mPictureCount).GetComponent<UITexture>();
        uit.mainTexture = texture;

        ShowUiTexturesList.Add(uit);
        mPictureCount += 1;
    }

    /// <summary>
    /// 5秒后展示出拍摄的照片
    /// </summary>
    public IEnumerator ShowPictures()
    {
        // Hides the slots with no photo, e.g. with one photo taken, slots 1 and 2; PictureContains
        // needs at least three children.
        for (int i = mPictureCount; i < 3; i++)
        {
            PictureContains.GetChild(i).gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(5f);

        //没有图片说明没拍照
        if (ShowUiTexturesList.Count > 0)
        {
            image.gameObject.SetActive(false);
            // Reuses the flash TweenAlpha, fading from 0 to 0.3 as a dim layer behind the photos.
            mTa.from = 0;
            mTa.to = 0.3f;
            mTa.ResetToBeginning();
            mTa.PlayForward();
            yield return new WaitForSeconds(mTa.duration);
            // Slides PictureContains to y 0 in 0.2 s and keeps its x.
            TweenPosition.Begin(PictureContains.gameObject, 0.2f, new Vector3(PictureContains.localPosition.x, 0, 0));

            //播放展示图片的开始音效
            App.MgrAudio.Play("photo_slide", false, 1f, 1f);
        }
        else
        {
            //加载新场景
            App.MgrLevel.Load("SelectCar", 0f, LoadType.LoadingCacheStreamFadeAsync);
            ShowUiTexturesList.Clear();
        }
    }
    /// <summary>
    /// 删除图片 所有图片删除后直接跳转新游戏场景
    /// </summary>
    public IEnumerator DeletePictureInList(UITexture uitx)
    {
        if (ShowUiTexturesList.Contains(uitx))
        {
            //播放丢弃图片音效
            App.MgrAudio.Play("photo_disapear", false, 1f, 1f);
            // Flings the photo off-screen: x from -500 to 499 (the integer range leaves out the
            // max), y -1000, turned by -45 to 44 degrees.
            TweenPosition.Begin(uitx.gameObject, 0.5f, new Vector3(Random.Range(-500, 500), -1000, 0f));
            TweenRotation.Begin(uitx.gameObject, 0.5f, Quaternion.Euler(0, 0, Random.Range(-45, 45)));
            ShowUiTexturesList.Remove(uitx);
        }

        // After 0.3 s it checks whether any photo is left; this also runs for a photo that was not
        // in the list.
        yield return new WaitForSeconds(0.3f);

        //最后一张删除后切换场景
        if (ShowUiTexturesList.Count < 1)
        {
            //加载新场景
            App.MgrLevel.Load("SelectCar", 0f, LoadType.LoadingCacheStreamFadeAsync);
            ShowUiTexturesList.Clear();
        }

    }

}
