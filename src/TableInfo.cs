/*
 * Loads one comma-separated table from Resources on first use and answers typed lookups by row ID
 * and column name. The first three non-empty lines hold a size line, the column names and the
 * column types; every later line is a row whose first field is its ID. Each row keeps its values
 * in separate lists per type. ColumnIndices maps a column name to its position inside the list for
 * its type, worked out from the first data row. Every getter loads lazily, returns a default when
 * nothing is loaded, and reads through that index.
 */
using System;
using System.Collections.Generic;
using Common.Base;
using UnityEngine;

//表格头部行名索引
public class TableInfo
{
    /// <summary>
    /// Returns the per-type list position that AddColumnIndex stored for the name; DataType is not
    /// consulted, and an unknown name makes the Dictionary indexer throw KeyNotFoundException.
    /// </summary>
    private int GetColumnIndex(string tempColumnName, string DataType)
    {
        return ColumnIndices[tempColumnName];
    }

    /// <summary>
    /// Each getter records its ID and column before loading, so that a failed load's log in
    /// InitTable(string) names the lookup that triggered it.
    /// </summary>
    private string mCurId;
    private string mCurColumnName;
    private string TableName;
    /// <summary>
    /// Both arrays are indexed by raw column position, where position 0 is the ID column.
    /// </summary>
    private string[] ColumnDataType;
    private string[] ColumnName;

    /**GetString 根据ID 与列名 获取 String 类型的值<br />
		 * @param ID 行ID
		 * @param columnName 列名
		 * @return
		 * 
		 */
    public string GetString(int ID, string columnName)
    {
        mCurId = ID.ToString();
        mCurColumnName = columnName.ToString();
        // An empty table triggers a load. If the table is still empty afterwards (missing resource
        // or load error), the getter returns its default: null here, -1 for numbers, and an empty
        // array for arrays.
        if (TableDatas.Count == 0)
        {
            InitTable(TableName);
        }
        if (TableDatas.Count == 0)
        {
            return null;
        }
        // The index counts only string columns: with columns ID, name and desc, both STRING, desc
        // maps to 1.
        int Index = GetColumnIndex(columnName, "STRING");
        if (Index < 0 || Index > TableDatas[ID].StringDataList.Count)
        {
            return null;
        }

        // TableDatas[ID] throws KeyNotFoundException for an ID not in the table; HasId checks
        // without throwing.
        return TableDatas[ID].StringDataList[Index];
    }

    /**GetInt 根据ID 与列名 获取 Int 类型的值<br />
		 * @param ID 行ID
		 * @param columnName 列名
		 * @return
		 * 
		 */
    public int GetInt(int ID, string columnName)
    {
        mCurId = ID.ToString();
        mCurColumnName = columnName.ToString();
        if (TableDatas.Count == 0)
        {
            InitTable(TableName);
        }
        if (TableDatas.Count == 0)
        {
            // A stored -1 cannot be told apart from this default.
            return -1;
        }
        int Index = GetColumnIndex(columnName, "INT");
        if (Index < 0 || Index > TableDatas[ID].IntDataList.Count)
        {
            return -1;
        }
        return TableDatas[ID].IntDataList[Index];
    }

    /**GetLong 根据ID 与列名 获取 Long 类型的值<br />
		 * @param ID 行ID
		 * @param columnName 列名
		 * @return
		 * 
		 */
    public long GetLong(int ID, string columnName)
    {
        mCurId = ID.ToString();
        mCurColumnName = columnName.ToString();
        if (TableDatas.Count == 0)
        {
            InitTable(TableName);
        }
        if (TableDatas.Count == 0)
        {
            return -1;
        }
        int Index = GetColumnIndex(columnName, "LONG");
        if (Index < 0 || Index > TableDatas[ID].LongDataList.Count)
        {
            return -1;
        }
        return TableDatas[ID].LongDataList[Index];
    }

