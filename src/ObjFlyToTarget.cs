/*
 * Plays a burst of ten effect copies that scatter from a sender and then fly to a target, with a
 * haptic cue, through a lazily created singleton. Each copy runs its own DOTween sequence, which
 * destroys that copy's object when it ends. The optional callback is tied to the tenth copy.
 */
using Assets.Scripts.GameTools;
using MoreMountains.NiceVibrations;
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 对象飞向目标
/// </summary>
public class ObjFlyToTarget
{
    private static ObjFlyToTarget objFlyToTarget;
    public static ObjFlyToTarget instance
    {
        get
        {
            if (objFlyToTarget == null)
            {
                objFlyToTarget = new ObjFlyToTarget();
            }
            return objFlyToTarget;
        }
        private set
        {
            objFlyToTarget = value;
        }
    }

    /// <summary>
    /// 产生奖励对象
    /// </summary>
    public void SpawnEff(string name, Transform sender, Transform target, System.Action onComplete = null)
    {
        AudioController.Instance.ShakePlay(HapticTypes.gold,-1);
        GameObject go_Prefab = FileManager.GetEffect(name);//读取粒子对象 prefab
        for (int i = 0; i < 10; i++)//每次创建十个金币粒子
        {
            // Copies are parented to the last canvas in UIManager's list, so that list must hold
            // at least one entry.
            Transform canvasTransform = UIManager.instance.canvases[UIManager.instance.canvases.Count - 1];          
            GameObject go = GameObject.Instantiate(go_Prefab, sender.position, Quaternion.identity, canvasTransform); //创建一个对象
            Vector3 scatterPos = sender.position;
            // Scatter points fall within one unit of the sender on x and y, and z is kept as it
            // is.
            scatterPos.x = UnityEngine.Random.Range(scatterPos.x - 1, scatterPos.x + 1);
            scatterPos.y = UnityEngine.Random.Range(scatterPos.y - 1, scatterPos.y + 1);
            var sequence = DOTween.Sequence();
            sequence.Append(go.transform.DOMove(scatterPos, UnityEngine.Random.Range(0.5f, 0.8f)));
            sequence.Append(go.transform.DOMove(target.position, 0.5f));
            // onComplete runs when the tenth copy finishes; because scatter times are random,
            // other copies may still be moving at that moment.
            if (i == 9)
            {
                sequence.Play().OnComplete(() =>
                {
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                    GameObject.Destroy(go);
                });
            }
            else
            {
                sequence.Play().OnComplete(() =>
                {
                    GameObject.Destroy(go);
                });
            }
        }
    }
}
