/*
 * Supplies a TableView with its row count, the height of each row, and the TableViewCell for a
 * given row index.
 */
using UnityEngine;
using UnityEngine.UI;
namespace QUARANIA
{
    public interface ITableViewDataSource
    {
        int GetNumberOfRowsForTableView(TableView tableView);


        float GetHeightForRowInTableView(TableView tableView, int row);

      
        TableViewCell GetCellForRowInTableView(TableView tableView, int row);
    }
}
