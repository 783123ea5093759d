/*
 * Web states numbered implicitly: Connecting 0, Sending 1, Error 2, Success 3, Failed 4.
 */
namespace Pro
{
    /// <summary>
    /// 网络服务状态
    /// </summary>
    public enum WebState
    {
        Connecting = 0,
        Sending, Error, Success,
        Failed
    }

}
