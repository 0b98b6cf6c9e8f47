using UnityEngine;

namespace QUARANIA
{
    /// <summary>
    /// A row of a TableView; its data source fills it.
    /// </summary>
    public class TableViewCell : MonoBehaviour
    {
    }
}
