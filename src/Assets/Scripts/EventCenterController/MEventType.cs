/*
 * Lists event identifiers with explicit values running from 0 to 21 without gaps, so each name
 * maps to its own integer.
 */
namespace Assets.Scripts.EventCenterController
{
    public enum MEventType
    {
        OnChangeGameStatus = 0,
        OnGermDie = 1,
        OnPlayerBeingHit = 2,
        OnDefaultExcute = 3,
        OnJewelChanged = 4,
        OnGoldChanged = 5,
        OnBuff = 6,
        OnLevelProgressChanged = 7,
        OnGetServerTimeSucc = 8,
        OnBackApp = 9,
        OnCointGrowthLevelUp = 10,
        OnGameRewardChange = 11,
        OnUseNeedleSkinChanged = 12,
        OnMapSetInit = 13,
        SignInfoChanged = 14,
        OnTaskTimesChange = 15,
        OnAchTimesChange = 16,
        OnCheckHaveNewTip = 17,
        OnIsReTask = 18,
        OnReFreshAchUI = 19,
        OnNextGuide = 20,
        /// <summary>
        /// Highest value; a new event added after it leaves every existing number unchanged.
        /// </summary>
        OnChangePower = 21,
    }
}
