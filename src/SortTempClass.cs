using System;

/// <summary>
/// An entry of Util.AutoSort: the item, its field values and the key combined from them. Entries
/// sort by the combined key, largest first.
/// </summary>
public class SortTempClass<T> : IComparable<SortTempClass<T>>
{
    public T tempT;
    public long[] numbers;
    public long sumNumber;

    public int CompareTo(SortTempClass<T> other)
    {
        return other.sumNumber.CompareTo(sumNumber);
    }
}
