/*
 * Drives a car object along a chain of path points and runs a resource-collection button for it.
 * Start caches the Animator, wires the button's click to one-key collection, hides the button, and
 * begins a once-per-second poll that shows it when enough server time has passed since the last
 * collection and a producing point exists. MoveIn walks the car through the points by chaining
 * tweens through MoveNext and ends in idle with the button shown. OnResourceCollect handles the
 * server reply: it plays fly-to-icon effects for each resource that rose, stores the new totals,
 * hides the button and resets the collection timestamp.
 */
using UnityEngine;
using System;
using DG.Tweening;
using Common.Base;
using NetProto;

public class CarController : MonoBehaviour
{
    public GameObject[] PathPoints;
    public float[] Durations;
    public GameObject IconButton;
    
    private int mNextIndex;
    private Animator mAnimator;
	// Use this for initialization
	void Start () 
    {
        mAnimator = GetComponent<Animator>();
        IconButton.GetComponent<ClickEventHandler>().callback = OnButtonClick;
        IconButton.gameObject.SetActive(false);
        CheckIconTime();
    }
    void OnDestroy()
    {
    }
    void OnButtonClick()
    {
        UIMap.OneKeyCollectResource();
    }

    void CheckIconTime()
    {
        // The button shows once more than 60 * 1000 server-time units have passed since
        // LastCollectTime. This method only ever turns the button on; it is turned off in
        // OnResourceCollect.
        if (ServerTimer.GetInstance().GetServerTime() - MapDataManager.GetInstance().LastCollectTime > 60 * 1000 && MapDataManager.GetInstance().IsHasResProducePoint())
        {
            IconButton.SetActive(true);
        }

        // Rescheduling itself makes a one-second polling loop that keeps running for as long as
        // this component is alive.
        Invoke("CheckIconTime", 1);
    }
    void OnResourceCollect(object Sender, EventArgs Pack)
    {
        //发回的消息

        msg_g2c_map_res_collect_once msg = new msg_g2c_map_res_collect_once();
        // The reply is read from the network package carried in the event args, and the cast
        // throws if Pack is any other EventArgs type.
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_res_collect_once>();

        if (msg.result == op_result.op_result_succ)
        {
            // money is read at indexes 1 to 4 for gold, wood, stone and obsidian. An effect plays
            // only when the new total beats the amount held now, for example 500 gold received
            // against 450 held.
            if ((long)msg.money[1] > PlayerManager.GetInstance().GetMoney(SourceType.Gold))
            {
                ShowAnimation(SourceType.Gold);
            }

            if ((long)msg.money[2] > PlayerManager.GetInstance().GetMoney(SourceType.Wood))
            {
                ShowAnimation(SourceType.Wood);
            }

            if ((long)msg.money[3] > PlayerManager.GetInstance().GetMoney(SourceType.Stone))
            {
                ShowAnimation(SourceType.Stone);
            }

            if ((long)msg.money[4] > PlayerManager.GetInstance().GetMoney(SourceType.Obsidian))
            {
                ShowAnimation(SourceType.Obsidian);
            }

            // The totals are stored only after the four comparisons, because comparing afterwards
            // would find no increase.
            PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.res_collect, 0);
        }

        // These steps run on success and on failure alike: the button hides, the screen lock is
        // released, and the last-collect time becomes the refreshed server time, which restarts
        // the wait checked in CheckIconTime.
        IconButton.SetActive(false);

        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();

        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
        MapDataManager.GetInstance().LastCollectTime = ServerTimer.GetInstance().GetServerTime();

        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_main_get");
    }

    void ShowAnimation(SourceType type)
    {
        string strEffName = string.Empty;
        Vector3 iconPosition = Vector3.zero;
        switch (type)
        {
            case SourceType.Gold:
                strEffName = "Prefab/UIEffect/effects_ui_getgold";
                iconPosition = MonoSceneSingleton<UIMainUpdateDatas>.GetInstance().goGold.GetComponent<RectTransform>().position;
                break;
            case SourceType.Wood:
                strEffName = "Prefab/UIEffect/effects_ui_getwood";
                iconPosition = MonoSceneSingleton<UIMainUpdateDatas>.GetInstance().goWood.GetComponent<RectTransform>().position;
                break;
            case SourceType.Stone:
                strEffName = "Prefab/UIEffect/effects_ui_getstone";
                iconPosition = MonoSceneSingleton<UIMainUpdateDatas>.GetInstance().goStone.GetComponent<RectTransform>().position;
                break;
            case SourceType.Obsidian:
                strEffName = "Prefab/UIEffect/effects_ui_getmonster_crystal";
                iconPosition = MonoSceneSingleton<UIMainUpdateDatas>.GetInstance().goMonsterCrystal.GetComponent<RectTransform>().position;
                break;
            default:
                break;
        }

        // The effect starts at the car's position converted to UI space, moves its local position
        // to the matching resource icon over 1 second, and is destroyed by the completion
        // callback.
        var effect = Instantiate(ResourceLoader.LoadResource<GameObject>(strEffName), Vector3.zero, Quaternion.identity) as GameObject;
        MonoSceneSingleton<EffectCanvasController>.GetInstance().AddEffect(effect.GetComponent<RectTransform>(), Util.GetUIPosition(transform.position, null));

        //move
        Vector3 oriPosition = Util.GetUIPosition(iconPosition, MonoSceneSingleton<UICamera>.GetInstance().GetCamera());
        var tween = effect.GetComponent<RectTransform>().DOLocalMove(oriPosition, 1).SetAutoKill(true);
        tween.OnComplete(() => OnMoveComplete(effect));
        tween.Play();

    }

    void OnMoveComplete(GameObject effect)
    {
        Destroy(effect);
    }
	// Update is called once per frame
	void Update () 
    {
	}

    private void AnimaIdleBegin()
    {
    }

    private void AnimaIdleEnd()
    {
    }

    private void AnimaWalkBegin()
    {
    }

    private void AnimaWalkEnd()
    {
    }

    private void Stop()
    {
        mAnimator.Play("idle");
    }

    public void MoveIn()
    {
        mAnimator.Play("walk");
        // Snapping to point 0 and resetting the index lets a walk restart from any earlier state.
        transform.position = PathPoints[0].transform.position;
        mNextIndex = 0;
        MoveNext();
    }

    public void MoveNext()
    {
        mNextIndex++;

        // Reaching the end switches the animator to idle and shows the collect button.
        if ( mNextIndex >= PathPoints.Length )
        {
            Stop();
            IconButton.SetActive(true);
            return;
        }
        // The leg to point n takes Durations[n - 1], so Durations needs PathPoints.Length - 1
        // entries.
        Tween tween = transform.DOMove( PathPoints[mNextIndex].transform.position, Durations[mNextIndex - 1]).Play();
        tween.OnComplete(MoveNext);
    }

    public void ShowIcon()
    {
    }

    private void MovePre()
    {
        // Walks the points in reverse. The leg back to point n uses Durations[n], the same time as
        // the forward leg between those points: going from 3 to 2 uses Durations[2], just as 2 to
        // 3 did.
        mNextIndex--;
        if ( mNextIndex < 0 )
        {
            Stop();
            return;
        }
        Tween tween = transform.DOMove( PathPoints[mNextIndex].transform.position, Durations[mNextIndex]).Play();
        tween.OnComplete(MovePre);
    }
}
