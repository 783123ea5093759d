/*
 * Gathers helper methods for callers that pass Lua tables. They cover tutorial button registration
 * and progress, UI audio, level analytics, device info, MD5 hashing and protobuf loading. It also
 * runs a highlight on one part of the showcased car. ChangeCarMat swaps that part's renderers to
 * materials built from m_change_shader. Update then lowers their _Multiplier and raises it again
 * before putting the original shared materials back. The two methods share the renderer and
 * material arrays and the m_start_change and m_resume flags.
 */
using UnityEngine;
using CYBEVIK.Asset;
using Pro.Masters;
using CYBEVIK.IO;
using LuaInterface;
using Pro.UI;
using CYBEVIK.Struct.Base;
using Pro.Tutorial;
using Umeng;
using System;
using Pro.Datas;
using System.Security.Cryptography;
using System.Text;
using com.cybevik.iOS;
using CYBEVIK.App;

public class LuaTool : MonoBehaviour {

    public static float m_show_time;

	[Tooltip("获得技能点调试开关")]
	public bool	m_debug;

	/// <summary>
	/// 赛车升级教学进度值
	/// </summary>
	[Tooltip("赛车升级教学进度值")]
	public int m_upgrade_car_tutorial = 2;
	/// <summary>
	/// 技能教学进度值
	/// </summary>
	[Tooltip("技能教学进度值")]
	public int m_upgrade_skill_tutorial = 3;

    private TextMesh m_car_index;

    public Shader m_change_shader;
    /// <summary>
    /// One new material per renderer, created by ChangeCarMat and animated by Update.
    /// </summary>
    private Material[] m_change_mat;
    private float m_change_time;
    /// <summary>
    /// True while the highlight value is falling from m_init_value_change toward
    /// m_end_value_change.
    /// </summary>
    private bool m_start_change;
    /// <summary>
    /// True while the value is rising back; when it reaches the start value, the original materials
    /// are restored.
    /// </summary>
    private bool m_resume;
    private MeshRenderer[] m_child_mesh;
    /// <summary>
    /// The original shared materials, index-matched to m_child_mesh, kept so they can be put back.
    /// </summary>
    private Material[] m_child_mat;
    private float m_cur_value;
    private float m_dure_time;
    /// <summary>
    /// Units per second applied in both directions. With the defaults 1.0 to 0.5 at 0.1 per second,
    /// each half takes about 5 seconds and the whole highlight about 10.
    /// </summary>
    public float m_change_speed = 0.1f;
    public float m_init_value_change = 1.0f;
    public float m_end_value_change = 0.5f;
    
    [Tooltip("灰色 材质")]
    public Material m_greyMat;

    /// <summary>
    /// Restarts the highlight on one car part: 0 for the whole showcase, 1 front wheel, 2 rear
    /// wheel, 3 energy, 4 drive. Any other index finds no node, so no materials are swapped.
    /// </summary>
    public void ChangeCarMat(int part_index, int dure_time)
    {
        // If a highlight is still running, its originals are put back first. Otherwise the new
        // pass would record the highlight materials as the originals.
        if (m_start_change || m_resume)
        {
            if (m_child_mesh.Length > 0)
            {
                for (int i = 0; i < m_child_mesh.Length; i++)
                {
                    m_child_mesh[i].sharedMaterial = m_child_mat[i];
                }
            }
            m_resume = false;
        }

        Transform mo = null;
        if (part_index == 0)
        {
            mo = Pro.UI.Menu.Inst.m_transform.FindChild("VehicleShow/ShowPlat");
        }
        else if (part_index == 1)
        {
            mo = Pro.UI.Menu.Inst.m_transform.FindChild("VehicleShow/ShowPlat/FrontWheel");
        }
        else if (part_index == 2)
        {
            mo = Pro.UI.Menu.Inst.m_transform.FindChild("VehicleShow/ShowPlat/RearWheel");
        }
        else if (part_index == 3)
        {
            mo = Pro.UI.Menu.Inst.m_transform.FindChild("VehicleShow/ShowPlat/Energy");
        }
        else if (part_index == 4)
        {
            mo = Pro.UI.Menu.Inst.m_transform.FindChild("VehicleShow/ShowPlat/Drive");
        }
        // The value is reset even when no part is found.
        m_cur_value = m_init_value_change;
        if (mo != null)
        {
            m_start_change = true;
            // GetComponentsInChildren includes the part's own renderer and every child renderer,
            // so index 0 highlights the whole showcase including the wheels.
            m_child_mesh = mo.GetComponentsInChildren<MeshRenderer>();
            m_change_mat = new Material[m_child_mesh.Length];
            m_child_mat = new Material[m_child_mesh.Length];
            for (int i = 0; i < m_child_mesh.Length; i++)
            {
                m_child_mat[i] = m_child_mesh[i].sharedMaterial;
                // Each new material keeps the original's main texture and gets a blue tint and the
                // starting multiplier. It is set as the shared material so the originals stay
                // untouched and can be reassigned.
                m_change_mat[i] = new Material(m_change_shader);
                m_change_mat[i].SetFloat("_Multiplier", m_cur_value);
                m_change_mat[i].SetColor("_Color", Color.blue);
                m_change_mat[i].mainTexture = m_child_mat[i].mainTexture;
                m_child_mesh[i].sharedMaterial = m_change_mat[i];
            }
        }
    }

