/*
 * Holds one table row's values, with a separate list for each type: int, long, string, float, and
 * int, long and string arrays.
 */
using System.Collections.Generic;

/// <summary>
/// 表格一行的数据
/// </summary>
internal struct RowInfo
{
    public List<int> IntDataList;
    public List<long> LongDataList;
    public List<string> StringDataList;
    public List<float> FloatDataList;
    public List<int[]> IntArrayDataList;
    public List<long[]> LongArrayDataList;
    public List<string[]> StringArrayDataList;
}
