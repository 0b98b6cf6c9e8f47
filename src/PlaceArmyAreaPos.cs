public enum PlaceArmyAreaPos
{
    /// <summary>
    /// 左上
    /// </summary>
    UP_LEFT,

    /// <summary>
    /// 上中
    /// </summary>
    UP_MIDDLE,

    /// <summary>
    /// 右上
    /// </summary>
    UP_RIGHT,

    /// <summary>
    /// The twelve edge positions 0–11 run clockwise around the matrix from UP_LEFT. RIGHT_UP is 3.
    /// </summary>
    RIGHT_UP,

    RIGHT_MIDDLE,

    RIGHT_DOWN,

    /// <summary>
    /// 右下
    /// </summary>
    DOWN_RIGHT,

    DOWN_MIDDLE,

    DOWN_LEFT,

    LEFT_DOWN,

    LEFT_MIDDLE,

    LEFT_UP,

    /// <summary>
    /// 矩阵的左边和上边
    /// </summary>
    LEFTANDUP,

    /// <summary>
    /// 矩阵的左边和下边
    /// </summary>
    LEFTANDDOWN,

    /// <summary>
    /// 矩阵的右边和上放
    /// </summary>
    RIGHTANDUP,

    RIGHTANDDOWN,

    /// <summary>
    /// LEFTANDUP through RIGHTANDDOWN take 12–15. SINGLE_ONE is 16 and SINGLE_EIGHT 23.
    /// </summary>
    SINGLE_ONE,

    SINGLE_TWO,

    SINGLE_THREE,

    SINGLE_FOUR,

    SINGLE_FIVE,

    SINGLE_SIX,

    SINGLE_SEVEN,

    SINGLE_EIGHT
}
