namespace CYBEVIK.Device
{
    /// <summary>
    /// How the full-screen video may be left: CancelOnInput ends it on a touch, CancelOnHold keeps
    /// it playing to the end (Unity's FullScreenMovieControlMode.Hidden).
    /// </summary>
    public enum MovieControlMode
    {
        CancelOnInput,
        CancelOnHold,
    }
}
