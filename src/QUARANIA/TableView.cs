using System.Collections.Generic;
using UnityEngine;

namespace QUARANIA
{
    /// <summary>
    /// A vertical list whose rows come from its data source: ReloadData asks for the row count and
    /// for each row's cell and height, and stacks the cells under the list from the top.
    /// </summary>
    public class TableView : MonoBehaviour
    {
        public ITableViewDataSource dataSource;

        private List<TableViewCell> mCells = new List<TableViewCell>();

        public void ReloadData()
        {
            for (int i = 0; i < mCells.Count; i++)
            {
                if (mCells[i] != null)
                {
                    Destroy(mCells[i].gameObject);
                }
            }
            mCells.Clear();
            if (dataSource == null)
            {
                return;
            }
            float y = 0f;
            int rows = dataSource.GetNumberOfRowsForTableView(this);
            for (int row = 0; row < rows; row++)
            {
                TableViewCell cell = dataSource.GetCellForRowInTableView(this, row);
                float height = dataSource.GetHeightForRowInTableView(this, row);
                cell.transform.SetParent(transform, false);
                cell.transform.localPosition = new Vector3(0f, -y, 0f);
                y += height;
                mCells.Add(cell);
            }
        }
    }
}
