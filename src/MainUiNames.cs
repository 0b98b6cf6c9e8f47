/// <summary>
/// Explicit values 0 to 6 keep each number fixed even if members are reordered.
/// </summary>
public enum MainUiNames
{
    LeftSideButtonGroup = 0,
    BtBuild = 1,
    BtMap = 2,
    BtTalk = 3,
    BtRightTip = 4,
    BtLeftTip = 5,
    BtnTaskFront = 6
}
