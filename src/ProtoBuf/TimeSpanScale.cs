namespace ProtoBuf
{
    internal enum TimeSpanScale
    {
        /// <summary>
        /// These numbers are written into serialized TimeSpan data, so never renumber them.
        /// </summary>
        Days = 0,
        Hours = 1,
        Minutes = 2,
        Seconds = 3,
        Milliseconds = 4,
        Ticks = 5,
        MinMax = 15 // end points; not actual scales, but values we process
    }
}
