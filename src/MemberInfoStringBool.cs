/// <summary>
/// One key of Util.AutoSort: the name of a public field, and whether its value counts as it is
/// (larger first) or reversed (smaller first).
/// </summary>
public class MemberInfoStringBool
{
    public string fieldName;
    public bool isPositive;

    public MemberInfoStringBool(string fieldName, bool isPositive)
    {
        this.fieldName = fieldName;
        this.isPositive = isPositive;
    }
}
