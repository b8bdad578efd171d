/*
 * Runs a collectible buff as an enemy: Start picks a heading and schedules its fade-out, Update
 * moves it and flips each axis at the edges, and a Normal bullet hit broadcasts the buff and a
 * germ-death event before removing it. Every live BuffDrop listens for OnBuff, so a Type 3 buff
 * reaches EnemySpawn once per BuffDrop on screen.
 */
using Assets.Scripts.EventCenterController;
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A power-up that wanders diagonally inside fixed bounds, blinks out after its time, and applies
/// its effect when hit by a Normal bullet.
/// </summary>
public class BuffDrop : EnemyBase {
    /// <summary>
    /// Buff属性
    /// </summary>
    public Monster monster;
    /// <summary>
    /// 掉落速度
    /// </summary>
    public float Drop_Speed;
    /// <summary>
    /// 随机目的地
    /// </summary>
    private Vector3 BuffTarget;
    /// <summary>
    /// 标识是否改变x轴方向
    /// </summary>
    private float XSign;
    /// <summary>
    /// 标识是否改变y轴方向
    /// </summary>
    private float YSign;
    /// <summary>
    /// buff停留时间
    /// </summary>
    public float time;
    void Awake() {
        MEventCenter.AddListener<Buff>(MEventType.OnBuff, EnemySpeedDown);
    }
    void Start()
    {
        SetValue();
        Hp = monster.Hp;
        time = float.Parse(monster.Time);

        // Int bounds exclude the top, so Sign is 0 or 1; both axes share it, so the buff starts
        // moving only up-right or down-left.
        int Sign = Random.Range(0, 2);

        XSign = Sign > 0 ? 1 : -1;
        YSign = Sign > 0 ? 1 : -1;
        StartCoroutine("BuffShow");

    }

    void Update()
    {
        //随机的在屏幕范围内运动
        BuffTarget = new Vector3(XSign, YSign);
        transform.Translate(BuffTarget * Time.deltaTime * speed * Drop_Speed);

        //屏幕边界控制
        if (transform.localPosition.x >= 538f)
        {
            // Each edge only sets its axis's sign, so the buff bounces within local x ±538 and y
            // -1050 to 60.
            XSign = -1;
        }

        if (transform.localPosition.x <= -538f)
        {
            XSign = 1;
        }
        if (transform.localPosition.y >= 60f)
        {
            YSign = -1;
        }
        if (transform.localPosition.y <= -1050f)
        {
            YSign = 1;
        }

    }
    /// <summary>
    /// buff掉落
    /// </summary>
    /// <returns></returns>
    IEnumerator BuffShow()
    {
        // Blinking takes 0.7 s × 5 loops = 3.5 s, so with time 10 the fade starts at 7 s and the
        // object goes at about 10.5 s.
        yield return new WaitForSeconds(time - 3f);
        transform.GetComponent<Image>().DOFade(0.1f, 0.7f).SetLoops(5).OnComplete(() => {
            Destroy(gameObject);
        });
    }

    //碰撞检测
    private void OnTriggerEnter2D(Collider2D other) {
        if (other.GetComponent<BulletUp>())
        {
            if (other.GetComponent<BulletUp>().bulletType == BulletTypeEnum.Normal)//舔
            {
                if (monster.Buff == 1)
                {
                    MEventCenter.Broadcast<Buff>(MEventType.OnBuff, Buff.GetOneBuffByID(monster.Buff));
                }
                else if (monster.Buff == 2)
                {
                    Debug.Log("路径敌人死亡");
                }
                else if (monster.Buff == 3)
                {
                    Debug.Log("敌人减速50%");
                    // This object's own EnemySpeedDown also receives it, since its listener is
                    // removed only in OnDestroy.
                    MEventCenter.Broadcast<Buff>(MEventType.OnBuff, Buff.GetOneBuffByID(monster.Buff));
                }
                else if (monster.Buff == 4)
                {
                    Debug.Log("敌人加速30%");
                }
                //增加击碎病毒数量
                MEventCenter.Broadcast(MEventType.OnGermDie, monster, false);
                Die();
            }
            Destroy(other.gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D other) {
        // Only logs; the bounds in Update keep the buff on screen.
        if (other.CompareTag("BuffEdge"))
        {
            Debug.Log(transform.localPosition);
            Debug.Log("出去");
        }
    }

    /// <summary>
    /// Unlike the base Die, no death sound is played.
    /// </summary>
    public override void Die() {
        bc.enabled = false;
        Destroy(gameObject);
    }
    /// <summary>
    /// 敌人减速都是黄色buff
    /// </summary>
    /// <param name="buff">buff属性</param>
    public void EnemySpeedDown(Buff buff)
    {
        if (buff.Type == 3)
        {
            Singleton<EnemySpawn>.Instance.ShowSpeedDownSkill(buff);
        }
    }

    //取消订阅事件
    private void OnDestroy() {
        MEventCenter.RemoveListener<Buff>(MEventType.OnBuff, EnemySpeedDown);
    
    }
}
