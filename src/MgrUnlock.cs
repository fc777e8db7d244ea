/// <summary>
/// The purchase check: the game counts as bought only when the store says it is paid.
/// </summary>
public class MgrUnlock
{
    public bool IsUnlock
    {
        get { return Store.IsPaid; }
    }

    /// <summary>
    /// True when the game is bought. Otherwise asks the store and returns false; onUnlock runs only
    /// after a purchase goes through, onCancel when it is refused.
    /// </summary>
    public bool CheckUnlock(System.Action onUnlock, System.Action onCancel = null)
    {
        if (IsUnlock) return true;
        Store.Purchase(paid =>
        {
            if (paid)
            {
                if (onUnlock != null) onUnlock();
            }
            else if (onCancel != null)
            {
                onCancel();
            }
        });
        return false;
    }
}
