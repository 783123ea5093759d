/*
 * Runs the garage camera and serves as a bridge between C# and the Lua scripts. Public methods
 * handle a token file, a version check, data lookups, prefab loading and the start of a level, and
 * several of them call global Lua functions by name. Update reads the first touch: a swipe calls a
 * Lua handler, a tap on a model starts orbit mode, and a drag turns the camera around the target.
 * LateUpdate runs the camera moves through boolean state flags in a fixed chain: m_ready sets
 * m_canRotate, RotateResume sets m_resume, m_resume hands over to m_back, and m_back ends by
 * calling show_main. LvResultListener passes level-end events back to Lua.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Networking;
using System.IO;
using Pro;
using Pro.Asset;
using Pro.Level;
using Pro.Masters;
using CYBEVIK;
using CYBEVIK.Asset;
using CYBEVIK.Struct.Base;
using LuaInterface;
using UnityEngine.EventSystems;

public class RotateControl : MonoBehaviour
{
    /// <summary>
    /// Direction of the current swipe. It is remembered so that each direction's Lua handler fires
    /// only once per gesture, until the touch ends and this is reset to nullVector.
    /// </summary>
    enum slideVector //滑动向量
    {
        nullVector,//空
        left,//左
        right,//右
    }

    /// <summary>
    /// Set by StartGame and cleared on the next Update, so the level switch always happens inside
    /// the frame loop.
    /// </summary>
    private bool m_start_game = false;
    private int m_level_id = 0;

    private Transform m_renderCam;
    private Transform m_target;
    /// <summary>
    /// True from a tap on a model until the back transition finishes; while it is set, Update skips
    /// swipe and tap detection.
    /// </summary>
    private bool m_hitCar;
    public bool m_can_raycast = true;
    /// <summary>
    /// Set while the camera eases to its orbit start pose; LateUpdate clears it when the camera
    /// reaches m_distance from the target, and then sets m_canRotate.
    /// </summary>
    private bool m_ready;
    private bool m_canRotate;
    /// <summary>
    /// Set by RotateResume and cleared when the camera nears m_initQua or has turned far enough, at
    /// which point m_back is set.
    /// </summary>
    private bool m_resume;
    /// <summary>
    /// Set while the camera eases back to the pose InitConfig saved at the tap; when it finishes it
    /// clears m_hitCar and calls show_main.
    /// </summary>
    private bool m_back;

    [Tooltip("旋转时相机与车辆的距离")]
    public float m_distance = 10;

    private Transform m_camTran;
    private Camera m_cam;

    private float m_initAngleX;
    private float m_initAngleY;
    private Quaternion m_initQua;
    private Quaternion m_initHorQua;
    /// <summary>
    /// Angle in degrees with three uses: Start widens the pitch limits by it, it is the tolerance
    /// for touching those limits, and it is the tolerance for finishing a resume.
    /// </summary>
    private float m_limitFixed = 8;
    private Vector3 m_initLookVec;
    /// <summary>
    /// Pose saved by InitConfig at the moment of the tap; the back transition returns to it.
    /// </summary>
    private Quaternion m_beforeInitQua;
    private Vector3 m_beforeInitPos;
    /// <summary>
    /// Pose at Start; CamMoveLeft moves back to it and snaps the rotation to it on arrival.
    /// </summary>
    private Quaternion m_onlyInitQua;
    private Vector3 m_onlyInitPos;
    [Tooltip("旋转初始状态的欧拉角")]
    public Vector3 m_readyAngle;

    [Tooltip("限制最小角度不得低于0度")]
    public float m_angleMin;
    [Tooltip("限制最大角度不得高于90度")]
    public float m_angleMax;

    /// <summary>
    /// Rebuilt every rotating frame with the camera's current yaw, so the limit check compares
    /// pitch only.
    /// </summary>
    private Quaternion m_limitMinQua;
    private Quaternion m_limitMaxQua;

    [Tooltip("相机左右移动最大速度")]
    public float m_camMoveMaxSpeed = 1;
    [Tooltip("相机左右移动最小速度")]
    public float m_camMoveMinSpeed = 0.5f;
    [Tooltip("进入(退出)旋转状态时的速度")]
    public float m_readySpeed = 10;
    [Tooltip("相机左右移动到达目标位置修正值")]
    public float m_moveFixed = 1;
    [Tooltip("进入旋转状态时的初始位置修正值")]
    public float m_readyFixed = 0.02f;

    private float m_camMoveSpeed;

    /// <summary>
    /// While either move flag is set, Update returns early and ignores touches.
    /// </summary>
    private bool m_camMoveLeft;
    private bool m_camMoveRight;
    /// <summary>
    /// Set only by type 5 and cleared only by CamMoveLeft; when it is set, arriving at the
    /// right-hand target renders the preview.
    /// </summary>
    private bool m_camMoveRace;

    /// <summary>
    /// Degrees per frame passed straight to RotateAround during a drag.
    /// </summary>
    private float m_horSpeed;
    private float m_verSpeed;
    /// <summary>
    /// Resume speeds in degrees per second, worked out once by RotateResume.
    /// </summary>
    private float m_horResumeSpeed;
    private float m_verResumeSpeed;

    [Tooltip("水平旋转速度增加因子")]
    public float m_factorHor = 1;
    [Tooltip("垂直旋转速度增加因子")]
    public float m_factorVer = 1;
    [Tooltip("旋转速度衰减因子")]
    public float m_factorDec = 8;
    [Tooltip("恢复时间（不包含退回原来位置）")]
    public float m_resumeTime = 1;

    private Vector3 m_disVec;
    private Vector3 m_targetPos;
    private Vector3 m_worldUpAxis;
    private Vector3 m_worldRightAxis;
    private Quaternion m_preQua;
    private Vector3 m_prePos;

    /// <summary>
    /// Yaw turned so far during a resume; it is compared with m_horResumeAngle to stop the turn.
    /// </summary>
    private float m_resumeSumAngle;
    private float m_horResumeAngle;

    /// <summary>
    /// Last type given to SetEndMoveInfo, reset to 0 when a left move arrives. Values 3 and 4 block
    /// all touch handling in Update.
    /// </summary>
    private int m_kind;

    /// <summary>
    /// Fixed target poses for move types 1 to 5; the angle fields hold Euler angles and are turned
    /// into quaternions when used.
    /// </summary>
    public Vector3 m_frontPos;
    public Vector3 m_frontAngle;
    public Vector3 m_backPos;
    public Vector3 m_backAngle;
    public Vector3 m_energyPos;
    public Vector3 m_energyAngle;
    public Vector3 m_drivePos;
    public Vector3 m_driveAngle;
    public Vector3 m_racePos;
    public Vector3 m_raceAngle;

    private Vector3 m_endMovePos;
    private Quaternion m_endMoveQua;
    private float m_curCamMoveSpeed;

    /// <summary>
    /// lastPos is set only when a touch begins, so swipe distance is measured from the start of the
    /// touch and not from the previous frame.
    /// </summary>
    private Vector2 lastPos, currentPos;

    private slideVector currentVector;

    private bool m_overUI;  // 触控在UI上

    private bool m_drag;    // 拖拽车辆

    private EventSystem m_eventSystem;

    private LvResultListener m_LvResultListener;

    /// <summary>
    /// 检测token.txt
    /// </summary>
    public void CheckTokenFile(string filePath)
    {
        // The path must contain '/'. The part before the last slash is created as a directory if
        // it is missing.
        int index = filePath.LastIndexOf('/');
        string filePathTemp = filePath.Substring(0, index);
        if (!Directory.Exists(filePathTemp))
        {
            Directory.CreateDirectory(filePathTemp);
        }
        if (!File.Exists(filePath))
        {
            // Creates an empty file and closes it right away, so the handle is released before
            // File.ReadAllLines or File.WriteAllLines open the file.
            FileStream file = new FileStream(filePath, FileMode.Create);
            file.Close();
        }
    }

    /// <summary>
    /// 打开URL
    /// </summary>
    public void OpenUrl(string url)
    {
        Application.OpenURL(url);
    }

    IEnumerator CompareVersion(string version, string url)
    {
        // Waits for the download to finish. If the request fails, the coroutine ends quietly and
        // the Lua side is not called.
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            yield break;
        }
        string web_version = www.text;
        UnityEngine.Debug.Log(version + "    " + web_version);
        // The comparison is an exact string match, so any extra whitespace or newline in the
        // response counts as a different version and calls update_new_version.
        if (version != web_version)
        {
            LuaState lua = LuaClient.GetMainState();
            LuaFunction func = lua.GetFunction("update_new_version");
            func.BeginPCall();
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// 检测版本
    /// </summary>
    public void CheckVersion(string filePath, string version, string url)
    {
        // Runs as a coroutine on this MonoBehaviour, so it stops if the object is destroyed or
        // deactivated before the response arrives.
        StartCoroutine(CompareVersion(version, url));
    }

    /// <summary>
    /// 将内容写入到token.txt中
    /// </summary>
    public void WriteToTokenFile(string filePath, LuaTable table)
    {
        //写入操作如不干净会出现崩溃现象.暂时不使用StreamWriter方法
        CheckTokenFile(filePath);
        // Lua arrays start at 1, hence i + 1. For example, a table {"a","b"} becomes the lines "a"
        // and "b", each converted with ToString.
        int length = table.Length;
        string[] arr = new string[length];
        for (int i = 0; i < length; ++i)
        {
            arr[i] = table[i + 1].ToString();
        }
        // Replaces the whole file content every time; nothing is appended.
        File.WriteAllLines(filePath, arr);
    }

    /// <summary>
    /// 读取token.txt
    /// </summary>
    public void ReadFromTokenFile(string filePath)
    {
        // Making sure the file exists first means a first run reads an empty array instead of
        // throwing.
        CheckTokenFile(filePath);
        string[] lines = File.ReadAllLines(filePath);
        LuaState lua = LuaClient.GetMainState();
        LuaFunction func = lua.GetFunction("read_token_file");
        func.BeginPCall();
        // The cast to System.Array selects the array overload of Push, so Lua receives the lines
        // as one value.
        func.Push((System.Array)lines);
        func.PCall();
        func.EndPCall();
    }


    public LevelConfig[] GetAllLevelConfig()
    {
        return LevelMaster.Inst.GetLevelConfigs();
    }

    public string[] GetAllLevelName(int chinese)
    {
        return LevelMaster.Inst.GetAllLevelName(chinese);
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void SetNetProcess(int process)
    {
        Pro.UI.Menu.M_netProcess = process;
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void StartGame(int levelID)
    {
        // Only records the request; Update performs the actual switch on the next frame.
        m_start_game = true;
        m_level_id = levelID;
    }

    public string GetFilePath(string name)
    {
        string p = UIFrame.UITool.Tools.DataPath + name;
        return p;
    }
    /// <summary>
    /// 获取读写目录
    /// </summary>
    public string GetPersistentPath()
    {
        return Application.persistentDataPath;
    }

    public Sprite GetSprite(int id)
    {
        return PartIcon.Instance.GetSprite(id);
    }

    #region 读取数据
    /// <summary>
    /// Each getter looks up a record by path in the shared data root; the upgrade getters below
    /// first fetch the container and then one child record by index.
    /// </summary>
    public Pro.Datas.PackData getPackData(string path)
    {
        return Pro.Datas.DataRoot.Inst.m_data.getData<Pro.Datas.PackData>(path);
    }

    public Pro.Datas.ShopData getShopData(string path)
    {
        var root = Pro.Datas.DataRoot.Inst.m_data;
        var data = root.getData<Pro.Datas.ShopData>(path);
        return data;
    }

    public Pro.Datas.SuitData getSuitData(string path)
    {
        return Pro.Datas.DataRoot.Inst.m_data.getData<Pro.Datas.SuitData>(path);
    }

    public Pro.Datas.FrontData getFrontData(string path, int index)
    {
        var upgrade = Pro.Datas.DataRoot.Inst.m_data.getData<Pro.Datas.FrontUpgrade>(path);
        return upgrade.getChildData<Pro.Datas.FrontData>(index);
    }

    public Pro.Datas.RearData getRearData(string path, int index)
    {
        var upgrade = Pro.Datas.DataRoot.Inst.m_data.getData<Pro.Datas.RearUpgrade>(path);
        return upgrade.getChildData<Pro.Datas.RearData>(index);
    }

    public Pro.Datas.BatteryData getBatteryData(string path, int index)
    {
        var upgrade = Pro.Datas.DataRoot.Inst.m_data.getData<Pro.Datas.BatteryUpgrade>(path);
        return upgrade.getChildData<Pro.Datas.BatteryData>(index);
    }

    public Pro.Datas.MotorData getMotorData(string path, int index)
    {
        var upgrade = Pro.Datas.DataRoot.Inst.m_data.getData<Pro.Datas.MotorUpgrade>(path);
        return upgrade.getChildData<Pro.Datas.MotorData>(index);
    }

    public Pro.Datas.ShellData getShellData(string path, int index)
    {
        var upgrade = Pro.Datas.DataRoot.Inst.m_data.getData<Pro.Datas.ShellUpgrade>(path);
        return upgrade.getChildData<Pro.Datas.ShellData>(index);
    }

    public Pro.Datas.NoticeData getNoticeData(string path)
    {
        return Pro.Datas.DataRoot.Inst.m_data.getData<Pro.Datas.NoticeData>(path);
    }

    public Pro.Datas.SignAwardData getSignAwardData(string path)
    {
        return Pro.Datas.DataRoot.Inst.m_data.getData<Pro.Datas.SignAwardData>(path);
    }
    #endregion

    /// <summary>
    /// 加载预制
    /// </summary>
    public GameObject LoadPrefab(string name)
    {
        return CYBEVIK_Resource.LoadGameObject(name);
    }

    /// <summary>
    /// 加载UI预制
    /// </summary>
    public void GetUIPrefab(string assetName, Transform parent, LuaTable luaTable, LuaFunction luaCallBack)
    {
        string assetPath = assetName;
        // In develop mode the asset is loaded from under "menu/panel/", but in both modes the
        // object is named with the bare assetName.
        if (GameSetting.DevelopMode)
        {
            assetPath = "menu/panel/" + assetName;
        }
        GameObject panelObject = CYBEVIK_Resource.LoadGameObject(assetPath);
        panelObject.name = assetName;
        panelObject.layer = LayerMask.NameToLayer("UI");
        // The layout is read before reparenting and written back afterwards, so the panel keeps
        // the anchored position, size and scale stored in the prefab.
        Vector3 vec3Pos = Vector3.zero;
        Vector2 vec2Size = Vector2.zero;
        Vector3 vec3Scale = Vector3.one;
        RectTransform rect = panelObject.GetComponent<RectTransform>();
        if (rect != null)
        {
            vec3Pos = rect.anchoredPosition;
            vec2Size = rect.sizeDelta;
            vec3Scale = rect.localScale;
        }

        panelObject.transform.SetParent(parent, false);
        if (rect != null)
        {
            rect.anchoredPosition = vec3Pos;
            rect.sizeDelta = vec2Size;
            rect.localScale = vec3Scale;
        }
        // LuaBehaviour is initialised with the table before the callback runs, so the callback
        // receives a panel that is already set up.
        LuaBehaviour lb = panelObject.AddComponent<LuaBehaviour>();
        lb.Init(luaTable);
        if (luaCallBack != null)
        {
            luaCallBack.BeginPCall();
            luaCallBack.Push(panelObject);
            luaCallBack.PCall();
            luaCallBack.EndPCall();
        }
    }

    /// <summary>
    /// 设置移动信息
    /// </summary>
    private void SetEndMoveInfo(int type)
    {
        // Types 1 to 5 each choose a target pose. Any other value only updates m_kind and leaves
        // the previous target in place.
        m_kind = type;
        if (type == 1)
        {
            m_endMovePos = m_frontPos;
            m_endMoveQua = Quaternion.Euler(m_frontAngle);
        }
        else if (type == 2)
        {
            m_endMovePos = m_backPos;
            m_endMoveQua = Quaternion.Euler(m_backAngle);
        }
        else if (type == 3)
        {
            m_endMovePos = m_energyPos;
            m_endMoveQua = Quaternion.Euler(m_energyAngle);
        }
        else if (type == 4)
        {
            m_endMovePos = m_drivePos;
            m_endMoveQua = Quaternion.Euler(m_driveAngle);
        }
        else if (type == 5)
        {
            m_camMoveRace = true;
            m_endMovePos = m_racePos;
            m_endMoveQua = Quaternion.Euler(m_raceAngle);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Scene objects are found by name, so a missing EventSystem, ShowPlat or RenderCamera
        // makes Start throw.
        m_eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
        m_camMoveSpeed = m_camMoveMinSpeed;
        LightContorl.configLight();
        m_target = GameObject.Find("ShowPlat").transform;
        m_renderCam = GameObject.Find("RenderCamera").transform;
        m_camTran = this.transform;
        m_cam = m_camTran.GetComponent<Camera>();
        m_onlyInitQua = m_camTran.rotation;
        m_onlyInitPos = m_camTran.position;
        // Widens the limits so that the check in Update, which uses the same m_limitFixed
        // tolerance, stops pitch near the values set in the Inspector.
        m_angleMin -= m_limitFixed;
        m_angleMax += m_limitFixed;
        // Offset along local -Z; LateUpdate rotates it by m_initQua so the camera sits m_distance
        // behind the target.
        m_disVec = new Vector3(0, 0, -m_distance);
        // The orbit centre is captured once. Moving ShowPlat later does not move it, although the
        // look vectors read m_target.position live.
        m_targetPos = m_target.position;
        m_worldUpAxis = Vector3.up;
        m_worldRightAxis = Vector3.right;
        InitConfig();
    }

    /// <summary>
    /// 初始化值
    /// </summary>
    private void InitConfig()
    {
        // Called at Start and again on every tap, so the back transition returns to wherever the
        // camera was when the tap happened.
        m_beforeInitQua = this.transform.rotation;
        m_beforeInitPos = this.transform.position;

        Vector3 angle = m_camTran.eulerAngles;
        m_initAngleX = angle.x;
        m_initAngleY = angle.y;
        m_initQua = Quaternion.Euler(m_initAngleX, m_initAngleY, 0);//Y轴旋转，轮胎在左方，B-车掌后视角
        // m_initQua keeps pitch and yaw but drops roll; m_initHorQua keeps yaw only and is used to
        // measure the horizontal resume angle.
        m_initHorQua = Quaternion.Euler(0, m_initAngleY, 0);
    }

    void Update()
    { 
        if (m_start_game)
        {
            // The order matters: Lua translator data is cleared, the menu is destroyed at once and
            // its static references are nulled, and then unused assets are unloaded so the menu's
            // resources can be freed before the level starts.
            LuaClient.GetMainState().translator.ClearData();
            m_start_game = false;
            GameObject.DestroyImmediate(Pro.UI.Menu.M_Inst.gameObject);
            Pro.UI.Menu.M_Inst = null;
            PartIcon.Instance = null;
            Resources.UnloadUnusedAssets();

            // The listener is created once and reused for every later level start.
            if (m_LvResultListener == null)
            {
                m_LvResultListener = new LvResultListener();
            }
            SharedMasters.SetResultListener(m_LvResultListener);
            SharedMasters.StartPlaying(m_level_id);
        }

        //摄像机左右移动过程中不能进行其他操作
        if (m_camMoveLeft || m_camMoveRight || m_kind == 3 || m_kind == 4)
            return;

        //在空白处点击隐藏套装信息界面
        if (Input.touchCount > 0)
        {
            // A touch that begins anywhere outside UI closes the suit info, even when raycasting
            // is disabled or a model is already selected.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                CloseSuitInfo();
            }
        }

        // Tap and swipe detection runs only while raycasting is allowed and no model has been
        // selected.
        if (m_can_raycast && !m_hitCar)
        {
            //射线触碰到模型
            //点击
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    lastPos = Input.GetTouch(0).position;
                    currentPos = Input.GetTouch(0).position;

                    // 是否在UI上
                    if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    {
                        // A touch that starts over UI is marked and the frame ends here, which
                        // also skips drag rotation. The flag then stops the tap raycast when the
                        // touch ends.
                        m_overUI = true;
                        return;
                    }
                }
            }
            // 移动
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    // A swipe needs a horizontal distance from the touch start of at least
                    // pixelDragThreshold. For example, with a threshold of 10, a start at x=300
                    // and a current x of 285, the distance is 15, which counts as a left swipe and
                    // calls handle_click_down.
                    currentPos = Input.GetTouch(0).position;

                    // 左滑
                    if (lastPos.x - currentPos.x >= m_eventSystem.pixelDragThreshold)
                    {
                        // Once a direction has fired, later Moved frames in that direction return
                        // early, so the Lua handler runs once per gesture.
                        if (currentVector == slideVector.left)
                        {
                            return;
                        }

                        LuaState lua = LuaClient.GetMainState();
                        LuaFunction func = lua.GetFunction("handle_click_down");
                        if (func != null)
                        {
                            func.BeginPCall();
                            func.PCall();
                            func.EndPCall();
                            func.Dispose();
                            func = null;
                        }

                        currentVector = slideVector.left;
                        // Marking the touch as a drag stops it from counting as a tap when it
                        // ends.
                        m_drag = true;
                    }
                    // 右滑
                    else if (currentPos.x - lastPos.x >= m_eventSystem.pixelDragThreshold)
                    {
                        if (currentVector == slideVector.right)
                        {
                            return;
                        }

                        LuaState lua = LuaClient.GetMainState();
                        LuaFunction func = lua.GetFunction("handle_click_up");
                        if (func != null)
                        {
                            func.BeginPCall();
                            func.PCall();
                            func.EndPCall();
                            func.Dispose();
                            func = null;
                        }

                        currentVector = slideVector.right;
                        m_drag = true;
                    }
                }
            }

            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    // Uses the last recorded position and not the position of the Ended touch
                    // itself.
                    Vector3 finger = new Vector3(currentPos.x, currentPos.y, 0);
                    if (!m_overUI && !m_drag)
                    {
                        // A tap that is neither over UI nor a drag casts a ray up to 100 units;
                        // any collider except one named "port" counts as a hit on the model.
                        Ray ray = m_cam.ScreenPointToRay(finger);
                        RaycastHit raycastHit;
                        Physics.Raycast(ray, out raycastHit, 100);
                        if (raycastHit.collider && raycastHit.collider.name != "port")
                        {
                            // On a hit, the current pose is saved as the return point, the model
                            // is marked as hit, the ready transition starts, any right move is
                            // cancelled, and show_deform is called.
                            InitConfig();
                            m_hitCar = true;
                            m_ready = true;
                            m_camMoveRight = false;

                            ShowDeform();
                        }
                    }

                    // Gesture state is reset at the end of every touch, whether or not anything
                    // was hit.
                    currentVector = slideVector.nullVector;
                    m_overUI = false;
                    m_drag = false;
                }
            }
        }

        //可以旋转控制  
        if (m_canRotate)
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    float mx = Input.GetAxis("Mouse X");
                    // The vertical axis is negated before it is used as the pitch speed.
                    float my = -Input.GetAxis("Mouse Y");
                    if (mx.CompareTo(0) != 0)
                    {
                        // The speed eases toward axis/deltaTime. For example, with mx=0.5 and
                        // deltaTime=0.02 the target is 25 and the factor is 0.02, so each frame
                        // covers 2% of the gap. With no input the speed decays by
                        // m_factorDec*deltaTime: with 8*0.02=0.16, about 84% of the speed remains
                        // after each frame.
                        m_horSpeed = Mathf.Lerp(m_horSpeed, mx / Time.deltaTime, Time.deltaTime * m_factorHor);
                    }
                    else
                    {
                        m_horSpeed = Mathf.Lerp(m_horSpeed, 0, m_factorDec * Time.deltaTime);
                    }
                    if (my.CompareTo(0) != 0)
                    {
                        m_verSpeed = Mathf.Lerp(m_verSpeed, my / Time.deltaTime, Time.deltaTime * m_factorVer);
                    }
                    else
                    {
                        m_verSpeed = Mathf.Lerp(m_verSpeed, 0, m_factorDec * Time.deltaTime);
                    }
                }
                else
                {
                    m_horSpeed = Mathf.Lerp(m_horSpeed, 0, m_factorDec * Time.deltaTime);
                    m_verSpeed = Mathf.Lerp(m_verSpeed, 0, m_factorDec * Time.deltaTime);
                }
            }
            else
            {
                m_horSpeed = Mathf.Lerp(m_horSpeed, 0, m_factorDec * Time.deltaTime);
                m_verSpeed = Mathf.Lerp(m_verSpeed, 0, m_factorDec * Time.deltaTime);
            }
            // Yaw is applied first, around world up through the target. The pose is saved after
            // the yaw so that a pitch that breaks a limit can be undone without losing the yaw.
            m_camTran.RotateAround(m_targetPos, m_worldUpAxis, m_horSpeed);
            m_prePos = m_camTran.position;
            m_preQua = m_camTran.rotation;
            // Pitch turns around the camera's own right axis, which changes after the yaw, so it
            // always tilts toward or away from the target.
            m_camTran.RotateAround(m_targetPos, m_camTran.TransformDirection(m_worldRightAxis), m_verSpeed);
            m_limitMinQua = Quaternion.Euler(m_angleMin, m_camTran.eulerAngles.y, 0);
            m_limitMaxQua = Quaternion.Euler(m_angleMax, m_camTran.eulerAngles.y, 0);
            // If the rotation comes within m_limitFixed of either widened limit, the pitch step is
            // undone and vertical speed is set to zero. For example, an authored minimum of 10 is
            // widened to 2, so pitch is stopped once it comes within 8 degrees of 2, which is
            // about 10.
            if (Quaternion.Angle(m_camTran.rotation, m_limitMinQua) <= m_limitFixed || Quaternion.Angle(m_camTran.rotation, m_limitMaxQua) <= m_limitFixed)
            {
                m_verSpeed = 0;
                m_camTran.position = m_prePos;
                m_camTran.rotation = m_preQua;
            }
        }
    }

    /// <summary>
    /// 点击空白关闭套装详情
    /// </summary>
    private void CloseSuitInfo()
    {
        // Only a first touch that is not over UI closes the suit info.
        if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
        {
            LuaState lua = LuaClient.GetMainState();
            LuaFunction func = lua.GetFunction("close_suit_info");
            if (func != null)
            {
                func.BeginPCall();
                func.PCall();
                func.EndPCall();
                func.Dispose();
                func = null;
            }
        }
    }

    /// <summary>
    /// 显示改造界面
    /// </summary>
    private void ShowDeform()
    {
        LuaState lua = LuaClient.GetMainState();
        LuaFunction func = lua.GetFunction("show_deform");
        if (func != null)
        {
            func.BeginPCall();
            func.PCall();
            func.EndPCall();
            func.Dispose();
            func = null;
        }
    }

    /// <summary>
    /// 左移摄像机（进入车辆详细信息界面）
    /// </summary>
    public void CamMoveLeft()
    {
        // Resets the speed ramp so the move back to the Start pose accelerates from rest, and
        // cancels any right move.
        m_camMoveRace = false;
        m_curCamMoveSpeed = 0;
        m_camMoveLeft = true;
        m_camMoveRight = false;
    }

    /// <summary>
    /// 右移摄像机（进入车辆改造界面）
    /// </summary>
    public void CamMoveRight(int type)
    {
        // Type 5 moves at the maximum speed; all other types move at the minimum speed.
        SetEndMoveInfo(type);
        //快速进入比赛预览界面
        if (type == 5)//5为预览界面
        {
            m_camMoveSpeed = m_camMoveMaxSpeed;
        }
        else
        {
            m_camMoveSpeed = m_camMoveMinSpeed;
        }
        m_curCamMoveSpeed = 0;
        m_camMoveRight = true;
        m_camMoveLeft = false;
    }

    /// <summary>
    /// 相机旋转返回原始状态
    /// </summary>
    public void RotateResume()
    {
        // The guard keeps repeated calls during a resume from recalculating the speeds partway
        // through the motion.
        if (m_resume == false)
        {
            m_resume = true;
            Vector3 lookVec2 = m_target.position - m_camTran.position;
            // The sign of the cross product's dot with world up tells which side the camera has
            // turned to relative to the look vector saved at orbit start. The yaw speed is
            // sign(-dir) * angle / m_resumeTime, so 60 degrees with a time of 1 gives 60 degrees
            // per second.
            Vector3 cross = Vector3.Cross(m_initLookVec, lookVec2);//向量
            float dir = Vector3.Dot(cross, m_worldUpAxis);//射线相同方向
            Quaternion horQua = Quaternion.Euler(0, m_camTran.eulerAngles.y, 0);
            m_horResumeAngle = Quaternion.Angle(horQua, m_initHorQua);
            // Euler x is read in the range 0 to 360. For example, an initial 20 and a current 35
            // give -15, or -15 degrees per second when m_resumeTime is 1.
            float verResumeAngle = m_initAngleX - m_camTran.eulerAngles.x;
            m_horResumeSpeed = Mathf.Sign(-dir) * m_horResumeAngle / m_resumeTime;//设相机旋转后向量为a,初始向量为b，叉乘为c，由c与上方向的点积判断旋转方向
            m_verResumeSpeed = verResumeAngle / m_resumeTime;
            m_resumeSumAngle = 0;
        }
    }

    void LateUpdate()
    {
        // 相机左移
        if (m_camMoveLeft)
        {
            // The left move ends within m_moveFixed of the Start position. Rotation then snaps to
            // the Start pose, but position keeps its last eased value.
            if (Vector3.Distance(m_camTran.position, m_onlyInitPos) < m_moveFixed)
            {
                m_camMoveRight = m_camMoveLeft = false;
                m_kind = 0;
                m_camTran.rotation = m_onlyInitQua;
            }
            else
            {
                // The ramp speed eases toward m_camMoveSpeed and is then used as the Lerp
                // fraction, with rotation moving at double that fraction. With a speed of 0.5 and
                // deltaTime=0.02, the first frame gives Lerp(0,0.5,0.01)=0.005, so the camera
                // covers 0.5% of the remaining distance.
                m_curCamMoveSpeed = Mathf.Lerp(m_curCamMoveSpeed, m_camMoveSpeed, m_camMoveSpeed * Time.deltaTime);
                m_camTran.position = Vector3.Lerp(m_camTran.position, m_onlyInitPos, m_curCamMoveSpeed);
                m_camTran.rotation = Quaternion.Lerp(m_camTran.rotation, m_onlyInitQua, m_curCamMoveSpeed * 2);
                // The render camera follows the same easing toward the same pose, so the two
                // cameras stay close together during moves.
                m_renderCam.position = Vector3.Lerp(m_renderCam.position, m_onlyInitPos, m_curCamMoveSpeed);
                m_renderCam.rotation = Quaternion.Lerp(m_renderCam.rotation, m_onlyInitQua, m_curCamMoveSpeed * 2);
            }
        }

        // 相机右移
        if (m_camMoveRight)
        {
            if (Vector3.Distance(m_camTran.position, m_endMovePos) < m_moveFixed)
            {
                m_camMoveRight = m_camMoveLeft = false;
                // On arriving for the race preview, the render camera copies this camera's pose
                // and renders once, the show time is recorded, and the render camera's transform
                // is passed to show_rendertexture.
                if (m_camMoveRace)
                {
                    m_renderCam.position = this.transform.position;
                    m_renderCam.rotation = this.transform.rotation;
                    m_renderCam.GetComponent<Camera>().Render();
                    LuaState lua = LuaClient.GetMainState();
                    LuaFunction func = lua.GetFunction("show_rendertexture");
                    LuaTool.m_show_time = Time.time;
                    if (func != null)
                    {
                        func.BeginPCall();
                        func.Push(m_renderCam);
                        func.PCall();
                        func.EndPCall();
                        func.Dispose();
                        func = null;
                    }
                }
            }
            else
            {
                m_curCamMoveSpeed = Mathf.Lerp(m_curCamMoveSpeed, m_camMoveSpeed, m_camMoveSpeed * Time.deltaTime);
                m_camTran.position = Vector3.Lerp(m_camTran.position, m_endMovePos, m_curCamMoveSpeed);
                m_camTran.rotation = Quaternion.Lerp(m_camTran.rotation, m_endMoveQua, m_curCamMoveSpeed * 2);
                m_renderCam.position = Vector3.Lerp(m_renderCam.position, m_endMovePos, m_curCamMoveSpeed);
                m_renderCam.rotation = Quaternion.Lerp(m_renderCam.rotation, m_endMoveQua, m_curCamMoveSpeed * 2);
                // The render camera is rendered by hand on every frame of the right move, not only
                // on arrival.
                m_renderCam.GetComponent<Camera>().Render();
            }
        }

        // 初始状态
        if (m_ready)
        {
            // Orbit start position is target + m_initQua * (0, 0, -m_distance). With zero pitch
            // and yaw and a distance of 10, that is the target plus (0, 0, -10).
            Vector3 posRst = m_initQua * m_disVec + m_targetPos;
            m_camTran.rotation = Quaternion.Lerp(m_camTran.rotation, m_initQua, Time.deltaTime * m_readySpeed);
            m_camTran.position = Vector3.Lerp(m_camTran.position, posRst, Time.deltaTime * m_readySpeed);
            // Completion is judged by distance to the target and not by reaching posRst; the look
            // vector saved here is the reference RotateResume uses to find the turn direction.
            if (Mathf.Abs(Vector3.Distance(m_camTran.position, m_targetPos) - m_distance) < m_readyFixed)
            {
                m_ready = false;
                m_canRotate = true;
                m_initLookVec = m_target.position - m_camTran.position;//射线向量
            }
        }

        // 从改造界面退出到改造图标状态
        if (m_resume)
        {
            m_resumeSumAngle += m_horResumeSpeed * Time.deltaTime;
            m_camTran.RotateAround(m_targetPos, m_worldUpAxis, m_horResumeSpeed * Time.deltaTime);
            m_camTran.RotateAround(m_targetPos, m_camTran.TransformDirection(m_worldRightAxis), m_verResumeSpeed * Time.deltaTime);
            // The second condition ends the resume once the full yaw has been turned, even if the
            // rotation never came within m_limitFixed of m_initQua.
            if (Quaternion.Angle(m_camTran.rotation, m_initQua) <= m_limitFixed || Mathf.Abs(m_resumeSumAngle) > Mathf.Abs(m_horResumeAngle))
            {
                m_resume = false;
                m_back = true;
            }
        }

        // 从改造图标界面退出到主界面
        if (m_back)
        {
            // Drag rotation is turned off as soon as the back transition begins.
            if (m_canRotate)
            {
                m_canRotate = false;
            }
            m_camTran.rotation = Quaternion.Lerp(m_camTran.rotation, m_beforeInitQua, Time.deltaTime * m_readySpeed);
            m_camTran.position = Vector3.Lerp(m_camTran.position, m_beforeInitPos, Time.deltaTime * m_readySpeed);
            // On arrival, clearing m_hitCar re-enables tap detection in Update, and show_main is
            // then called.
            if (Mathf.Abs(Vector3.Distance(m_camTran.position, m_beforeInitPos)) < m_readyFixed)
            {
                m_back = false;
                m_hitCar = false;
                m_canRotate = false;

                LuaState lua = LuaClient.GetMainState();
                LuaFunction func = lua.GetFunction("show_main");
                if (func != null)
                {
                    func.BeginPCall();
                    func.PCall();
                    func.EndPCall();
                    func.Dispose();
                    func = null;
                }

            }
        }
    }
}

/// <summary>
/// Passes level-end events to global Lua functions; Update registers one instance of it through
/// SharedMasters before each level starts.
/// </summary>
internal class LvResultListener : LevelResultListener
{
    /// <summary>
    /// Each of these helpers looks up its global Lua function by name, skips the call if the
    /// function is absent, and releases the function after the call.
    /// </summary>
    private void FinishLevel(CYBEVIK_LoadPercent loadPercent)
    {
        LuaState lua = LuaClient.GetMainState();
        LuaFunction func = lua.GetFunction("finish_level");
        if (func != null)
        {
            func.BeginPCall();
            func.Push((object)loadPercent);
            func.PCall();
            func.EndPCall();
            func.Dispose();
            func = null;
        }
    }

    private void LuaSubmitResult(LevelResult levelResult, CYBEVIK_LoadPercent loadPercent)
    {
        LuaState lua = LuaClient.GetMainState();
        LuaFunction func = lua.GetFunction("send_level_result");
        if (func != null)
        {
            func.BeginPCall();
            func.Push((object)levelResult);
            func.Push((object)loadPercent);
            func.PCall();
            func.EndPCall();
            func.Dispose();
            func = null;
        }
    }

    private void LuaSubmitResultInside(LevelResult levelResult)
    {
        LuaState lua = LuaClient.GetMainState();
        LuaFunction func = lua.GetFunction("send_level_result_inside");
        if (func != null)
        {
            func.BeginPCall();
            func.Push((object)levelResult);
            func.PCall();
            func.EndPCall();
            func.Dispose();
            func = null;
        }
    }

    /// <summary>
    /// 提交关卡结束
    /// </summary>
    public IEnumerator SubmitLevelResult(LevelResult levelResult, CYBEVIK_LoadPercent loadPercent)
    {
        // Task progress is checked against the static LevelResult.Inst and not against the
        // argument, and the result is sent to send_level_result_inside even when the argument is
        // null.
        TaskMaster.Inst.CheckLevelResultFinish(LevelResult.Inst);
        //结果输出
        if (levelResult != null)
        {
            levelResult.printResult();
        }
        LuaSubmitResultInside(levelResult);

        loadPercent.m_percent = 1;
        while (loadPercent.m_percent < 1)
        {
            loadPercent.m_percent = Mathf.Min(loadPercent.m_percent + 0.01f, 0.99f);
            yield return null;
        }
        yield return null;
    }

    public IEnumerator LevelEnd(LevelResult levelResult, CYBEVIK_LoadPercent loadPercent)
    {
        TaskMaster.Inst.CheckLevelResultFinish(LevelResult.Inst);
        //结果输出
        if (levelResult != null)
        {
            levelResult.printResult();
        }

        // Reloads the menu under the top root and waits one frame at a time until it reports that
        // it is fully initialised, then loads the garage.
        Pro.UI.Menu.M_Inst = CYBEVIK_Resource.LoadComponent<Pro.UI.Menu>(Def.STR_Top + "/" + Def.STR_Menu, CYBEVIK_NodeUtil.TopRoot);

        while (!Pro.UI.Menu.M_Inst.IsAllInited)
        {
            yield return null;
        }
        Pro.UI.Menu.Inst.LoadGarage();

        // 关卡结束界面
        FinishLevel(loadPercent);

        // Progress rises by 0.01 each frame but is capped at 0.99, so the loop ends only when
        // something else sets m_percent to 1. For example, from 0.5 it reaches 0.99 after 49
        // frames and stays there.
        while (loadPercent.m_percent < 1)
        {
            loadPercent.m_percent = Mathf.Min(loadPercent.m_percent + 0.01f, 0.99f);
            yield return null;
        }
        // Once loading is complete, the result and the progress object are passed to
        // send_level_result and background track 1 starts.
        LuaSubmitResult(levelResult, loadPercent);
        Pro.Masters.AudioMaster.Inst.playBgMusic(1);
        yield return null;
    }
    public IEnumerator SubmitBatteryAndDiamond()
    {
        // Waits one frame and ends without doing anything else.
        yield return null;
    }
}
