/*
 * A Unity launcher component that checks the app version against a server, unpacks bundled
 * resources on first run, downloads asset bundles and then hands control to a game entry point
 * found by reflection. Init wires the panel buttons and picks the bundle URL, then
 * startCheckVersion runs checkVersionProcess. That process reads the local and server version
 * files, unpacks streaming assets when the stored local version is missing or older than
 * m_versionInApp, and routes by the version difference to an error panel, an optional or forced
 * update panel, or straight to the asset check. checkAssetsProcess downloads through the asset
 * manager with this object as listener, and onError records failures in m_errorInLoadingAssets.
 * Without errors, launchGameProcess invokes a static entry method, passing this GameObject and the
 * name OnLaunchFinished to call back. Panel buttons restart single stages, so each stage first
 * hides every panel.
 */
using UnityEngine;
using UnityEngine.UI;
using CYBEVIK.Asset;
using CYBEVIK.Asset.Version;
using CYBEVIK.App;
using CYBEVIK.Struct.Base;
using CYBEVIK.IO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

/// <summary>
/// Acts both as the app instance, registered as Inst during init, and as the asset listener
/// receiving onProcess, onFinished and onError during the download.
/// </summary>
public class ShellLauncher : CYBEVIK.App.CYBEVIK_App,CYBEVIK.Asset.CYBEVIK_AssetListener
{
    //------------属性

    [Tooltip("官方主页地址")]
    [SerializeField]
    public string m_mainPageUrl = @"http://www.toymaker.example/Download.html";            //官方主页地址
    /// <summary>
    /// Version built into the app; it must be assigned, because init reads its Detail and the
    /// first-run check compares against it and writes it out as the new local version.
    /// </summary>
    [Tooltip("当前App的版本信息")]
    [SerializeField]
    protected VersionInfor m_versionInApp;                //当前App的版本信息

    [Tooltip("新版本下载地址")]
    [SerializeField]
    public string m_newVersionUrl = @"http://cdn.gamehost.example/zeroracing/zeroracing.apk";              //新版本下载地址
    [Tooltip("正式资源下载地址")]
    [SerializeField]
    public string m_assetBundleUrlRelease = @"http://cdn.gamehost.example/zeroracing/Android/";        //正式资源下载地址
    [Tooltip("测试资源下载地址")]
    [SerializeField]
    public string m_assetBundleUrlDebug = @"http://192.168.0.32:8080/GameRes/Android/";            //测试资源下载地址
    /// <summary>
    /// Read once during init to choose between the two bundle URLs.
    /// </summary>
    [Tooltip("是否使用测试资源下载地址")]
    [SerializeField]
    private bool m_useDebugBundleUrl = false;                                                 //是否使用测试资源下载地址

    [Tooltip("代码包名称和代码库名称")]
    [SerializeField]
    public string m_codeLib = null;                      //代码包名称和代码库名称
    [SerializeField]
    [Tooltip("启动图片包裹名称和prefab名称")]
    public string m_splashName = null;                  //启动图片包裹名称和prefab名称
    [SerializeField]
    [Tooltip("开机播放的视频文件")]
    public string m_splashVideoName = @"video.mp4";    //开机播放的视频文件
    /// <summary>
    /// Class and method names are resolved only at launch in loadCodeLib; a null for either stops
    /// the launch with a status message.
    /// </summary>
    [Tooltip("入口类名称")]
    [SerializeField]
    public string m_entryClass = @"Pro.GameEntry";                        //入口类名称
    [Tooltip("入口函数名称")]
    [SerializeField]
    public string m_entryMethod = @"Launch";                      //入口函数名称

    //------------组件
    [Tooltip("载入状态文字")]
    [SerializeField]
    protected Text m_loadingTxt = null;                                  //载入状态文字

    [Tooltip("可选更新版本面板")]
    [SerializeField]
    protected RectTransform m_chooseUpdatePanel = null;                  //可选更新版本面板
    [Tooltip("可选更新版本面板按钮——OK")]
    [SerializeField]
    protected Button m_chooseUpdate_OK = null;                           //可选更新版本面板按钮——OK
    [Tooltip("可选更新版本面板按钮——Skip")]
    [SerializeField]
    protected Button m_chooseUpdate_Skip = null;                         //可选更新版本面板按钮——Skip

