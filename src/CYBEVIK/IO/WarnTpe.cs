namespace CYBEVIK.IO
{
    /// <summary>
    /// Log level of CYBEVIK_LogServer.Log; its name is sent as "[Infor] ...".
    /// </summary>
    public enum WarnTpe
    {
        Infor,
        Warning,
        Error,
    }
}
