/// <summary>
/// What a guide step points at, which decides how the arrow is shown and what stays clickable.
/// </summary>
public enum BelongToObjectType
{
    /// <summary>A rectangular UI button.</summary>
    UIRect,
    /// <summary>A round UI button.</summary>
    UICycle,
    /// <summary>An object of the 3D city; the camera moves to it.</summary>
    ThreeD,
    /// <summary>An object of the 3D city; the camera does not move.</summary>
    ThreeDNotMove,
    /// <summary>A point of the world map.</summary>
    MapUI,
    /// <summary>Only the finger is shown.</summary>
    OnlyFinger,
    /// <summary>A hint.</summary>
    Tip,
    /// <summary>The dragon's arrow.</summary>
    DragonArrow,
}
