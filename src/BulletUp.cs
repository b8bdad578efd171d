/*
 * Moves a fired bullet upward along its own up axis, plays the shoot sound whenever enabled, and
 * destroys itself five seconds after Start.
 */
using UnityEngine;

public class BulletUp : MonoBehaviour {
    /// <summary>
    /// 伤害
    /// </summary>
    public int Atk;
    /// <summary>
    /// 速度
    /// </summary>
    private float speed;
    public BulletTypeEnum bulletType;

    private float t;


    // Use this for initialization
    void Start () {

        // The trigger name is this object's tag, so each bullet prefab's tag picks its animation.
        this.gameObject.GetComponent<Animator>().SetTrigger(this.transform.tag);

        speed = 10f;
        Atk=int.Parse( CurrentLevelData.instance.curNeedleGrow.Value);
       
        Destroy(this.gameObject, 5);
    }

    private void OnEnable() {
        AudioController.Instance.SoundPlay(MusicNameEnum.vf_player_shoot_normal_01.ToString());
    }


    // Update is called once per frame
    void Update () {
        t += Time.deltaTime;
        if (t > 0.15)
        {
            this.transform.Translate(Vector3.up * Time.deltaTime * speed);
        }
    }
    
}
