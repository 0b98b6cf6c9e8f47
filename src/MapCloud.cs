using UnityEngine;

/// <summary>
/// 地图云: a cloud over the world map, a child of the map named by its explore-table id. A tap asks the map to
/// offer its opening (CLICK_MAP_CLOUD), unless the guide points elsewhere.
/// </summary>
public class MapCloud : MonoBehaviour
{
    void OnMouseUpAsButton()
    {
        if (!UserGuideWhiteList.IfCanClick(gameObject))
            return;
        Messenger.Broadcast<int>(MessageEventType.CLICK_MAP_CLOUD, int.Parse(gameObject.name));
    }
}
