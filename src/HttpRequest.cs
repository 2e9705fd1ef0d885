/// <summary>
/// 一次 HTTP 请求 (IHttpRequest.OnHttpRequestDone 的参数)
/// </summary>
public class HttpRequest
{
}
