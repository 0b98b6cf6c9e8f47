/*
 * Flies a point in two tweens. The first goes to a UI position taken from a world point raised 500
 * on Y; the second goes to the target's world position. At the end it raises the controller's
 * destroyNum, destroys itself and broadcasts its carried value.
 */
using UnityEngine;
using DG.Tweening;
using Common.Base;

public class FlyingExpPoint : MonoBehaviour {

    private GameObject mGameObjectHandle;
    private Vector3 middleVec;//中间的一个过度点
    private GameObject mFlyingTarget;//终点
    private int carryValue;
    // Use this for initialization
    void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {
    
	}

    public void SetTarget(Vector3 vector3,GameObject mTarget,int v)
    {
        //为了抬高飞行路径,所以在这儿加了500 
        Vector3 vector = vector3;
        vector.y = vector.y + 500f;

        //游戏对象处理,使位置变化满足UI在一个Canvas下 的.比如说有的怪物会有200,500,1500型的UI 
        mGameObjectHandle = GameObject.Find("GameObjectHandle");
        middleVec = Util.GetAttachmentUIPosition(vector, 0f, mGameObjectHandle);
        transform.DOLocalMove(middleVec, 0.5f).OnComplete(SecondMove);
        // The target and value are stored after the first leg starts. That leg only completes 0.5
        // s later, so SecondMove and Complete still see both values.
        mFlyingTarget = mTarget;
        carryValue = v;
    }
    void SecondMove()
    {
        transform.DOMove(mFlyingTarget.transform.position, 1f).OnComplete(Complete);
    }
    void Complete()
    {
        MonoSceneSingleton<FlyingExpPointControler>.GetInstance().destroyNum++;
        Destroy(this.gameObject);
        Messenger.Broadcast<int>("FlYING_EXP_POINT_DESTROY", this.carryValue);
    }
}
