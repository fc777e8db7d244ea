/*
 * Extends the scene manager's lock and unlock so every car in cars is restyled, passing false to
 * IsFree on Lock and true on Unlock.
 */
using UnityEngine;

public class Mgrcar:MgrScene
{
    public CarIsFree[] cars;
    public override void Lock()
    {
        base.Lock();
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i].IsFree(false);
        }
    }

    public override void Unlock()
    {
        base.Unlock();
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i].IsFree(true);
        }
    }


}
