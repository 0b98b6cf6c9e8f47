namespace Common.Base
{

    /// <summary>
    /// 日志级别
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// NONE is 0, and severity rises with value from DEBUG at 1 to EXCEPT at 4.
        /// </summary>
        NONE = 0,
        /// <summary>
        /// 绿色
        /// </summary>
        DEBUG,
        /// <summary>
        /// 黄色
        /// </summary>
        WARNING,
        /// <summary>
        /// 红色
        /// </summary>
        ERROR,
        /// <summary>
        /// 异常
        /// </summary>
        EXCEPT,
    }
}
