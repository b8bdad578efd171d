/*
 * Base class for upgrade rows that holds the shared UI fields, the current Grow row and the
 * ad-upgrade flag that subclasses set.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BaseGrowElement : MonoBehaviour {

    public Text levelText;
    public Text priceText;
    public Text desText;
    public Button buyBtn;
    public GameObject coinIcon;
    public GameObject adIcon;

    [HideInInspector]
    public Grow growth;
    protected bool isADAddLevel;
    //UI图标适配
    public void UIIconAutoSize(Sprite icon, Image ima)
    {
        // Keeps the image width and derives its height from the sprite's aspect: a 100x50 sprite
        // on an 80-wide image gives a height of 40.
        Rect _rect = icon.rect;
        float ratio = _rect.height / _rect.width;
        _rect = ima.rectTransform.rect;
        _rect.height = _rect.width * ratio;
        ima.rectTransform.sizeDelta = new Vector2(_rect.width, _rect.height);
        ima.sprite = icon;
    }
}
