using UnityEngine;
using UnityEngine.UI;

public class EnemyBase : MonoBehaviour
{
    /// <summary>
    /// 当前文本
    /// </summary>
    public Text HpText;
    /// <summary>
    /// 当前血量
    /// </summary>
    public int Hp;
    /// <summary>
    /// 移动速度
    /// </summary>
    public float speed;
    /// <summary>
    /// 刚体组建
    /// </summary>
    public Rigidbody2D rg;
    /// <summary>
    /// 碰撞体
    /// </summary>
    public BoxCollider2D bc;
    /// <summary>
    /// 敌人类型
    /// </summary>
    public EnemyTypeEnum enemyTypeEnum;
    /// <summary>
    /// 动画组件
    /// </summary>
    public Animator an;

    /// <summary>
    /// 设置值
    /// </summary>
    public virtual void SetValue() {
        an = GetComponent<Animator>();
        bc = GetComponent<BoxCollider2D>();
        // Forced to trigger so hits arrive through OnTriggerEnter2D.
        bc.isTrigger = true;
        // Adds a new body on each call, so SetValue is meant to run once per object, from Start.
        // Zero gravity keeps the body from falling.
        rg = gameObject.AddComponent<Rigidbody2D>();
        rg.gravityScale = 0;
        speed = 1f;
    }
    /// <summary>
    /// 死亡方法
    /// </summary>
    public virtual void Die() {
        // Disabling the collider stops further trigger hits after death.
        bc.enabled = false;
        AudioController.Instance.SoundPlay(MusicNameEnum.vf_monster_die_01.ToString(), 1f);
    }
}
