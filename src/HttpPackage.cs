/// <summary>
/// One queued HTTP GET of HttpRequest: the url, the answer text (or the error text) and the
/// callback that receives the package when the answer is in.
/// </summary>
public class HttpPackage
{
    public string Url;
    public string Result;
    public Callback<HttpPackage> CallBack;
}
