/*
 * Collect button on a finished dig. CollectResource destroys the tip, then fills a collect request
 * from the player guid and MapDataManager's dig end point (depth and position) and locks the
 * screen. With no dig end point it returns before locking.
 */
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.Base;


public class DigEndTip : MonoBehaviour
{

    void Start()
    {

    }


    void Update()
    {

    }

    public void CollectResource()
    {
        // Destroy takes effect at the end of the frame, so the call below still runs.
        Destroy(gameObject);
        NetCollectResource();
    }

    private void NetCollectResource()
    {
        msg_c2g_map_dig_collect BaseData = new msg_c2g_map_dig_collect();
        msg_DigPoint digPoint = MonoSingleton<MapDataManager>.GetInstance().GetDigEndPoint();
        if (digPoint == null)
        {
            return;
        }

        BaseData.guid = Singleton<PlayerManager>.GetInstance().guid;
        BaseData.deep = (int)digPoint.dig_deep;
        BaseData.pos = digPoint.pos;


        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }
}
