/// <summary>
/// api的某一项的请求结构体
/// </summary>
public class AccessData
{
    /// <summary>
    /// 访问地址
    /// </summary>
    public string access_Str;

    /// <summary>
    /// 请求后的回调方法
    /// </summary>
    public Callback mCallBack;

    /// <summary>
    /// 请求时是否响应用户的触发事件，如果为true，则不响应。
    /// </summary>
    public bool iflock = true;
}