    [Tooltip("强制更新版本面板")]
    [SerializeField]
    protected RectTransform m_forceUpdatePanel = null;                  //强制更新版本面板
    [SerializeField]
    [Tooltip("可选更新版本面板按钮——OK")]
    protected Button m_forceUpdate_OK = null;                           //可选更新版本面板按钮——OK

    [SerializeField]
    [Tooltip("错误跳转面板")]
    protected RectTransform m_errorJumpPanel = null;                  //错误跳转面板
    [Tooltip("错误跳转面板按钮——OK")]
    [SerializeField]
    protected Button m_errorJump_OK = null;                           //错误跳转面板按钮——OK

    [SerializeField]
    [Tooltip("网络错误提示面板")]
    protected RectTransform m_webErrorPanel = null;                  //网络错误提示面板
    [Tooltip("网络错误提示面板按钮——OK")]
    [SerializeField]
    protected Button m_webErrorPanel_OK = null;                           //网络错误提示面板按钮——OK

    [Tooltip("下载资源错误提示面板")]
    [SerializeField]
    protected RectTransform m_loadAssetsErrorPanel = null;                  //下载资源错误提示面板
    [Tooltip("下载资源错误提示面板按钮——OK")]
    [SerializeField]
    protected Button m_loadAssetsErrorPanel_OK = null;                           //下载资源错误提示面板按钮——OK
    [Tooltip("下载资源错误提示面板按钮——mainPage")]
    [SerializeField]
    protected Button m_loadAssetsErrorPanel_mainPage = null;                           //下载资源错误提示面板按钮——mainPage

    [SerializeField]
    [Tooltip("当前版本文字")]
    protected Text m_currentVersionTxt = null;                                  //当前版本文字

    [Tooltip("当前使用的资源下载地址")]
    [NonSerialized]
    public string m_assetBundleUrl = null;                      //当前使用的资源下载地址
    /// <summary>
    /// Filled during init from the first RawImage among the children, not from serialization.
    /// </summary>
    [Tooltip("启动图片")]
    [NonSerialized]
    protected RawImage m_splashImage = null;                                //启动图片


    protected Assembly m_codeLibAssembly = null;            //代码库Assembly
    protected VersionInfor m_versionLocal = null;
    protected VersionInfor m_versionServer = null;
    /// <summary>
    /// Status of the last server version request, kept so dealVersionState can tell network
    /// failures from missing data.
    /// </summary>
    protected CYBEVIK.IO.WebStatus m_webStatus;
    /// <summary>
    /// The same name is used for the local copy in ABC storage and, appended to the asset URL, for
    /// the server copy.
    /// </summary>
    protected string m_app_version_file = @"app_version_json.txt";

    /// <summary>
    /// Reset to null before each asset check; onError sets it, and checkAssetsProcess reads it once
    /// loading ends.
    /// </summary>
    protected string m_errorInLoadingAssets = null;
    //------------方法
    protected static string ABC= "abs/";
    protected override void OnPreInit()
    {
        base.OnPreInit();
        DoPlatformConfig();

        m_destroyCoroutinesWhenExit = false;
    }