    /**GetFloat 根据ID 与列名 获取 Float 类型的值<br />
		 * @param ID 行ID
		 * @param columnName 列名
		 * @return
		 * 
		 */
    public float GetFloat(int ID, string columnName)
    {
        mCurId = ID.ToString();
        mCurColumnName = columnName.ToString();
        if (TableDatas.Count == 0)
        {
            InitTable(TableName);
        }
        if (TableDatas.Count == 0)
        {
            return -1;
        }
        int Index = GetColumnIndex(columnName, "FLOAT");
        if (Index < 0 || Index > TableDatas[ID].FloatDataList.Count)
        {
            return -1;
        }
        return TableDatas[ID].FloatDataList[Index];
    }

    /**GetIntArray 根据ID 与列名 获取 Int数组 类型的值<br />
		 * @param ID 行ID
		 * @param columnName 列名
		 * @return
		 * 
		 */
    public int[] GetIntArray(int ID, string columnName)
    {
        mCurId = ID.ToString();
        mCurColumnName = columnName.ToString();
        if (TableDatas.Count == 0)
        {
            InitTable(TableName);
        }
        if (TableDatas.Count == 0)
        {
            // Array getters return a fresh empty array rather than null.
            return new int[0];
        }
        int Index = GetColumnIndex(columnName, "STRING_INT");
        if (Index < 0 || Index > TableDatas[ID].IntArrayDataList.Count)
        {
            return new int[0];
        }
        return TableDatas[ID].IntArrayDataList[Index];
    }
    /**GetStringArray 根据ID 与列名 获取 String数组 类型的值<br />
		 * @param ID 行ID
		 * @param columnName 列名
		 * @return
		 * 
		 */
    public string[] GetStringArray(int ID, string columnName)
    {
        mCurId = ID.ToString();
        mCurColumnName = columnName.ToString();
        if (TableDatas.Count == 0)
        {
            InitTable(TableName);
        }
        if (TableDatas.Count == 0)
        {
            return new string[0];
        }
        int Index = GetColumnIndex(columnName, "STRING_ARRAY");
        if (Index < 0 || Index > TableDatas[ID].StringArrayDataList.Count)
        {
            return new string[0];
        }
        return TableDatas[ID].StringArrayDataList[Index];
    }

    public List<int> GetIDList()
    {
        if (TableDatas.Count == 0)
        {
            InitTable(TableName);
        }
        // Returns the internal list itself, in file row order, so a caller that changes it changes
        // the table's list.
        return mIDs;
    }

    public bool HasId(int id)
    {
        if (TableDatas.Count == 0)
        {
            InitTable(TableName);
        }
        
        return TableDatas.ContainsKey(id);
    }

    /// <summary>
    /// Row IDs in the order they were read; GetIDList hands out this list.
    /// </summary>
    private List<int> mIDs = new List<int>();
    //存储数据Key：ID,Value:一行的数据
    private Dictionary<int, RowInfo> TableDatas = new Dictionary<int, RowInfo>();
    //列名索引 Key:列名,Value:列的索引
    private Dictionary<string, int> ColumnIndices = new Dictionary<string, int>();

    public TableInfo(string tempTableName)
    {
        // Only the name is stored; nothing is read until the first lookup.
        TableName = tempTableName;
    }
    /// <summary>
    /// Replaces TableName, then loads. Any exception during loading, including a bad language
    /// setting or a duplicate ID or column, is logged with the table name and the last requested ID
    /// and column instead of propagating.
    /// </summary>
    public void InitTable(string tableName)
    {
        TableName = tableName;
        try
        {
            InitTable();
        }
        catch(Exception e)
        {
            GLogger.LogError(string.Format("配表有错误 表名:{0}\n ID:{1}\n columnName：{2}\n err msg:{3}",TableName,mCurId,mCurColumnName,e.Message));
        }

    }

