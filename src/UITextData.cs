/// <summary>
/// Ids of the common texts of the message boxes in the text table.
/// </summary>
public enum UITextData
{
    /// <summary>The OK button.</summary>
    OK = 10004,
    /// <summary>The cancel button.</summary>
    CANCEL = 10005,
    /// <summary>The line after the value of a message box.</summary>
    BackToBeijing = 10006,
}
