namespace CYBEVIK.IO
{
    /// <summary>
    /// State of a CYBEVIK_HttpFileReader. The values from Success on are numbered like
    /// System.Net.WebExceptionStatus, which is cast to this type.
    /// </summary>
    public enum WebStatus
    {
        Idle = -2,
        Connecting = -1,
        Success = 0,
        NameResolutionFailure = 1,
        ConnectFailure = 2,
        UnknownError = 16,
    }
}