	public void SetCarIndex(string text)
	{
        // The car-index TextMesh is found on first use and cached.
        if (m_car_index == null)
        {
            m_car_index = Menu.Inst.transform.
                                             FindChild("VehicleShow/carindex").
                                             GetComponent<TextMesh>();
        }
		m_car_index.text = text;
	}

	public object[] ToArray(LuaTable t)
	{
		// Converts the Lua table into a plain object array for the caller.
		return t.ToArray();
	}
	
	#region 教学
	public bool IsTvMode()
	{
		return CYBEVIK_App.IS_TV_Version;
	}

	public int GetTaskCount()
	{
		return TaskMaster.Inst.m_dailyTask.Length;
	}
	/// <summary>
	/// The tutorial buttons are registered before the trigger check so the tutorial can point at
	/// them on this page.
	/// </summary>
	public void EnterMainMenu()
	{
		RegisterBtn();
		TutorialMaster.M_Inst.checkTriggered(TC_ChangePage.MainMenu);
	}

	public void TutorExitGame()
	{
		RegisterBtn();
		TutorialMaster.M_Inst.checkTriggered(TC_ChangePage.ExitGame);
	}

	/// <summary>
	/// The indexes are appended to the node names. For example, front_index 2 resolves
	/// ".../frontbag/contents/front_2".
	/// </summary>
	public void RegisterBagBtn(int front_index, int rear_index)
	{
		RectTransform front = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/NormalRoot/ui_storehouse/design/bag/frontbag/contents/front_"+front_index, Menu.Inst.transform);
		RectTransform rear = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/NormalRoot/ui_storehouse/design/bag/rearbag/contents/rear_"+rear_index, Menu.Inst.transform);
		RectTransform rear_btn = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/NormalRoot/ui_storehouse/design/bag/rearbtn/rear", Menu.Inst.transform);

		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_Front2, front);
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_Rear2, rear);
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_RearBag, rear_btn);
	}

	/// <summary>
	/// Finds each tutorial target by its path under the menu root and registers it with
	/// TutorialMaster under a fixed button id. Calling again overwrites the lookups with the
	/// current nodes.
	/// </summary>
	public void RegisterBtn()
	{
		//主菜单-赛车按钮
		RectTransform main_race = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/FixedRoot/ui_mainmenu/down/race", Menu.Inst.transform);
		//出发比赛-开始比赛
		RectTransform start_game = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/NormalRoot/ui_race/startgame", Menu.Inst.transform);
		//出发比赛-返回
		RectTransform race_back = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/NormalRoot/ui_race/back", Menu.Inst.transform);
		//装备-升级
		RectTransform car_upgrade = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/NormalRoot/ui_storehouse/basic/outside/upgrade_in", Menu.Inst.transform);
		//装备-设计界面-升级
		RectTransform upgrade_part = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/NormalRoot/ui_storehouse/design/upgrade", Menu.Inst.transform);
		//主菜单上方车辆电量
		RectTransform battery = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/FixedRoot/ui_mainmenu/up/battery_btn", Menu.Inst.transform);
		//电量充电按钮
		RectTransform charge_btn = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/PopUpRoot/ui_battery/battery_panel/yes", Menu.Inst.transform);
		//技能装备
		RectTransform skill_btn = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/NormalRoot/ui_storehouse/skillsuit/skill_main/skill_btn1", Menu.Inst.transform);
		//技能详情升级
		RectTransform skill_upgrade = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/NormalRoot/ui_storehouse/skillsuit/skill_info_one/basic/basic_upgrade_one", Menu.Inst.transform);
		//技能详情关闭
		RectTransform close_skill_info = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/NormalRoot/ui_storehouse/skillsuit/skill_info_one/close_info_one", Menu.Inst.transform);
		//成就开始和结束教程
		int newbie_task_index = TaskMaster.Inst.m_newbieTaskIndex;
		string index_str = newbie_task_index.ToString();
		RectTransform main_task = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/FixedRoot/ui_mainmenu/down/task", Menu.Inst.transform);
		RectTransform new_task = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/NormalRoot/ui_task/newtaskbtn", Menu.Inst.transform);
		RectTransform lingqu1 = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/NormalRoot/ui_task/panel_anim/new_show/list_new/content/task_item1/dure_lingqu1", Menu.Inst.transform);
		RectTransform lingqu2 = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/NormalRoot/ui_task/panel_anim/new_show/list_new/content/task_item2/dure_lingqu2", Menu.Inst.transform);
		RectTransform lingqu3 = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/NormalRoot/ui_task/panel_anim/new_show/list_new/content/task_item3/dure_lingqu3", Menu.Inst.transform);
		RectTransform task_close = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/NormalRoot/ui_task/close", Menu.Inst.transform);

		//装备改造按钮
		RectTransform design = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/NormalRoot/ui_storehouse/basic/outside/design", Menu.Inst.transform);
		//装备改造后退
		RectTransform desigb_back = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/NormalRoot/ui_storehouse/design/back", Menu.Inst.transform);
		//装备升级
		RectTransform suit_skill = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/UILayer/NormalRoot/ui_storehouse/skillsuit/suit_info1/suit_1", Menu.Inst.transform);

		//主菜单-赛车按钮
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_MainRace, main_race);
		//出发比赛-开始比赛
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_StartGame, start_game);
		//出发比赛-返回
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_RaceBack, race_back);
		//装备-升级
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_CarUpgrade, car_upgrade);
		//装备-设计界面-升级
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_PartUpgrade, upgrade_part);
		//主菜单上方车辆电量
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_Battery, battery);
		//电量充电按钮
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_Charge, charge_btn);
		//技能入口
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_SkillInfo, skill_btn);
		//技能升级
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_SkillUp, skill_upgrade);
		//技能详情关闭
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_SkillClose, close_skill_info);
		//成就开始和结束教程
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_MianTask, main_task);
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_NewTask, new_task);
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_TaskLingqu1, lingqu1);
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_TaskLingqu2, lingqu2);
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_TaskLingqu3, lingqu3);
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_CloseTask, task_close);
		//装备改造按钮
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_Design, design);
		//装备改造后退
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_DesignBack, desigb_back);
		//装备升级
		TutorialMaster.M_Inst.registerButton( Tutorial_Def.Btn_Suit, suit_skill);

	}


	public void SetTurorialProcess(int process)
	{
		// Reads and writes a static process value held by LevelMaster, shared by all callers.
		LevelMaster.M_TurorialProcess = process;
	}

	public int GetTutorialProcess()
	{
		return LevelMaster.M_TurorialProcess;
	}
	#endregion

	public static void LoadCursor()
	{
	}


	void Update()
	{
        // Falling phase: each frame lowers the value by deltaTime times speed. Once it is no
        // longer above the end value, the phase switches to rising. The frame that crosses writes
        // nothing, so the last value written stays just above the end value.
        if (m_start_change)
        {
            m_cur_value -= Time.deltaTime * m_change_speed;
            if (m_cur_value > m_end_value_change)
            {
                for (int i = 0; i < m_child_mesh.Length; i++)
                {
                    m_change_mat[i].SetFloat("_Multiplier", m_cur_value);
                }
            }
            else
            {
                m_start_change = false;
                m_resume = true;
            }
        }
        // This check is not an else, so the rising phase begins in the same frame the falling
        // phase ends.
        if (m_resume)
        {
            m_cur_value += Time.deltaTime * m_change_speed;
            if (m_cur_value < m_init_value_change)
            {
                for (int i = 0; i < m_child_mesh.Length; i++)
                {
                    m_change_mat[i].SetFloat("_Multiplier", m_cur_value);
                }
            }
            else
            {
                // Once the value is back at the start value, the original shared materials go back
                // on every renderer and the highlight stops.
                for (int i = 0; i < m_child_mesh.Length; i++)
                {
                    m_child_mesh[i].sharedMaterial = m_child_mat[i];
                }
                m_start_change = false;
                m_resume = false;
            }
        }

	}
    public void SetButtonSelect(GameObject obj)
    {
    }

    public void SetNavigation(GameObject obj, GameObject up, GameObject down, GameObject left, GameObject right)
    {
    }
    #region 声音

    /// <summary>
    /// 初始化能力技能
    /// </summary>
    public void SetAbilities(int len)
    {
        // Replaces the pack's equipped-ability array with a new array of len empty slots.
        PackData data = DataRoot.Inst.m_data.getData<PackData>("Pack");
        data.m_usingAbilities = new string[len];
    }
    public Sprite GetAblityIcon(string name)
    {
        // A null name returns null without a lookup; a name with no ability data logs an error and
        // also returns null.
        if(name == null)
        {
            return null;
        }
        Data_AbilityBase data = DataRoot.Inst.m_data.getData<Data_AbilityBase>("Abilities/" + name);
        if (data == null)
        {
            Debug.LogError("Abilities/" + name + " is null");
            return null;
        }
        return SkillSuit.Inst.GetSprite(data.m_abilityIcon);
    }

    public Sprite GetLevelIcon(string name)
    {
        return SkillSuit.Inst.GetSprite(name);
    }

    public void PlayUIAudio(int id)
    {
        int len = AudioMaster.Inst.m_uiClips.Length;
        // An id at or beyond the clip count is logged and nothing plays.
        if (id >= len)
        {
            Debug.LogError("ui声音片段未找到");
            return;
        }
        AudioClip clip = AudioMaster.Inst.m_uiClips[id];
        AudioMaster.Inst.playUIAudio(clip);
    }

    public void playBgMusic(int id)
    {
        AudioMaster.Inst.playBgMusic(id);
    }

    public void stopBgMusic()
    {
        AudioMaster.Inst.stopBgMusic();
    }
    #endregion
    #region 统计接口
    public void StartGame()
    {
	    // Failures while starting analytics are logged and not thrown, so the caller carries on.
	    try
	    {
	        // 打开页面统计
	        Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "DorleVex");
		}
	    catch (Exception e)
	    {
		    Debug.LogError (e.ToString ());
	    }
    }

    public void StartLevel(string lv_id)
    {
        GA.StartLevel(lv_id);
    }

    public void FinishLevel(string lv_id)
    {
        GA.FinishLevel(lv_id);
    }

    public void FailLevel(string lv_id)
    {
        GA.FailLevel(lv_id);
    }

    public void LoginChannel(string user_id, string provider)
    {
        // A failed sign-in is logged at normal level and not rethrown.
        try
        {
            GA.ProfileSignIn(user_id, provider);
        }
        catch(Exception e)
        {
            Debug.Log(e.ToString());
        }
    }
    #endregion
    #region 设备信息

    public string GetDeviceName()
    {
        string name = string.Empty;
        // On mobile the device model is returned, or an empty string if it contains "unknown".
        // Every other platform reports "PC".
        if (Application.isMobilePlatform)
        {
            name = SystemInfo.deviceModel;
            if (name.Contains("unknown"))
            {
                name = string.Empty;
            }
        }
        else
        {
            name = "PC";
        }
        return name;
    }

    public string GetUniqueID()
    {
        return UID.UDID();
    }
    #endregion
    #region MD5加密

    /// <summary>
    /// Hashes the UTF-8 bytes of the input and returns 32 lowercase hex characters. For example,
    /// byte 0x0A gives "A", is padded to "0A", and ends up as "0a".
    /// </summary>
    public string MD5Encrypt(string sDataIn)
    {
        MD5CryptoServiceProvider md5Enc = new MD5CryptoServiceProvider();
        
        byte[] bytIn = Encoding.UTF8.GetBytes(sDataIn);
        
        byte[] bytOut = md5Enc.ComputeHash(bytIn);
        
        md5Enc.Clear();
        
        string sTemp = string.Empty;
        
        for (int i = 0; i < bytOut.Length; i++)
        {
            sTemp += bytOut[i].ToString("X").PadLeft(2, '0');
        }

        return sTemp.ToLower();
    }
    #endregion
    #region Protobuf
    /// <summary>
    /// 加载protobuf文件
    /// </summary>
    public ByteBuffer ReadFromPb(string filePath)
    {
        // A null read falls back to a binary resource named "ZeroNet" and logs a warning. Either
        // way, the bytes are wrapped in a new ByteBuffer.
        byte[] originData = CYBEVIK_IOUtil.ReadFromABC(filePath);

        if (originData == null)
        {
            originData = CYBEVIK_Resource.loadBinaryData("ZeroNet");
            Debug.LogWarning("Read protobuf form Resources directory.");
        }

        ByteBuffer bufferData = new ByteBuffer(originData);

        return bufferData;
    }
    #endregion
}
