using UnityEngine;

/// <summary>
/// Base of the scenes' lock managers (Mgrcar, SelectSe): at Start it shows the bought state or the
/// locked one.
/// </summary>
public class MgrScene : MonoBehaviour
{
    protected virtual void Start()
    {
        if (App.MgrUnlock.IsUnlock)
        {
            Unlock();
        }
        else
        {
            Lock();
        }
    }

    public virtual void Lock()
    {
    }

    public virtual void Unlock()
    {
    }
}
