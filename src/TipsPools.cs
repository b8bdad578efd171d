/*
 * Recycles tip message objects. Start fills a pool of inactive copies of the Tips prefab.
 * InstantiateTips takes a free copy, activates it and sets its text. A tip goes back to the pool
 * just by being deactivated.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TipsPools : Singleton<TipsPools>
{
    public GameObject Tips;
    public Transform TipsPos;
    int nowIndex;
    private List<GameObject> TipsObjs = new List<GameObject>();
    public int PoolAmount = 10;

    private void Awake() {
        Instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        InitPool();
    }

    public void InitPool() {
        for (int i = 0; i < PoolAmount; i++) {
            var obj = Instantiate(Tips);
            obj.GetComponentInChildren<Text>().text = string.Empty;
            obj.transform.SetParent(this.transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = new Vector3(1,1,1);
            obj.transform.localRotation = Quaternion.identity;
           
            obj.SetActive(false);
            TipsObjs.Add(obj);
        }
    }

    public GameObject GetTipsObject() {
        for (int i = 0; i < TipsObjs.Count; i++) {
            // The search starts at the slot after the last one handed out and wraps around.
            // Example: with 10 objects and nowIndex 8, slots 8, 9, 0, 1 and so on are checked in
            // turn.
            var findNextIndex = ((nowIndex + i) % TipsObjs.Count);
            if (!TipsObjs[findNextIndex].activeInHierarchy) {
                nowIndex = (findNextIndex + 1) % TipsObjs.Count;
                return TipsObjs[findNextIndex];
            }  
        }
        //如果池的对象不够的话 创建一个回来
        var NewGo = Instantiate(Tips);
        NewGo.GetComponentInChildren<Text>().text = string.Empty;
        NewGo.transform.SetParent(this.transform);
        NewGo.transform.localPosition = Vector3.zero;
        NewGo.transform.localScale = new Vector3(1, 1, 1);
        NewGo.transform.localRotation = Quaternion.identity;
        
        NewGo.SetActive(false);
        TipsObjs.Add(NewGo);
        return NewGo;
    }

    public void InstantiateTips(string msg) {
        GameObject tipgo = GetTipsObject();
        tipgo.SetActive(true);
        tipgo.GetComponentInChildren<Text>().text = msg;
    }
}
