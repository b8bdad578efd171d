/*
 * Drives one launcher in a row. A click fires its own bullet. Dragging it onto another launcher
 * during a fight fires a combined bullet from the target's position. Start caches the resting
 * local position and parent, a "Parent"-tagged transform to hold the launcher while dragged, and a
 * "BulletPool"-tagged transform for spawned bullets. Every drop, merged or not, returns the
 * launcher to its cached parent and position and turns raycasting back on.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NeedleMove : MonoBehaviour,  IBeginDragHandler,IPointerClickHandler, IDragHandler, IEndDragHandler, IPointerDownHandler,IPointerUpHandler
{
    public GameObject needleSkillEff;
    private Vector3 offset;
    private Vector3 startPos;
    private Transform DragParent;
    private Transform BulletParent;

    private Transform TopParent;
    public string[] bullet;

    /// <summary>
    /// 针类型
    /// </summary>
    public PlayerTypeEnum playerTypeEnum;
    public Animator an;
    void Start () {
        // Needs a child named "body" with an Animator. Other launchers fire this field's trigger
        // when something is dropped on them, so it must be set before any drop.
        an = transform.Find("body").GetComponent<Animator>();

        startPos = this.transform.localPosition;
        this.DragParent = this.transform.parent;
        this.TopParent = GameObject.FindWithTag("Parent").transform;
        this.BulletParent = GameObject.FindWithTag("BulletPool").transform;

        // The launcher's bullet name is the BulletTypeEnum name at the same integer position as
        // its playerTypeEnum. Example: a launcher type with value 0 fires the first BulletTypeEnum
        // name.
        bullet = System.Enum.GetNames(typeof(BulletTypeEnum));
    }

    bool isPress;
    float PressTime;
    public void OnPointerDown(PointerEventData eventData)
    {
        isPress = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPress = false;
        PressTime = 0;
    }

    void Update()
    {
    }


    // 单击发射
    public void OnPointerClick(PointerEventData eventData)
    {
        InstantiateBullet(bullet[(int)playerTypeEnum], this.transform);
        an.SetTrigger("IsShoot");
      
    
        AudioController.Instance.ShakePlay();
    }
   
 
 
    #region 拖动合成相关

    public void OnBeginDrag(PointerEventData eventData)
    {
        // With raycasts off on the dragged image, the pointer raycast at drop time can hit the
        // launcher underneath instead of the one being dragged.
        this.transform.GetComponent<Image>().raycastTarget = false;
        
    }
    
    public void OnDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // This is null when nothing that takes raycasts is under the pointer.
        GameObject dropzone = eventData.pointerCurrentRaycast.gameObject;
        // Merging works only while fighting and the drop lands on another launcher; any other drop
        // just snaps back.
        if ((Singleton<GameManager>.Instance.gameStatus == GameStatus.Fightting) && dropzone != null && dropzone.GetComponent<NeedleMove>()!=null)
        {
            NeedleMove targetNeedle = dropzone.GetComponent<NeedleMove>();
          
            this.transform.SetParent(this.DragParent);
            this.transform.localPosition = startPos;
          
            targetNeedle.an.SetTrigger("IsShoot");
           
            
            AudioController.Instance.ShakePlay();

            //以下阐述的贼简单明了
            if (this.playerTypeEnum == PlayerTypeEnum.blue && targetNeedle.playerTypeEnum == PlayerTypeEnum.red)
            {
                InstantiateBullet(bullet[(int)BulletTypeEnum.player_bullet_redblue01], dropzone.transform);
            }
            if (this.playerTypeEnum == PlayerTypeEnum.red && targetNeedle.playerTypeEnum == PlayerTypeEnum.blue)
            {
                InstantiateBullet(bullet[(int)BulletTypeEnum.player_bullet_redblue01], dropzone.transform);
            }
            if (this.playerTypeEnum == PlayerTypeEnum.blue && targetNeedle.playerTypeEnum == PlayerTypeEnum.yellow)
            {
                InstantiateBullet(bullet[(int)BulletTypeEnum.player_bullet_yellowblue01], dropzone.transform);
            }
            if (this.playerTypeEnum == PlayerTypeEnum.yellow && targetNeedle.playerTypeEnum == PlayerTypeEnum.blue)
            {
                InstantiateBullet(bullet[(int)BulletTypeEnum.player_bullet_yellowblue01], dropzone.transform);
            }
            if (this.playerTypeEnum == PlayerTypeEnum.yellow && targetNeedle.playerTypeEnum == PlayerTypeEnum.red)
            {
                InstantiateBullet(bullet[(int)BulletTypeEnum.player_bullet_yellowred01], dropzone.transform);
            }
            if (this.playerTypeEnum == PlayerTypeEnum.red && targetNeedle.playerTypeEnum == PlayerTypeEnum.yellow)
            {
                InstantiateBullet(bullet[(int)BulletTypeEnum.player_bullet_yellowred01], dropzone.transform);
            }
        }
        else
        {
            this.transform.SetParent(this.DragParent);
            this.transform.localPosition = startPos;
        }
        this.transform.GetComponent<Image>().raycastTarget = true;
    }

    /// <summary>
    /// /实例化子弹
    /// </summary>
    /// <param name="name">子弹名字</param>
    /// <param name="_trans">父级</param>
    public void InstantiateBullet(string name, Transform _trans = null)
    {
        // With no transform given, nothing is spawned. Otherwise the bullet goes under the pool
        // parent, half a unit above the given transform, at unit scale.
        if (_trans != null)
        {
          
            var go = Instantiate(FileManager.GetBulletPrefab(name));
            go.transform.SetParent(this.BulletParent);
            go.transform.position = _trans.position + new Vector3(0, 0.5f, 0);
            go.transform.localScale = new Vector3(1, 1, 1);
            // Adding BulletUp to the active bullet runs its OnEnable at once, which plays the
            // shoot sound. Its Start then sets speed, damage and lifetime.
            go.AddComponent<BulletUp>();
        }
    }
  

    private void SetDraggedPosition(PointerEventData eventData)
    {
        {
            // Follows Input.mousePosition rather than eventData.position, placing the launcher 10
            // units in front of the main camera. It is then moved from its row onto the
            // "Parent"-tagged transform.
            var rt = Input.mousePosition;
            rt.z = 10f;
            this.transform.position = Camera.main.ScreenToWorldPoint(rt);
            this.transform.SetParent(this.TopParent);
        }
    }
    #endregion
}
