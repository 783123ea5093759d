namespace CYBEVIK.Asset
{
    /// <summary>
    /// Receives the progress of bundle and version-table downloads.
    /// </summary>
    public interface CYBEVIK_AssetListener
    {
        /// <returns>是否退出</returns>
        bool onProcess(int process, int total, string bundleName, string error);

        void onFinished(string error, int loadedNum, int newNum, int totalNum);

        void onError(string error);
    }
}