    private void InitTable()
    {
        // An already loaded table is never reloaded, so calling InitTable with another name
        // changes TableName but keeps the old rows.
        if (TableDatas.Count > 0)
        {
            return;
        }
        string lang = "zh-cn";
        // The language comes from the PlayerPrefs key "language". Enum.Parse throws on a missing
        // or unknown value, and languages other than the two handled keep the zh-cn folder.
        ELanguage lan = (ELanguage)Enum.Parse(typeof(ELanguage), PlayerPrefs.GetString("language"));
        switch (lan)
        {
            case ELanguage.CHINESE:
                lang = "zh-cn";
                break;
            case ELanguage.ENGLISH:
                lang = "en";
                break;
        }
        //加载资源
        String resPath = "Tables/" + lang + "/" + TableName;
        // The table named RawText is read from RawText/<lang>/ instead of Tables/<lang>/.
        if (string.Compare(TableName, "RawText") == 0)
        {
            resPath = "RawText/" + lang + "/" + TableName;
        }
        TextAsset data = Util.LoadResource<TextAsset>(resPath);
        if (data == null)
        {
            // A missing resource leaves the table empty, which the getters report with their
            // defaults.
            return;
        }
        string oriContent = data.text;

        // Splitting on both CR and LF with empty entries removed handles either line ending and
        // drops blank lines, so lines[0], [1] and [2] are the first three non-blank lines.
        string[] lines = oriContent.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

        //获得表格实际大小
        string ColumnNumLine = lines[0];
        // The size line is checked but not used further; a file with fewer than three lines makes
        // these indexings throw, which the outer catch logs.
        if (ColumnNumLine == null) return;

        //索引头
        string ColumnNameLine = lines[1];
        if (ColumnNameLine == null) return;

        ColumnName = ColumnNameLine.Split(',');

        string DataTypeLine = lines[2];
        if (DataTypeLine == null) return;

        ColumnDataType = DataTypeLine.Split(',');

        int ID = -1;
        string RowID = null;

        for (int Row = 3; Row < lines.Length; Row++)
        {
            RowInfo tempRowInfo;
            tempRowInfo.IntDataList = new List<int>();
            tempRowInfo.LongDataList = new List<long>();
            tempRowInfo.FloatDataList = new List<float>();
            tempRowInfo.StringDataList = new List<string>();
            tempRowInfo.IntArrayDataList = new List<int[]>();
            tempRowInfo.LongArrayDataList = new List<long[]>();
            tempRowInfo.StringArrayDataList = new List<string[]>();
            RowID = lines[Row];

            string[] RowData = RowID.Split(',');

            // Field 0 is the row ID and is not stored in any type list, which is why the column
            // loop starts at 1 and reads the type at the same position in ColumnDataType.
            ID = int.Parse(RowData[0]);
            for (int tep = 1; tep < RowData.Length; tep++)
            {
                // Types are upper-cased first, so header types are case-insensitive; a type not
                // listed here stores nothing for that field.
                switch (ColumnDataType[tep].ToUpper())
                {
                    case "INT":
                    case "INT8":
                    case "INT16":
                    case "UINT8":
                    case "UINT16":
                    case "INT32":
                    case "UINT32":
                        try
                        {
                            // A field that fails to parse is logged and skipped, so that row's
                            // list is one entry shorter than other rows' lists.
                            tempRowInfo.IntDataList.Add(int.Parse(RowData[tep]));
                        }
                        catch (Exception e)
                        {
                            Common.Base.GLogger.LogErrInfo("table", e.Message);
                            Common.Base.GLogger.LogErrInfo("table", TableName + RowID + RowData[tep]);
                        }

                        break;
                    case "INT64":
                        try
                        {
                            tempRowInfo.LongDataList.Add(long.Parse(RowData[tep]));
                        }
                        catch (Exception ex)
                        {
                            Common.Base.GLogger.LogErrInfo("table", ex.Message);
                            Common.Base.GLogger.LogErrInfo("table", TableName + RowID + RowData[tep]);
                        }
                        break;
                    case "FLOAT":
                        try
                        {
                            // With the invariant culture, "1.5" parses the same on devices whose
                            // locale uses a comma as the decimal separator.
                            tempRowInfo.FloatDataList.Add(float.Parse(RowData[tep], System.Globalization.CultureInfo.InvariantCulture));
                        }
                        catch (Exception ex)
                        {
                            Common.Base.GLogger.LogErrInfo("table", ex.Message);
                            Common.Base.GLogger.LogErrInfo("table", TableName + RowID + RowData[tep]);
                        }
                        break;
                    case "STRING_INT":
                    case "STRING_INT8":
                    case "STRING_INT16":
                    case "STRING_INT32":
                        // Array fields use | between elements, so "1|2|3" becomes {1,2,3}; one
                        // non-numeric element drops the whole array.
                        string[] arry = RowData[tep].Split('|');
                        try
                        {
                            int[] str = Array.ConvertAll(arry, (s => int.Parse(s)));
                            tempRowInfo.IntArrayDataList.Add(str);
                        }
                        catch (Exception ex)
                        {
                            Common.Base.GLogger.LogErrInfo("table", ex.Message);
                            Common.Base.GLogger.LogErrInfo("table", TableName + RowID + RowData[tep]);
                        }

                        break;
                    case "STRING_LONG":
                        string[] arr2 = RowData[tep].Split('|');
                        try
                        {
                            long[] data2 = Array.ConvertAll(arr2, s => long.Parse(s));
                            tempRowInfo.LongArrayDataList.Add(data2);
                        }
                        catch (Exception ex)
                        {
                            Common.Base.GLogger.LogErrInfo(string.Empty, ex);
                            Common.Base.GLogger.LogErrInfo("table", TableName + RowID + RowData[tep]);
                        }
                        
                        break;
                    case "STRING":
                    case "string":
                        // Commas separate fields, so a backtick stands for a comma inside a text
                        // field: "a`b" is stored as "a,b".
                        tempRowInfo.StringDataList.Add(RowData[tep].Replace('`', ','));
                        break;
                    case "STRING_ARRAY":
                        string[] strArray = RowData[tep].Split('|');
                     
                        for (int i = 0; i < strArray.Length; i++)
                        {
                            strArray[i] = strArray[i].Replace('`', ',');
                        }
                        try
                        {
                            tempRowInfo.StringArrayDataList.Add(strArray);
                        }
                        catch (Exception ex)
                        {
                            Common.Base.GLogger.LogErrInfo(string.Empty, ex);
                            Common.Base.GLogger.LogErrInfo("table", TableName + RowID + RowData[tep]);
                        }
                       
                        break;
                }
                // Column indices come from the first data row only, taken right after each value
                // is added, so later rows are read through positions fixed by that row.
                if (Row == 3)
                {
                    AddColumnIndex(tep, tempRowInfo);
                }
            }

            // A duplicate ID is logged, then Dictionary.Add throws, which ends the load; mIDs
            // already holds the ID, and rows read before it stay loaded.
            if (TableDatas.ContainsKey(ID))
            {
                Common.Base.GLogger.LogErrInfo("TableInfo", "ColumnIndices already ContainsKey1111:" + ID + " in " + TableName + " table");
            }
            mIDs.Add(ID);
            TableDatas.Add(ID, tempRowInfo);
        }
    }

