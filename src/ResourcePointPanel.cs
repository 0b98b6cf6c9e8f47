/*
 * Shows one map resource point: its name with level, its icon, and, depending on the building's
 * table type, either production data (type 1) or a stored amount over its limit (type 2).
 * InitPanelData stores the point and redraws it. The stored amount is estimated on the client.
 * First, the collectable total of the point's store type is summed over all own_type 4 resource
 * points from elapsed time, speed and production. That total is then spread over the own_type 4
 * storage buildings of the same store type within their capacities, and this point's share is
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Common.Tools;
using Common.Utils;
using Common.Base;
using NetProto;

public class ResourcePointPanel : MonoBehaviour
{
    /// <summary>
    /// Working state for one storage building during distribution: its capacity and the amount
    /// assigned so far, keyed by the ResPoints key.
    /// </summary>
    private struct ResourceBuilding
    {
        public int ResourceBuildingID;
        public int MaxStore;
        public int CurStore;
    }
    public Text ResourcePointName;
    public GameObject ProduceSpeedGameObject;
    public AtlasImage ProduceResourceImage;
    public Text ProduceSpeedText;
    public AtlasImage StoreResourceImage;
    public Text StoreResourceText;
    public GameObject NearEnemyGameObject;
    public Text NearEnemyCount;
    public GameObject ProduceLossGameObject;
    public Text ProduceLossText;
    public AtlasImage BuildingIcon;

    /// <summary>
    /// A blank point until InitPanelData replaces it.
    /// </summary>
    private NetProto.msg_ResPoint mResPoint = new NetProto.msg_ResPoint();
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitPanelData(NetProto.msg_ResPoint resPoint)
    {
        mResPoint = resPoint;
        InitResourcePointPanel();
    }

    public void InitResourcePointPanel()
    {
        int level = TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)mResPoint.dataid, "level");
        // The level is appended in brackets, e.g. a level 3 building reads as its name followed by
        // "(3级)".
        ResourcePointName.text = TableDataManager.GetInstance().resourseBuildingTable.GetString((int)mResPoint.dataid, "name") + string.Format("({0}级)",level);
        BuildingIcon.spriteName = TableDataManager.GetInstance().resourseBuildingTable.GetString((int)mResPoint.dataid, "icon");
        int resourceBuildingType = TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)mResPoint.dataid, "type");
        if (resourceBuildingType == 1)//产出型
        {
            int maxSpeed = TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)mResPoint.dataid, "production");
            int currentMaxSpeed = System.Convert.ToInt32(System.Math.Ceiling(System.Convert.ToDecimal(maxSpeed * mResPoint.speed)));
            // The raw speed from the point is shown, not a value scaled by the table production.
            ProduceSpeedText.text = mResPoint.speed.ToString();
            NearEnemyCount.text = mResPoint.near_enemy.ToString();
            // Loss is the percentage below the table's maximum speed, e.g. maxSpeed 100 and speed
            // 80 give 1 - 0.8 = 0.2, shown as 20%; a speed above the maximum clamps to 0%.
            int disPercent = Mathf.Clamp((int)(100 * (1.0f-((float)mResPoint.speed*1.0f/maxSpeed))),0,100);
            ProduceLossText.text = disPercent.ToString () + "%";
        }
        else if (resourceBuildingType == 2)
        {
            // Only storage buildings show the estimated stored amount over storelimitation, and
            // they hide the three production rows; other type values leave every field untouched.
            StoreResourceText.text =GetMyStoreCount().ToString() + "/" + TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)mResPoint.dataid, "storelimitation").ToString();
            ProduceSpeedGameObject.SetActive(false);
            NearEnemyGameObject.SetActive(false);
            ProduceLossGameObject.SetActive(false);
        }
    }

    //已采集量
    private int GetMyStoreCount()
    {
        int resourceBuildingType = TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)mResPoint.dataid, "type");
        int resourceType = TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)mResPoint.dataid, "storetype");
        if (resourceBuildingType == 1)//产出型
        {
            // Hours since the last settlement times speed, plus the production already settled,
            // e.g. 7,200,000 ms elapsed, speed 50 and production 30 give 2 × 50 + 30 = 130; a
            // server clock behind the settlement time yields 0. InitResourcePointPanel calls this
            // only for type 2, so this branch is not reached from there.
            ulong lastSettlementTime = MapDataManager.GetInstance().GetResPointLastSettlementTime(mResPoint.pos);
            ulong currentTime = ServerTimer.GetInstance().GetServerTime();
            if (currentTime < lastSettlementTime)
            {
                return 0;   
            }
            else
            {
                return (int)((((float)(currentTime - lastSettlementTime)) * 1.0f / 1000.0f/3600.0f) * (float)mResPoint.speed + (float)mResPoint.production);
            }
        }
        else//储存型
        {
            Dictionary<int, ResourceBuilding> dicResourceBuilding = new Dictionary<int, ResourceBuilding>();

            // Candidates are own_type 4 points that are not type 1 and share this point's
            // storetype; the final lookup uses mResPoint.pos, so this point is found only if its
            // ResPoints key equals its pos.
            foreach (var iter in MapDataManager.GetInstance().GetMapPoints().ResPoints)
            {
                if (iter.Value.Info.own_type != 4)
                {
                    continue;
                }
                int type = TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)iter.Value.Info.dataid, "type");//type为1代表产出型
                if (type == 1)
                {
                    continue;
                }
                int storeType = TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)iter.Value.Info.dataid, "storetype");
                if (resourceType != storeType)
                {
                    continue;
                }
                ResourceBuilding building = new ResourceBuilding();
                building.ResourceBuildingID = (int)iter.Value.Info.dataid;
                building.MaxStore = TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)iter.Value.Info.dataid, "storelimitation");
                building.CurStore = 0;
                dicResourceBuilding.Add(iter.Key, building);
            }

            // The pool to spread comes from all own_type 4 points of the store type, and
            // production-type points count as well.
            int canCollectResourceCount = CalculateCanCollectResourceCount(resourceType);
            bool collectOver = false;
            int count = dicResourceBuilding.Count;
            // Each pass gives every non-full building the even share, or fills it if its gap is
            // smaller. For example, 10 units over capacities 2, 5 and 10: the first pass fills the
            // first to 2 and gives 3 and 3, leaving 2; the second pass gives 1 each, ending at 2,
            // 4 and 4. The loop stops when the pool is empty, every building is full, or a pass
            // assigns nothing.
            while(canCollectResourceCount > 0 && count > 0 && !collectOver)
            {
                collectOver = true;
                // When the remainder is smaller than the building count, the even share rounds to
                // zero and buildings are filled in key order with what remains instead.
                int averageCount = (int)((canCollectResourceCount * 1.0f) / count);
                if(averageCount == 0)
                {
                    List<int> keys = new List<int>();
                    keys.AddRange(dicResourceBuilding.Keys);
                    foreach(int id in keys)
                    {
                        if(dicResourceBuilding[id].MaxStore == dicResourceBuilding[id].CurStore)
                        {
                            continue;
                        }
                        collectOver = false;
                        // The fill is capped by both the building's gap and the remaining pool,
                        // and the loop breaks once the pool is used up.
                        int fill = Mathf.Min(dicResourceBuilding[id].MaxStore - dicResourceBuilding[id].CurStore, canCollectResourceCount);
                        canCollectResourceCount -= fill;
                        // The copy is written back so the dictionary holds the new amount.
                        ResourceBuilding building1 = dicResourceBuilding[id];
                        building1.CurStore += fill;
                        dicResourceBuilding[id] = building1;
                        if (building1.CurStore == building1.MaxStore)
                        {
                            count--;
                        }
                        if (canCollectResourceCount <= 0)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    List<int> keys = new List<int>();
                    keys.AddRange(dicResourceBuilding.Keys);
                    foreach(int id in keys)
                    {
                        if (dicResourceBuilding[id].MaxStore == dicResourceBuilding[id].CurStore)
                        {
                            continue;
                        }
                        // A building with room for the full share takes it; it counts as full only
                        // if the share closes its gap exactly.
                        if (dicResourceBuilding[id].MaxStore - dicResourceBuilding[id].CurStore >= averageCount)
                        {
                            collectOver = false;
                            ResourceBuilding building1 = dicResourceBuilding[id];
                            building1.CurStore += averageCount;
                            dicResourceBuilding[id] = building1;
                            if (dicResourceBuilding[id].CurStore == dicResourceBuilding[id].MaxStore )
                            {
                                count--;
                            }
                            canCollectResourceCount -= averageCount;
                        }
                        else
                        {
                            collectOver = false;
                            // A smaller gap is filled completely and takes only that much from the
                            // pool, so the next pass's share rises for the others.
                            canCollectResourceCount -= (dicResourceBuilding[id].MaxStore - dicResourceBuilding[id].CurStore);
                            ResourceBuilding building1 = dicResourceBuilding[id];
                            building1.CurStore = building1.MaxStore;
                            dicResourceBuilding[id] = building1;
                            count--;
                        }
                    }
                }

            }
            // Returns this point's assigned share, or 0 when it was not among the candidates.
            if (dicResourceBuilding.ContainsKey(mResPoint.pos))
            {
                return dicResourceBuilding[mResPoint.pos].CurStore;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Sums each own_type 4 point of the given store type; points whose settlement time is ahead of
    /// server time add nothing.
    /// </summary>
    private int CalculateCanCollectResourceCount(int resourceType)
    {
        int canCollectResource = 0;
        ulong currentTime = ServerTimer.GetInstance().GetServerTime();
        foreach (var iter in MapDataManager.GetInstance().GetMapPoints().ResPoints)
        {
            if (iter.Value.Info.own_type != 4)
            {
                continue;
            }
            int storeType = TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)iter.Value.Info.dataid, "storetype");
            if (storeType != resourceType)
            {
                continue;
            }
            ulong lastSettlementTime = MapDataManager.GetInstance().GetResPointLastSettlementTime(iter.Value.Info.pos);
            if (currentTime >= lastSettlementTime)
            {
                // Same estimate as for a single production point; each point's amount is truncated
                // to int before being added.
                canCollectResource += (int)((((float)(currentTime - lastSettlementTime)) * 1.0f / 1000.0f/3600.0f) * (float)iter.Value.Info.speed + (float)iter.Value.Info.production);
            }
        }
        return canCollectResource;
    }

}
