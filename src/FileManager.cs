/*
 * Loads assets from Resources, joining each kind's PathEnum folder prefix to the given name. The
 * GameObject loaders return whatever Resources.Load returns, which is null when nothing matches.
 */
using UnityEngine;
using UnityEngine.UI;
public class FileManager : MonoBehaviour
{
    public static string LoadJsonCfg(string name)
    {
        // The asset must exist, because a null cfg would throw on ToString; the result is the
        // TextAsset's text.
        var cfg = Resources.Load<TextAsset>(PathEnum.jsonCfg + name);
        return cfg.ToString();
    }

    public static GameObject GetEnemyPrefab(string name)
    {
        return Resources.Load<GameObject>(PathEnum.EnemyPrefabPath + name);
    }


    public static GameObject GetBulletPrefab(string name)
    {
        return Resources.Load<GameObject>(PathEnum.BulletPrefabPath + name);
    }
    public static GameObject GetEffect(string name)
    {
        return Resources.Load<GameObject>(PathEnum.EffectPrefabPath + name);
    }
    public static GameObject GetUIPrefab(string name)
    {
        return Resources.Load<GameObject>(PathEnum.UiPrefabPath + name);
    }
    public static GameObject GetNeedlePrefab(string name)
    {
        return Resources.Load<GameObject>(PathEnum.NeedlePrefabPath + name);
    }

    /// <summary>
    /// 获得对应的细菌头像
    /// </summary>
    /// <returns></returns>
    public static Sprite GetIcon(string name)
    {
        //先获得对应的GameObject
        GameObject go = Resources.Load<GameObject>(PathEnum.NeedleSkinIconPath + name);
        // Icons are taken from prefabs: a missing prefab gives null, and a found prefab must carry
        // an Image whose sprite is returned.
        if (go == null) return null;
        return go.GetComponent<Image>().sprite;
    }
    /// <summary>
    /// 返回玩家注射筒Sprite
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public Sprite GetPlayerSprite(string path)
    {
        // The as cast yields null when nothing loads or the loaded asset is not a Sprite.
        return Resources.Load("PlayerIcon/" + path, typeof(Sprite)) as Sprite;
    }
}
