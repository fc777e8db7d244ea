/*
 * Extends the scene manager's lock and unlock so every entry in Scenefrees is restyled through
 * IsFree with false or true.
 */
using UnityEngine;

public class SelectSe : MgrScene
{
    public SceneisFree[] Scenefrees;
    public override void Lock()
    {
        base.Lock();
        for (int i = 0; i < Scenefrees.Length; i++)
        {
            Scenefrees[i].IsFree(false);
        }
    }
    public override void Unlock()
    {
        base.Unlock();
        for (int i = 0; i < Scenefrees.Length; i++)
        {
            Scenefrees[i].IsFree(true);
        }
    }

}
