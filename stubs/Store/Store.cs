// Stand-in for the app store's in-app purchase (not a store): the game is never bought here, and a
// purchase request is refused, unless a test's own call lets the store sell.
using System;
using UnityEngine;

public static class Store
{
    static bool mPaid;
    static bool mSells;

    public static bool IsPaid
    {
        get { return mPaid; }
    }

    /// <summary>
    /// Asks to buy the game; `done` gets the answer on the next frame, as a store dialog would.
    /// </summary>
    public static void Purchase(Action<bool> done)
    {
        GameObject go = new GameObject("StoreDialog");
        UnityEngine.Object.DontDestroyOnLoad(go);
        go.AddComponent<StoreDialog>().Done = done;
    }

    public static void SellForTest(bool sells)
    {
        mSells = sells;
    }

    public static void ResetForTest()
    {
        mPaid = false;
        mSells = false;
    }

    internal static bool Answer()
    {
        if (mSells) mPaid = true;
        return mPaid;
    }
}

internal class StoreDialog : MonoBehaviour
{
    internal Action<bool> Done;

    void Update()
    {
        Destroy(gameObject);
        Done(Store.Answer());
    }
}
