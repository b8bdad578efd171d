/// <summary>
/// Eight mission kinds with explicit values 1 to 8, so none is 0.
/// </summary>
public enum MissionTypeEnum
{
    OnSaleJewel=1,
    OnSucceed=2,
    OnCups=3,
    OnKillGerm=4,
    OnSign=5,
    OnLockSkin=6,
    OnGetItem=7,
    OnSaleGold=8,
}