    /// <summary>
    /// Stores a column's position within its type's list as that list's count minus one, taken just
    /// after the column's value was added. For columns ID, name STRING, hp INT, atk INT, name maps
    /// to 0, hp to 0 and atk to 1.
    /// </summary>
    private void AddColumnIndex(int Index, RowInfo tempRowInfo)
    {
        int index = 0;
        switch (ColumnDataType[Index].ToUpper())
        {
            case "INT":
            case "INT8":
            case "INT16":
            case "UINT8":
            case "UINT16":
            case "INT32":
            case "UINT32":
                index = tempRowInfo.IntDataList.Count - 1;
                break;
            case "INT64":
                index = tempRowInfo.LongDataList.Count - 1;
                break;
            case "FLOAT":
                index = tempRowInfo.FloatDataList.Count - 1;
                break;
            case "STRING_INT":
            case "STRING_INT8":
            case "STRING_INT16":
            case "STRING_INT32":
                index = tempRowInfo.IntArrayDataList.Count - 1;
                break;
            case "STRING":
                index = tempRowInfo.StringDataList.Count - 1;
                break;
            case "STRING_ARRAY":
                index = tempRowInfo.StringArrayDataList.Count - 1;
                break;
        }
        // A repeated column name is logged, and the following Add throws, which ends the load.
        if (ColumnIndices.ContainsKey(ColumnName[Index]))
        {
            Common.Base.GLogger.LogErrInfo("TableInfo", "ColumnIndices already ContainsKey:" + ColumnName[Index] + " in " + TableName + " table");
        }
        ColumnIndices.Add(ColumnName[Index], index);
    }
}