    protected override IEnumerator OnInitSelf()
    {
        // The loaded splash asset replaces the texture only when found; otherwise any texture
        // already on the image stays, and the image is enabled only when a texture is present.
        m_splashImage = GetComponentInChildren<RawImage>();
        if(m_splashName!=null && m_splashImage!=null)
        {
            Texture textureImge = CYBEVIK.Asset.CYBEVIK_Resource.loadAsset<Texture>(m_splashName);
            if(textureImge!=null)
            {
                m_splashImage.texture = textureImge;
            }

            if(m_splashImage.texture !=null)
            {
                m_splashImage.enabled = true;
            }
        }

        // Both update OK buttons open the new version URL, and Skip launches without the asset
        // check. The two error OK buttons restart the version check or the asset check.
        m_chooseUpdate_OK.onClick.AddListener(loadNewVersion);
        m_chooseUpdate_Skip.onClick.AddListener(startLaunchGame);
        m_forceUpdate_OK.onClick.AddListener(loadNewVersion);

        m_errorJump_OK.onClick.AddListener(jumpToMainPage);

        m_webErrorPanel_OK.onClick.AddListener(startCheckVersion);

        m_loadAssetsErrorPanel_OK.onClick.AddListener(startCheckAssets);
        m_loadAssetsErrorPanel_mainPage.onClick.AddListener(jumpToMainPage);

        // Dereferences m_versionInApp and the version text directly, so both must be set in the
        // scene.
        m_currentVersionTxt.text = "当前" + m_versionInApp.Detail;
        //-- 初始化App
        CYBEVIK.App.CYBEVIK_App.Inst = this;

        // The asset manager's URL is set before the version check, because getVersions builds the
        // server path from it.
        m_assetBundleUrl = m_useDebugBundleUrl ? m_assetBundleUrlDebug : m_assetBundleUrlRelease;
        CYBEVIK_AssetManager.Inst.AssetUrl = m_assetBundleUrl;

        //-- 开启检查更新流程
        startCheckVersion();
        yield return null;
    }

    //----------------流程1--------------------------
    private void startCheckVersion()
    {
        // Also reached from the network error panel's OK button, so a retry reruns the whole
        // version flow and calls StartPlayVideo again.
        HiadePanels();
        StartCoroutine(checkVersionProcess());
        StartPlayVideo();
    }

    //----------------流程2--------------------------
    private void startCheckAssets()
    {
        // Reached from dealVersionState when the versions are equal, and from the asset error
        // panel's retry button.
        HiadePanels();
        StartCoroutine(checkAssetsProcess());
    }

    /// <summary>
    /// 强行跳过更新
    /// </summary>
    public void startLaunchGame()
    {
        // Public and wired to Skip, so launching can bypass both the version decision and the
        // asset download.
        StartCoroutine(launchGameProcess());
    }

    private void loadNewVersion()
    {
        Application.OpenURL(m_newVersionUrl); 
    }

    private void jumpToMainPage()
    {
        Application.OpenURL(m_mainPageUrl);
    }

    #region 是否播放过开机视频
    private void StartPlayVideo()
    {
        if (m_splashVideoName != null && m_splashVideoName.Length > 0)
        {
            string videoPlayed_key = "VideoPlayed";
            bool firstPlayed = true;
            // The first time a given video name is seen (no key, or a different stored name), the
            // name is saved and firstPlayed becomes false, which selects CancelOnHold; later
            // launches with the same name use CancelOnInput.
            if (!PlayerPrefs.HasKey(videoPlayed_key) || !PlayerPrefs.GetString(videoPlayed_key).Equals(m_splashVideoName))
            {
                firstPlayed = false;
                PlayerPrefs.SetString(videoPlayed_key, m_splashVideoName);
            }

            CYBEVIK.Device.MovieControlMode mode = firstPlayed ? CYBEVIK.Device.MovieControlMode.CancelOnInput : CYBEVIK.Device.MovieControlMode.CancelOnHold;
            CYBEVIK.Device.CYBEVIK_Device.PlayVideo(m_splashVideoName, mode);
        }
    }


    #endregion

    //----------------检查完整性****************
    protected IEnumerator checkVersionProcess()
    {
        // Nested coroutines are stepped by hand, one frame per step, so their yielded values are
        // discarded and the stages run strictly in order: versions, first-run unpack, then the
        // decision.
        IEnumerator _getVersions = getVersions();
        while (_getVersions.MoveNext()) yield return null;

        IEnumerator _checkFirstLanch = checkFirstLanch();
        while (_checkFirstLanch.MoveNext()) yield return null;

        dealVersionState();
    }

