namespace Common.Utils
{
    /// <summary>
    /// The global Util reached by the qualified name Common.Utils.Util.
    /// </summary>
    public class Util : global::Util
    {
    }
}
