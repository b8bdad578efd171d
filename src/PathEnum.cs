/// <summary>
/// Resource folder prefixes, each ending in a slash so a file name can be appended;
/// NeedlePrefabPath and PlayerPrefabPath hold the same folder.
/// </summary>
public class PathEnum
{
    public const string EnemyPrefabPath = "EnemyPrefab/";
    public const string UiPrefabPath = "UIPrefab/";
    public const string PlayerPrefabPath = "PlayerPrefab/";
    public const string BulletPrefabPath = "BulletPrefab/";
    public const string EffectPrefabPath = "Effect/";
    public const string jsonCfg = "JsonCfg/";
    public const string NeedlePrefabPath = "PlayerPrefab/";
    public const string NeedleSkinIconPath = "IconPrefab/";
    public const string AudioPath = "Audio/";
}