    protected IEnumerator getVersions()
    {
        //-- 读取本地版本
        byte[] dataLocal = CYBEVIK.IO.CYBEVIK_IOUtil.ReadFromABC(m_app_version_file);
        // Null data gives a null m_versionLocal, which makes checkFirstLanch unpack the bundled
        // resources.
        m_versionLocal = versionInforFromBytes(dataLocal);

        string webPath = CYBEVIK_AssetManager.Inst.AssetUrl + m_app_version_file;
        CYBEVIK_HttpFileReader www = new CYBEVIK_HttpFileReader(webPath);

        // Because checkVersionProcess drives this enumerator by hand, yielding www only waits one
        // frame; the loop then polls isDone each frame and stops early on an error.
        yield return www;
        while (!www.isDone)
        {
            if (www.error != null) break;
            yield return www;
        }

        // On error, m_versionServer is not assigned and only the message is shown; the decision is
        // made later from m_webStatus and the null checks.
        if (www.error != null)
        {
            showStateInfor("网络错误:" + www.error);
        }
        else if (www.bytes != null)
        {
            m_versionServer = versionInforFromBytes(www.bytes);
        }

        m_webStatus = www.status;
        www.Dispose();
    }

    private IEnumerator checkFirstLanch()
    {
        // Runs on every check and before the comparison, so its directory removal happens even
        // when no unpacking follows.
        customVersion();

        // Example: a local "1.1.3" against an in-app "1.1.4" gives 1.13 - 1.14, which is negative,
        // so the resources are unpacked.
        if (m_versionLocal == null || m_versionLocal.compare(m_versionInApp) < 0)
        {
            string asset_version_file = CYBEVIK_VersionManager.M_AssetVersionName;

            // GotData is shared state filled by ReadFromStreamingAssets; it is cleared before each
            // read so that an earlier file's bytes are not taken for this one.
            CYBEVIK_IOUtil.ClearGotData();
            IEnumerator getVersionData = CYBEVIK_IOUtil.ReadFromStreamingAssets(ABC+asset_version_file);
            while (getVersionData.MoveNext()) yield return null;

            byte[] asset_version_data = CYBEVIK_IOUtil.GotData_StreamingAssets;
            if (asset_version_data != null)
            {
                showStateInfor("正在展开资源...");
                // The asset version table is written first, then parsed from the same buffer, with
                // no read in between, to list the files to copy.
                CYBEVIK_IOUtil.WriteToABC(asset_version_file, asset_version_data);

                //获取全部文件名
                CYBEVIK_VersionTable localVersion = new CYBEVIK_VersionTable(asset_version_file, "Temp Table");
                localVersion.initFromData(CYBEVIK_IOUtil.GotData_StreamingAssets);
                string[] fileNames = localVersion.getItemList();
                int extractedNum = 0;

                foreach (string fileName in fileNames)
                {
                    CYBEVIK_IOUtil.ClearGotData();
                    IEnumerator getFileData = CYBEVIK_IOUtil.ReadFromStreamingAssets(ABC+ fileName);
                    while (getFileData.MoveNext()) yield return null;

                    if (CYBEVIK_IOUtil.GotData_StreamingAssets != null)
                    {
                        // Percent is computed before counting the current file, so 4 files show 0,
                        // 25, 50 and 75; files that read as null are skipped and not counted.
                        int percent = extractedNum * 100 / fileNames.Length;
                        showStateInfor("正在展开资源:" + percent + "%");
                        ++extractedNum;

                        CYBEVIK_IOUtil.WriteToABC(fileName, CYBEVIK_IOUtil.GotData_StreamingAssets);

                        // Zipped entries are copied as they are and then extracted within ABC
                        // storage.
                        if (CYBEVIK_Resource.isZippedFile(fileName))
                        {
                            CYBEVIK_IOUtil.ExtractABC(fileName, true);
                        }
                    }
                }
                localVersion.destroy();

                // The in-app version file is written only after every entry is processed, so an
                // interrupted unpack leaves the earlier local version file, and the unpack runs
                // again on the next launch.
                byte[] versionFileData = versionInforToBytes(m_versionInApp);
                CYBEVIK_IOUtil.WriteToABC(m_app_version_file, versionFileData);

                showStateInfor("展开资源完毕");
                // If the bundled table was absent, m_versionLocal keeps its earlier value,
                // possibly null, which dealVersionState turns into the error jump panel.
                m_versionLocal = m_versionInApp;
            }
        }
        yield return null;
    }

