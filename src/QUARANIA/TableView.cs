using UnityEngine;

namespace QUARANIA
{
    /// <summary>
    /// A vertical list whose rows come from its data source (ITableViewDataSource names it); nothing
    /// in the game fills one.
    /// </summary>
    public class TableView : MonoBehaviour
    {
    }
}
