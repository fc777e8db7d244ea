using UnityEngine;

/// <summary>
/// Loads assets from Resources, under the folder of each ResourceRoot.
/// </summary>
public class MgrResource
{
    // In ResourceRoot's order: Root, JsonRoot, PrefabRoot, AnimationRoot, TextureRoot, AudioRoot.
    private string[] mFolders = { "", "Json/", "Prefab/", "Animation/", "Texture/", "Audio/" };

    public Object Load(string name, ResourceRoot root)
    {
        return Resources.Load(mFolders[(int)root] + name);
    }
}