    /// <summary>
    /// 特殊版本特殊处理
    /// </summary>
    protected void customVersion()
    {
        // Guard so that a missing in-app version skips the special case instead of throwing.
        if (m_versionInApp == null || m_versionInApp.m_app_version == null) return;

        string version = m_versionInApp.m_app_version;
        // Only exactly "1.1.4" matches; for that build, the Lua folder under ABC storage is
        // removed on every launch where it exists.
        if (version.Equals("1.1.4"))
        {
            string customedDirPath = CYBEVIK.IO.CYBEVIK_IOUtil.Path_ABC + "/Lua";
            if (CYBEVIK.IO.CYBEVIK_IOUtil.CheckDirectoryExist(customedDirPath))
            {
                CYBEVIK.IO.CYBEVIK_IOUtil.DeleteDirectory(customedDirPath);
            }
        }
    }

    protected void dealVersionState()
    {
        // Network failures are checked first, so they lead to the retry panel before the null
        // checks below.
        if(m_webStatus== CYBEVIK.IO.WebStatus.NameResolutionFailure || m_webStatus==CYBEVIK.IO.WebStatus.ConnectFailure)
        {
            ShowPanel(m_webErrorPanel);
        }
        else if (m_versionServer == null || m_versionLocal == null)
        {
            // Any other missing version, such as a failed read or unparsed data, leads to the
            // panel whose only button opens the main page.
            ShowPanel(m_errorJumpPanel);
        }
        else
        {
            // The result is server minus local. Equal strings give exactly 0. Server "1.3.0"
            // against local "1.1.0" gives 1.3 - 1.1 = 0.2, at least 0.1, so the update is forced.
            // "1.1.5" against "1.1.4" gives about 0.01 and is optional. Negative differences also
            // fall into the optional branch.
            float compareValue = m_versionServer.compare(m_versionLocal);

            if (compareValue == 0)
            {
                startCheckAssets();
            }
            else if (compareValue< 0.1f)
            {
                ShowPanel(m_chooseUpdatePanel, m_versionServer.Detail);
            }
            else
            {
                ShowPanel(m_forceUpdatePanel, m_versionServer.Detail);
            }
        }
    }

    //----------------检查资源****************
    protected IEnumerator checkAssetsProcess()
    {
        showStateInfor("检查资源更新");
        m_errorInLoadingAssets = null;
        // Loads the web bundles with this object as listener and filterFunc as the per-asset
        // filter; the loop below waits on InLoading rather than on the callbacks.
        CYBEVIK_AssetManager.Inst.loadAllWeb(this, filterFunc);
        while (CYBEVIK_AssetManager.Inst.InLoading) yield return null;

        // Only onError sets the value checked here; onFinished just updates the status text.
        if (m_errorInLoadingAssets != null)
        {
            ShowPanel(m_loadAssetsErrorPanel);
        }
        else
        {
            startLaunchGame();
        }
        yield return null;
    }


