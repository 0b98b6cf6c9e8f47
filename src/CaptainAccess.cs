/// <summary>
/// How a commander is obtained (the captain table's "access" column).
/// </summary>
public enum CaptainAccess
{
    /// <summary>Obtained in play; the table's obtain-way text tells how.</summary>
    Other = 0,
    /// <summary>Bought with diamonds; accessindex[0] is the price.</summary>
    Purchase = 1,
}
