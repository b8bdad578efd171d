/*
 * Gives a tip object three actions: clear its text and hide it, destroy it, or only hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipsHide : MonoBehaviour
{

    public void Hide() {
        this.transform.GetComponentInChildren<Text>().text = string.Empty;
        this.gameObject.SetActive(false);
    }

    public void Des(){
        Destroy(this.gameObject);
    }
    
    public void HideBuff() {
        this.gameObject.SetActive(false);
    }
}