    //-------------设置下载资源属性
    protected bool filterFunc(string asset)
    {
        // Rejects null names and any name starting with "levels_"; every other name passes.
        if (asset == null || asset.StartsWith("levels_"))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 进展事件
    /// </summary>
    /// <param name="process">完成个数</param>
    /// <param name="total">所有任务个数</param>
    /// <param name="bundleName">当前包裹名称</param>
    /// <param name="error">当前错误信息</param>
    /// <returns>是否退出</returns>
    public bool onProcess(int process, int total, string bundleName, string error)
    {
        if (total > 0)
        {
            // Example: 3 of 8 gives 0.375 and shows 37%; a total of 0 leaves the text unchanged.
            // Returns true exactly when an error is present.
            float rate = process * 1.0f / total;
            int percent = (int)(rate * 100);
            showStateInfor("下载资源："+percent + "%\n[" + bundleName + "]");
        }
        return error != null;
    }

    /// <summary>
    /// 回调事件——所有包裹下载完成
    /// </summary>
    /// <param name="error">错误信息</param>
    /// <param name="loadedNum">已载入个数</param>
    /// <param name="newNum">最新個數</param>
    /// <param name="totalNum">全部個數</param>
    public void onFinished(string error, int loadedNum, int newNum, int totalNum)
    {
        // Shows the completion text only when error is null; the counts are not used.
        if (error == null)
        {
            showStateInfor("所有载入包裹完成");
        }

    }

    public void onError(string error)
    {
        showStateInfor(error);
        // Each call overwrites the stored message, so the last error is kept; any non-null value
        // sends the flow to the asset error panel.
        m_errorInLoadingAssets = error;
    }


    //----------------启动游戏****************
    protected IEnumerator launchGameProcess()
    {
        showStateInfor("正在加载代码库");
        // Yields a frame after setting the text, before the load, which runs synchronously.
        yield return null;

        bool loadLibSuccess = loadCodeLib();
        if (!loadLibSuccess)
        {
            // The specific reason is already in the status text, set by loadCodeLib.
            ShowPanel(m_errorJumpPanel);
        }

        yield return null;
    }

    /// <summary>
    /// Each missing setting or failed lookup sets its own status message and returns false before
    /// any call; true is returned once Invoke returns.
    /// </summary>
    bool loadCodeLib()
    {
        if (m_entryClass == null)
        {
            showStateInfor("启动入口类未设置");
            return false;
        }

        Type entryType = CYBEVIK.IO.CYBEVIK_IOUtil.LoadCustomType(m_entryClass);
        if (entryType == null)
        {
            showStateInfor("启动入口类加载失败");
            return false;
        }

        if (m_entryMethod == null)
        {
            showStateInfor("启动入口函数未设置");
            return false;
        }

        // Type.GetMethod(string) finds only public methods and throws if the name is overloaded.
        MethodInfo targetMethod = entryType.GetMethod(m_entryMethod);
        if (targetMethod == null)
        {
            showStateInfor("启动入口函数加载失败");
            return false;
        }

        // The entry method receives one object[] argument holding the bundle URL, this GameObject
        // and the callback name; Invoke with a null target requires the method to be static.
        object[] parameters = new object[] { m_assetBundleUrl, gameObject, "OnLaunchFinished" };

        targetMethod.Invoke(null, new object[] { parameters });
        return true;
    }

    public void OnLaunchFinished()
    {
        // Called back by name from the launched code; it destroys the launcher object at once,
        // then unloads assets that are no longer referenced.
        DestroyImmediate(gameObject);
        Resources.UnloadUnusedAssets();
    }
    //--------------------更新版本相关******

    public VersionInfor versionInforFromBytes(byte[] data)
    {
        // Callers treat null as a missing version; otherwise the bytes become a string and
        // JsonUtility fills the public m_app_version field.
        if (data == null) return null;

        string json = CYBEVIK_IOUtil.GetStringFromBytes(data);

        VersionInfor version = JsonUtility.FromJson<VersionInfor>(json);
        return version;
    }
    public byte[] versionInforToBytes(VersionInfor version)
    {
        // Inverse of versionInforFromBytes, used to record the in-app version locally after
        // unpacking.
        return CYBEVIK_IOUtil.GetBytesFromString(JsonUtility.ToJson(version));
    }


    /// <summary>
    /// 获取版本的数字数值——取第一段的数字
    /// </summary>
    /// <param name="version">版本文本信息</param>
    /// <returns>如果格式错误，返回-1</returns>
    public float getVersionNumber(string version)
    {
        // Takes the text before the first dot, so "3.2" gives 3. No dot, a dot at index 0, or an
        // unparseable first part leaves 0, since TryParse sets 0 on failure; any result of 0 or
        // less also shows the format message.
        float number = 0;
        if (version != null)
        {
            int dotIndex = version.IndexOf('.');
            if (dotIndex > 0)
            {
                string versionFirstSec = version.Substring(0, dotIndex);
                float.TryParse(versionFirstSec, out number);
            }
        }

        if (number <= 0)
        {
            showStateInfor("版本格式错误:" + version);
        }
        return number;
    }


    //--------------------状态信息-------

    protected void showStateInfor(string infor)
    {
        if (m_loadingTxt != null)
        {
            m_loadingTxt.text = infor;
        }
    }

    //--------------------错误提示-------
    /// <summary>
    /// 弹出提示面板
    /// </summary>
    protected void ShowPanel(RectTransform rectTrans, string plusIntro = null)
    {
        // Null panels are ignored; the extra text is appended to the child named ContentText, so
        // the text already there is kept.
        if (rectTrans != null)
        {
            rectTrans.gameObject.SetActive(true);

            if (plusIntro != null)
            {
                Text txt = CYBEVIK_NodeUtil.MatchComponent<Text>("ContentText", rectTrans);

                if (txt != null)
                {
                    txt.text += "\r\n" + plusIntro;
                }
            }
        }
    }

    /// <summary>
    /// 关闭所有的面板
    /// </summary>
    protected void HiadePanels()
    {
        // Unlike ShowPanel, this dereferences every panel and the status text directly, so all of
        // them must be assigned; the status text is shown again for the next stage.
        m_chooseUpdatePanel.gameObject.SetActive(false);
        m_forceUpdatePanel.gameObject.SetActive(false);
        m_errorJumpPanel.gameObject.SetActive(false);
        m_webErrorPanel.gameObject.SetActive(false);
        m_loadAssetsErrorPanel.gameObject.SetActive(false);
        m_loadingTxt.gameObject.SetActive(true);
    }

    //-------------代码
    private T CopyComponent<T>(T original, GameObject destination) where T : Component
    {
        // Reuses a component of the same runtime type on the destination or adds one, then copies
        // public instance fields and public read-write properties except name.
        System.Type type = original.GetType();
        Component copy = destination.GetComponent(type) as Component;
        if (!copy) copy = destination.AddComponent(type) as Component;
        System.Reflection.FieldInfo[] fields = type.GetFields();
        foreach (System.Reflection.FieldInfo field in fields)
        {
            if (field.IsStatic) continue;

            field.SetValue(copy, field.GetValue(original));
        }

        System.Reflection.PropertyInfo[] pinfos = type.GetProperties();
        foreach (System.Reflection.PropertyInfo pinfo in pinfos)
        {
            if (pinfo.CanWrite && pinfo.CanRead && pinfo.Name != "name")
            {
                pinfo.SetValue(copy, pinfo.GetValue(original, null), null);
            }
        }
        return copy as T;
    }
}
/// <summary>
/// Serializable so that JsonUtility can read and write it; m_app_version holds dotted text such as
/// "1.1.4".
/// </summary>
[System.Serializable]
public class VersionInfor
{
    [Tooltip("当前App版本,如果App版本只发生小数变化，则不强制更新")]
    [SerializeField]
    public string m_app_version = null;                  //当前App版本,如果App版本只发生小数变化，则不强制更新
    public string Detail
    {
        get { return "版本编号【 " + m_app_version + " 】"; }
    }
    /// <summary>
    /// Positive when this version is higher than other; other must not be null, since its field is
    /// read directly.
    /// </summary>
    public float compare(VersionInfor other)
    {
        float compareResult = CompareString(m_app_version, other.m_app_version);
        return compareResult;
    }

