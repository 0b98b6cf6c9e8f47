using UnityEngine;
using System;

//更新UI的脚本
public class UIUpdate : MonoBehaviour
{
    /// <summary>
    /// 刷新界面UI
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="pk"></param>
    public virtual void UpDateUIData(System.Object sender, System.EventArgs pk)
    {
    
    }
    // Use this for initialization
    void Start()
    {

    }
    
    // Update is called once per frame
    void Update()
    {
    
    }
}
