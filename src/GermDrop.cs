/*
 * Drives one ordinary falling monster: it moves down each frame, reacts to the player and to
 * bullets, changes HP and size, and dies with a delayed explosion. EnemySpawn adds this component
 * and sets monster, DropSpeed and enemyTypeEnum before Start reads them. A bullet with the same
 * tag lowers HP through EnemyHit, while a Normal bullet with another tag raises it through
 * EnemyHpUp. Reaching the player damages the level and removes the monster without calling Die.
 * Revive and Relive events freeze and resume its movement.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Scripts.EventCenterController;

public class GermDrop : EnemyBase
{
    private GameObject boom;

    public Monster monster; //配置表

    public float DropSpeed; // 下落速度

    private void Awake()
    {
        // Listeners are added in Awake and removed in OnDestroy, so each live monster answers game
        // status and Relive events.
        MEventCenter.AddListener<GameStatus>(MEventType.OnChangeGameStatus, OnChangeGameStatus);
        MEventCenter.AddListener<DefaultExcuteEnum>(MEventType.OnDefaultExcute, OnDefaultExcute);
    }
    // Start is called before the first frame update
    void Start()
    {
        SetValue();
        HpText = transform.GetComponentInChildren<Text>();
        boom = FileManager.GetEffect(ObjNameEnum.ConfettiBlastRed_Name);
        // Config Hp is kept as the base that EnemyScale compares against.
        Hp = monster.Hp;
        HpText.text = monster.Hp.ToString();

        //没有掉落到正中央时，直接掉落到正中央
        if (transform.localPosition.x != 0)
        {
            // Slides to local x 0 over one second with DOTween while Update keeps it falling.
            transform.DOLocalMoveX(0, 1);
        }
    }


    // Update is called once per frame
    void Update()
    {
        // Falls at speed times DropSpeed units per second, so speed 0 freezes the monster.
        transform.Translate(Vector3.down * Time.deltaTime * speed * DropSpeed);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Collisions outside the Fightting status are ignored.
        if (Singleton<GameManager>.Instance.gameStatus == GameStatus.Fightting)
        {
            //如果碰到player
            if (other.CompareTag("Player"))
            {
                // The collider is disabled at once so no further triggers fire. Destroy only takes
                // effect at the end of the frame, so the rest of this block still runs.
                bc.enabled = false;
                Destroy(gameObject);
                CurrentLevelData.instance.curMap_Set.Hp -= monster.Atk;
                if (enemyTypeEnum== EnemyTypeEnum.Monster)
                {
                    // On boss levels curGermCount is lowered by the monster's config HP; elsewhere
                    // it is lowered by one.
                    if (CurrentLevelData.instance.isBossLevel)
                    {
                        //由于击杀id怪物时需要计算怪物id血量是否击杀即可，不管是否当前屏幕出现了id的怪物,所以不用判定条件
                        CurrentLevelData.instance.curGermCount -= monster.Hp;
                    }
                    else
                    {
                        //由于击杀id怪物时需要计算怪物id血量是否击杀即可，不管是否当前屏幕出现了id的怪物,所以不用判定条件
                        CurrentLevelData.instance.curGermCount--;
                    }
                }
                

                MEventCenter.Broadcast(MEventType.OnPlayerBeingHit);
                MEventCenter.Broadcast(MEventType.OnGermDie,monster,false);
             
            }

            // Checked separately from the Player tag test above.
            if (other.GetComponent<BulletUp>())
            {
                BulletUp bulletUp = other.GetComponent<BulletUp>();
                if (bulletUp.bulletType== BulletTypeEnum.Normal)
                {
                    //如果颜色匹配
                    if (transform.tag == other.tag)
                    {
                        // Damage equals the bullet's Atk.
                        EnemyHit(true, bulletUp.Atk);
                    }
                    //如果颜色不匹配
                    else
                    {
                        EnemyHpUp();
                    }

                }

                // Every BulletUp is consumed, even one that is not Normal type.
                Destroy(other.gameObject);
            }
        }

    }

    /// <summary>
    /// 怪物受击
    /// </summary>
    /// <param name="IsBullet"></param>
    /// <param name="_atkValue"></param>
    public void EnemyHit(bool IsBullet,int _atkValue=1)
    {
        // Only Monster-typed instances take damage; other types ignore the call.
        if (enemyTypeEnum == EnemyTypeEnum.Monster)
        {
            Hp -= _atkValue;
            HpText.text = Hp.ToString();
            EnemyScale();

            if (Hp <= 0)
            {
                Die();
                // Broadcast after Die, passing whether a bullet made the kill.
                MEventCenter.Broadcast(MEventType.OnGermDie, monster,IsBullet);
            }
        }
    }
    /// <summary>
    /// 怪物死亡
    /// </summary>
    public override void Die()
    {
        transform.tag = "Untagged";

        // Collider, HP text and movement are shut off at once. The object itself lives 0.2 seconds
        // more for the death animation and explosion.
        bc.enabled = false;

        HpText.text = string.Empty;

        speed = 0;

        an.SetTrigger("IsDead");

        // Counted at once: the last kill opens the settlement before the delayed removal.
        SettlementPanel.GermCount++;

        DelayCallAction.Instance.DelayStart(0.2f, () =>  //延时0.2s音效爆炸
        {

            showBoom();
            AudioController.Instance.SoundPlay(MusicNameEnum.vf_monster_die_01.ToString());
            Destroy(gameObject);

        });

        // Covers the colour types up to mon_grem_yellowblue. The coin reward is the monster's
        // config HP, passed as a string.
        if (monster.Type <= (int)EnemyTypeEnum.mon_grem_yellowblue)
        {
            //编号减少
            if (CurrentLevelData.instance.isBossLevel)
            {
                //由于击杀id怪物时需要计算怪物id血量是否击杀即可，不管是否当前屏幕出现了id的怪物,所以不用判定条件
                CurrentLevelData.instance.curGermCount -= monster.Hp;
            }
            else
            {
                //由于击杀id怪物时需要计算怪物id血量是否击杀即可，不管是否当前屏幕出现了id的怪物,所以不用判定条件
                CurrentLevelData.instance.curGermCount--;
            }

            CurrentLevelData.instance.AddCurrentLevelGetCoin(monster.Hp.ToString());
        }
    }

    /// <summary>
    /// 怪物血量上涨
    /// </summary>
    public void EnemyHpUp()
    {
        Hp += 1;

        HpText.text = Hp.ToString();

        EnemyScale();
    }

    /// <summary>
    /// 怪物缩放
    /// </summary>
    void EnemyScale()
    {
        // The cast avoids integer division. With config HP 4, HP 6 gives ratio 1.5 and scale 1.3,
        // and HP 8 gives ratio 2 and scale 1.6. A ratio below 1 leaves the scale as it was.
        float ratio = (float)Hp / monster.Hp;

        if (ratio >= 1 && ratio < 1.5)
        {

            transform.localScale = new Vector3(1, 1, 1);
        }
        else if (ratio >= 1.5 && ratio < 2)
        {

            transform.localScale = new Vector3(1.3f, 1.3f, 1);
        }
        else if (ratio >= 2)
        {

            transform.localScale = new Vector3(1.6f, 1.6f, 1);
        }

    }

    /// <summary>
    /// 显示爆炸
    /// </summary>
    private void showBoom()
    {

        var effect = Instantiate(boom);
        effect.SetActive(true);
        // Parented under the monster's spawn point before its world position is copied, so it
        // appears where the monster was; it is removed after 2 seconds.
        effect.transform.SetParent(transform.parent, false);
        effect.transform.position = transform.position;
        Destroy(effect, 2);
    }

    private void OnChangeGameStatus(GameStatus _gameStatus)
    {
        if (_gameStatus == GameStatus.Revive)
        {
            // Revive freezes this monster and stops spawning; Relive sets speed back to
            // 1.
            speed = 0;
            EnemySpawn.Instance.GameOver();
        }
    }

    /// <summary>
    /// 监听对应检视面板编写内容
    /// </summary>
    /// <param name="_defaultExcute"></param>
    private void OnDefaultExcute(DefaultExcuteEnum _defaultExcute)
    {
        if (_defaultExcute == DefaultExcuteEnum.Relive)
        {
            // Resumes normal movement after a Relive event.
            speed = 1;
        }
    }

    private void OnDestroy()
    {
        // Removes the listeners so events no longer reach a destroyed monster.
        MEventCenter.RemoveListener<GameStatus>(MEventType.OnChangeGameStatus, OnChangeGameStatus);
        MEventCenter.RemoveListener<DefaultExcuteEnum>(MEventType.OnDefaultExcute, OnDefaultExcute);
    }
}