    public static float CompareString(string s1, string s2)
    {
        // Each part is padded with zeros to the longer one's width, so "1.10" reads as 1.10 against 1.09 for "1.9".
        string[] left = (s1 ?? "").Split('.');
        // Null strings count as empty, and parts present in only one string are not padded.
        // Example: "1.2" against "1.10" pads to "1.02" and "1.10", giving 1.02 - 1.1 = -0.08.
        string[] right = (s2 ?? "").Split('.');
        for (int i = 0; i < left.Length && i < right.Length; ++i)
        {
            int width = Math.Max(left[i].Length, right[i].Length);
            left[i] = left[i].PadLeft(width, '0');
            right[i] = right[i].PadLeft(width, '0');
        }
        return GetNumber(string.Join(".", left)) - GetNumber(string.Join(".", right));
    }
    /// <summary>
    /// Digits are read left to right with weights 1, 0.1, 0.01 and so on, ignoring dots and other
    /// characters, so "1.1.4" gives 1 + 0.1 + 0.04 = 1.14.
    /// </summary>
    private static float GetNumber(string str)
    {
        float result = 0;
        float rate = 1;
        if (str != null)
        {
            char[] chars = str.ToCharArray();
            foreach (char c in chars)
            {
                if (c >= '0' && c <= '9')
                {
                    result += (c - '0') * rate;
                    rate *= 0.1f;
                }
            }
        }
        return result;
    }

}
