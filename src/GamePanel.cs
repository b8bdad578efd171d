/*
 * Drives the in-fight HUD: health icons, a germ progress bar with the remaining percentage, the
 * level's coin text, and a power gauge that fills as germs die and unlocks a screen-wide skill.
 * Awake subscribes handlers to the event center and OnDestroy removes the same set. ShowFun resets
 * the HUD unless a Relive event came first, in which case it skips the reset once so power and
 * progress carry over. Health below zero flags defeat and switches to Revive; germ count reaching
 * zero without defeat advances the level and switches to Settlement.
 */
using System.Collections.Generic;
using Assets.Scripts.EventCenterController;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : UIPanelBase
{
    public Transform levelProgressBgTrans;
    public Image levelProgressIma;
    public List<GameObject> hpImas;
    public Animator uiAnim;
    public Button PowerBtn;
    public Transform settlementPos;
    public CustomSlider PowerImg;
    public float PowerMax;
    public float PowerCount;
    public Text curLevelCoinsTxt;
    public Text curLevelRemainGermTxt;
    public Transform powerContentTrans;
    /// <summary>
    /// Set by the Relive event and cleared by the next ShowFun, which then keeps the existing gauge
    /// and progress.
    /// </summary>
    bool isRelive;
    /// <summary>
    /// Effect instance shown under powerContentTrans while the gauge is full; Unity's overloaded
    /// null check treats a destroyed instance as null, so a later refill can create a new one.
    /// </summary>
    GameObject fullEff;
    private void Awake()
    {
        MEventCenter.AddListener<Monster, bool>(MEventType.OnGermDie, DieAGerm);
        MEventCenter.AddListener(MEventType.OnPlayerBeingHit, ShowPlayerHp);
        MEventCenter.AddListener<GameStatus>(MEventType.OnChangeGameStatus, OnChangeGameStatus);
        MEventCenter.AddListener<DefaultExcuteEnum>(MEventType.OnDefaultExcute, OnDefaultExcute);
        MEventCenter.AddListener<Buff>(MEventType.OnBuff, AddPlayerHp);
        MEventCenter.AddListener(MEventType.OnLevelProgressChanged, OnLevelProgressChange);
        MEventCenter.AddListener(MEventType.OnGameRewardChange, OnGameRewardChange);
    }

    public override void ShowFun()
    {
        base.ShowFun();
        if (!isRelive)
        {
            ShowPlayerHp();
            SetPower();
            levelProgressIma.fillAmount = 0;
            curLevelCoinsTxt.text = "0";
            curLevelRemainGermTxt.text = "剩余细菌: 100%";
            PowerImg.fillAmount = 0;
            // The effect is created once on reaching 1 and destroyed once the value falls below 1;
            // the null checks stop duplicates or repeated Destroy calls.
            PowerImg.onValueChange = () =>
            {
                if (PowerImg._fillAmount == 1)
                {
                    if (fullEff == null)
                    {
                        fullEff = Instantiate(FileManager.GetEffect("PowerFullEff"),powerContentTrans);
                    }
                }
                else if (PowerImg._fillAmount < 1)
                {
                    if (fullEff != null)
                    {
                        Destroy(fullEff);
                    }
                }
            };
            PowerBtn.gameObject.SetActive(true);
            // ShowFun runs again on every Retry, so existing handlers are removed first; otherwise
            // one click would fire the skill once per earlier retry.
            PowerBtn.onClick.RemoveAllListeners();
            PowerBtn.onClick.AddListener(() => {
                // An exact comparison works because DieAGerm writes exactly 1 once the count
                // reaches PowerMax.
                if (PowerImg.fillAmount==1)
                {                    
                    Singleton<EnemySpawn>.Instance.ShowSkill();
                    // Both the count and the gauge are emptied so the next kills start filling
                    // from zero.
                    PowerCount = 0;
                    PowerImg.fillAmount = 0;
                    AudioController.Instance.ShakePlay(HapticTypes.ult);
                    Singleton<NeedlePool>.Instance.ShowOrHideEffect(false);
                    Singleton<NeedlePool>.Instance.BoomEffect.SetActive(true);
                    Singleton<NeedlePool>.Instance.BoomEffect.GetComponent<ParticleSystem>().Play();
                }
            });
        }
        else
        {
            isRelive = false;
        }
    }

    public override void CloseFun()
    {
        Destroy(gameObject);
    }
    void OnChangeGameStatus(GameStatus _gameStatus)
    {
        // The trigger name is the enum name, so the animator needs a trigger for each status it
        // should react to.
        uiAnim.SetTrigger(_gameStatus.ToString());
        switch (_gameStatus)
        {
            case GameStatus.None:
                CloseFun();
                break;
            case GameStatus.Fightting:              
                break;
            case GameStatus.Settlement:
                foreach (var ima in hpImas)
                {
                    ima.SetActive(false);
                }
                PowerBtn.gameObject.SetActive(false);
                // Slides the progress bar to the settlement anchor's height over one second.
                levelProgressBgTrans.DOLocalMoveY(settlementPos.localPosition.y, 1);
                break;
            case GameStatus.Revive:
                PowerBtn.gameObject.SetActive(false);
                break;
        }
    }

    void OnDefaultExcute(DefaultExcuteEnum _defaultExcute)
    {
        switch (_defaultExcute)
        {
            case DefaultExcuteEnum.Relive:
                // Marks that the next ShowFun must skip its reset.
                isRelive = true;
                ShowPlayerHp();
                PowerBtn.gameObject.SetActive(true);
                break;
            case DefaultExcuteEnum.Retry:
                ShowFun();
                break;
        }
    }

    void DieAGerm(Monster monster,bool IsPower)
    {
        // Every kill refreshes the progress display, which can also end the level.
        OnLevelProgressChange();       

        if (IsPower)
        {
            // Example: PowerMax 100, PowerCount 90 and a monster Power of "15" give 105, so the
            // gauge is set to 1 and the needle effect shown; at 50 it would read 0.5. The count
            // keeps growing past the maximum until the skill or SetPower resets it.
            PowerCount += float.Parse(monster.Power);
            if (PowerCount >= PowerMax)
            {
                PowerImg.fillAmount = 1;                
                Singleton<NeedlePool>.Instance.ShowOrHideEffect(true);
            }
            else
            {
                PowerImg.fillAmount = PowerCount / PowerMax;
            }
        }
    }

    void OnGameRewardChange()
    {
        curLevelCoinsTxt.text = MoneyTools.GetValue(CurrentLevelData.instance.canGetCoins);
    }

    void OnLevelProgressChange()
    {
        Debug.Log("剩余细菌:" + CurrentLevelData.instance.curGermCount);
        // Example: 40 germs in total with 10 left gives progress 0.75 and a text of 25%.
        float progress = (float)(CurrentLevelData.instance.totalGermCount - CurrentLevelData.instance.curGermCount) / CurrentLevelData.instance.totalGermCount;
        levelProgressIma.fillAmount = progress;
        int percent = Mathf.RoundToInt((1 - progress) * 100);
        // A negative germ count pushes progress above 1 and the percentage below zero, so the text
        // is held at 0%.
        curLevelRemainGermTxt.text = string.Format("剩余细菌: {0}%",percent < 0 ? 0 : percent);
        if (CurrentLevelData.instance.curGermCount <= 0){
            // A level flagged as defeated is not counted as won; DefeatPanel's revive clears the
            // flag when germs remain.
            if (!CurrentLevelData.instance.isDefeate){
                CurrentLevelData.instance.AddLevel();
                Singleton<GameManager>.Instance.ChangeStatus(GameStatus.Settlement);
            }
        }
    }     

    void ShowPlayerHp()
    {
        int hp = CurrentLevelData.instance.curMap_Set.Hp;
        // Icon i is shown only when i is below hp; with hp 3 and five icons, icons 0 to 2 show. Hp
        // 0 hides all icons without ending the run.
        for (int i = hpImas.Count - 1; i >= 0; i--)
        {
            hpImas[i].SetActive(i < hp);
        }

        if (hp < 0)
        {
            CurrentLevelData.instance.isDefeate = true;
            Singleton<GameManager>.Instance.ChangeStatus(GameStatus.Revive);
        }
    }
   
    public void AddPlayerHp(Buff _buff)
    {
        // Only buffs of Type 1 change health.
        if (_buff.Type==1){
            // The cap is checked before adding, so Hp 5 with a Value of "2" ends at 7.
            if (CurrentLevelData.instance.curMap_Set.Hp <= 5){
                CurrentLevelData.instance.curMap_Set.Hp += int.Parse(_buff.Value);
                int hp = CurrentLevelData.instance.curMap_Set.Hp;
                for (int i = hpImas.Count - 1; i >= 0; i--)
                {
                    hpImas[i].SetActive(i < hp);
                }
            }
        }
    }

    void SetPower()
    {
        int level = CurrentLevelData.instance.energirLevel;
        Grow grow = Grow.GetValueByTypeAndLevel(GrowthEnum.EnergirGrowth, level);
        // Invariant culture makes "1.5" parse the same on every device locale.
        PowerMax= float.Parse(grow.Value, System.Globalization.CultureInfo.InvariantCulture);
        PowerCount = 0;
    }

    private void OnDestroy()
    {
        MEventCenter.RemoveListener<Monster,bool>(MEventType.OnGermDie, DieAGerm);
        MEventCenter.RemoveListener(MEventType.OnPlayerBeingHit, ShowPlayerHp);
        MEventCenter.RemoveListener<GameStatus>(MEventType.OnChangeGameStatus, OnChangeGameStatus);
        MEventCenter.RemoveListener<DefaultExcuteEnum>(MEventType.OnDefaultExcute, OnDefaultExcute);
        MEventCenter.RemoveListener<Buff>(MEventType.OnBuff, AddPlayerHp);
        MEventCenter.RemoveListener(MEventType.OnLevelProgressChanged, OnLevelProgressChange);
        MEventCenter.RemoveListener(MEventType.OnGameRewardChange, OnGameRewardChange);
    }
}
