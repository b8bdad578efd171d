/*
 * Drives a boss that descends, then patrols left and right while it keeps summoning minions paid
 * for from its own health. Start reads health from the monster data and starts both movement and
 * the summoning coroutine. Health falls when a summon is paid for and when a Normal bullet hits,
 * and whichever path reaches zero calls Die. Listeners added in Awake freeze the boss on Revive
 * and restart it on Relive; OnDestroy removes them.
 */
using Assets.Scripts.EventCenterController;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BossDrop : EnemyBase
{
    /// <summary>
    /// 怪物Excel
    /// </summary>
    public Monster monster;
    /// <summary>
    /// Boss的死亡爆炸Prafab
    /// </summary>
    GameObject boom;
    /// <summary>
    /// BossID  
    /// </summary>
    public int BossWellenID;
    private void Awake()
    {
        //注册事件
        MEventCenter.AddListener<GameStatus>(MEventType.OnChangeGameStatus, OnChangeGameStatus);
        MEventCenter.AddListener<DefaultExcuteEnum>(MEventType.OnDefaultExcute, OnDefaultExcute);
    }
    void Start()
    {
        SetValue();
        Hp = monster.Hp;
        HpText = transform.GetComponentInChildren<Text>();
        HpText.text = monster.Hp.ToString();

        boom = FileManager.GetEffect(ObjNameEnum.Bossexplosion_Name);

        //Boss开始移动
        BossStartMove();
    }
    /// <summary>
    /// Boss移动方法
    /// </summary>
    void BossStartMove()
    {
        // Started by name so the string-based StopCoroutine calls in Die and OnChangeGameStatus
        // can stop it.
        StartCoroutine("CallBoss");//召唤怪物

        //从上往下移动
        transform.DOLocalMoveY(-550, 5).OnComplete(() =>
        {
            LeftMove();
        });
    }

    void LeftMove()
    {
        // LeftMove and RightMove chain each other through OnComplete, so the boss swings between
        // local x -230 and 230, 4 s per leg, until DOKill stops it.
        transform.DOLocalMoveX(-230, 4).OnComplete(RightMove);
    }
    void RightMove()
    {
        transform.DOLocalMoveX(230, 4).OnComplete(LeftMove);
    }
    /// <summary>
    /// Boss召唤怪物的协程
    /// </summary>
    /// <returns></returns>
    IEnumerator CallBoss()
    {

        while (Hp >= 0)
        {
            Debug.Log("BossId:" + monster.ID + " name:" + transform.name);
            //召唤间隔
            yield return new WaitForSeconds(Random.Range(float.Parse(monster.CallTime[0]), float.Parse(monster.CallTime[1])));
            //召唤怪物Id
            int monID= monster.CallBoss[Random.Range(0, monster.CallBoss.Length)];
            Monster.GetMonPreByID(monID);
            Debug.Log("召唤出来的小怪的资源名: " + monster);
            //播放召唤动画
            an.SetTrigger("IsCreate");
            //召唤出怪物
            Singleton<EnemySpawn>.Instance.InstantiateOneEnemy(
                Monster.GetMonsterObjByID(monID), Wellen.GetEnemy_Drop(BossWellenID), this.transform,0);


            // A summon costs the boss the minion's full Hp: a 100 Hp boss summoning a 30 Hp minion
            // drops to 70, and with a 120 Hp minion it falls to -20, dies and ends the loop.
            Hp = Hp - Monster.GetMonsterObjByID(monID).Hp;
            if (Hp <= 0)
            {
                Die();
                yield break;
            }
            HpText.text = Hp.ToString();
        }
    }

    //碰撞检测
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<BulletUp>())
        {
            BulletUp Bullet = other.GetComponent<BulletUp>();
            if (Bullet.bulletType == BulletTypeEnum.Normal)//舔
            {
                //实际扣除的血量
                int dealtHp = 0;
                //扣除了血量大于剩余血量的时候
                if (Hp - Bullet.Atk <= 0)
                {
                    // dealtHp is the damage capped at the remaining Hp: with Hp 5 and Atk 8 it is
                    // 5, so the level count drops by 5 while Hp becomes -3 and coins still get 8.
                    dealtHp = Hp;
                }
                else
                {
                    dealtHp = Bullet.Atk;
                }
                //扣除血量
                Hp -= Bullet.Atk;
                //结算用的金币数
                CurrentLevelData.instance.AddCurrentLevelGetCoin(Bullet.Atk.ToString());
                //刷新关卡剩余怪物数
                CurrentLevelData.instance.curGermCount -= dealtHp;

                HpText.text = Hp.ToString();

                if (Hp <= 0)
                {
                    Die();
                }
                // Progress listeners hear about every Normal hit, the killing one included.
                MEventCenter.Broadcast(MEventType.OnLevelProgressChanged);
            }
            // Any BulletUp is destroyed on contact, even one that is not Normal and did no damage.
            Destroy(other.gameObject);
        }
    }
    /// <summary>
    /// boom动画
    /// </summary>
    private void showBoom()
    {
        GameObject effect = Instantiate(boom);
        effect.SetActive(true);
        // Parenting to the boss's parent keeps the effect alive after the boss is destroyed 0.5 s
        // later; the world position is set after SetParent.
        effect.transform.SetParent(transform.parent, false);
        effect.transform.position = transform.position;
        Destroy(effect, 2);
    }

    //boss死亡
    public override void Die()
    {
        // The base disables the collider, so bullets reaching the boss during its 0.5 s death
        // delay no longer register, and plays the death sound.
        base.Die();
        // A boss killed by bullets lives on for 0.5 s; it must not summon in that time.
        StopCoroutine("CallBoss");
        //抖动
        ShakeEffect.Instance.EnableShake_Small(GameObject.Find("NeedlePool").transform);
        //播放boss死亡时的震动
        AudioController.Instance.ShakePlay(HapticTypes.VIBRATE, -1);
        HpText.text = string.Empty;
        //动画播放
        an.SetTrigger("IsDead");
        showBoom();//创建爆炸图片
        Destroy(gameObject, 0.5f);

    }

    /// <summary>
    /// 游戏状态改变,不同游戏状态不同处理
    /// </summary>
    void OnChangeGameStatus(GameStatus _gameStatus)
    {

        // The boss stays frozen, neither moving nor summoning, until a Relive event restarts it.
        if (_gameStatus == GameStatus.Revive)
        {
            //设置为静止
            speed = 0;
            // The descent or patrol stops here; Relive starts it again from where the boss is.
            transform.DOKill();
            //关闭Boss的召唤坐标的协程
            StopCoroutine("CallBoss");
            //游戏结束后所有的针打到的怪物都死了

            Singleton<EnemySpawn>.Instance.GameOver();
        }
    }

    /// <summary>
    /// 游戏默认执行
    /// </summary>
    void OnDefaultExcute(DefaultExcuteEnum _defaultExcute)
    {
        if (_defaultExcute == DefaultExcuteEnum.Relive)//复活
        {
            //将敌人恢复速度为1
            speed = 1;
            //如果是boss，开始移动
            if (monster.Type == (int)EnemyTypeEnum.Boss)
            {
                // The descent tween is rebuilt, so a boss that was already patrolling first slides
                // to local y -550 over 5 s, and summoning restarts with a fresh wait.
                BossStartMove();
            }
        }
    }

    //当物体销毁的时候取消订阅消息
    private void OnDestroy()
    {
        MEventCenter.RemoveListener<GameStatus>(MEventType.OnChangeGameStatus, OnChangeGameStatus);
        MEventCenter.RemoveListener<DefaultExcuteEnum>(MEventType.OnDefaultExcute, OnDefaultExcute);
    }
}
