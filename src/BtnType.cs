/// <summary>
/// How a tab button of UIButtonSignal shows that it is selected.
/// </summary>
public enum BtnType
{
    /// <summary>The selected tab turns from the blue sprite to the taped one.</summary>
    BlueToSellotaped,
    /// <summary>The selected tab is taller than the others.</summary>
    HighToShort,
}
