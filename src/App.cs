using UnityEngine;

/// <summary>
/// Static access to the game's managers. They are made once, on one "App" object that is kept
/// across scene loads, and made again if that object is gone.
/// </summary>
public class App : MonoBehaviour
{
    private static App mInstance;

    private MgrData mMgrData;
    private MgrResource mMgrResource;
    private MgrLevel mMgrLevel;
    private MgrAudio mMgrAudio;
    private MgrTool mMgrTool;
    private MgrUnlock mMgrUnlock;

    private static App Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject go = new GameObject("App");
                DontDestroyOnLoad(go);
                mInstance = go.AddComponent<App>();
                mInstance.mMgrData = new MgrData();
                mInstance.mMgrResource = new MgrResource();
                mInstance.mMgrUnlock = new MgrUnlock();
                mInstance.mMgrLevel = go.AddComponent<MgrLevel>();
                mInstance.mMgrAudio = go.AddComponent<MgrAudio>();
                mInstance.mMgrTool = go.AddComponent<MgrTool>();
            }
            return mInstance;
        }
    }

    public static MgrData MgrData { get { return Instance.mMgrData; } }
    public static MgrResource MgrResource { get { return Instance.mMgrResource; } }
    public static MgrLevel MgrLevel { get { return Instance.mMgrLevel; } }
    public static MgrAudio MgrAudio { get { return Instance.mMgrAudio; } }
    public static MgrTool MgrTool { get { return Instance.mMgrTool; } }
    public static MgrUnlock MgrUnlock { get { return Instance.mMgrUnlock; } }
}
