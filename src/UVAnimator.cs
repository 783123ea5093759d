using UnityEngine;
using System.Collections;
/// <summary>
/// UV动画控制脚本
/// </summary>
public class UVAnimator : MonoBehaviour
{
	#region 可配置参数，可指定动画资源

	/// <summary>
	/// 动画帧行数
	/// </summary>
	[Tooltip("动画帧行数")]
	[SerializeField]
	public int m_rows = 4;
	/// <summary>
	/// 动画帧列数
	/// </summary>
	[Tooltip("动画帧列数")]
	[SerializeField]
	public int m_columns = 4;
	/// <summary>
	/// 动画帧率
	/// </summary>
	[Tooltip("动画帧率")]
	[SerializeField]
	public float m_fps = 20;
	/// <summary>
	/// 是否逆向播放
	/// </summary>
	[Tooltip("是否逆向播放")]
	[SerializeField]
	public bool m_isReverse;
	/// <summary>
	/// 当组件被启用时，是否自动播放
	/// </summary>
	[Tooltip("当组件被启用时，是否自动播放")]
	[SerializeField]
	public bool m_autoPlay;
	/// <summary>
	/// 当播放完毕，是否隐藏游戏对象
	/// </summary>
	[Tooltip("当播放完毕，是否隐藏游戏对象")]
	[SerializeField]
	public bool m_autoHide;

	/// <summary>
	/// 是否循环
	/// </summary>
	[Tooltip("是否循环")]
	[SerializeField]
	public bool m_isLoop = true;

	/// <summary>
	/// 主贴图名称
	/// </summary>
	[Tooltip("主贴图名称")]
	[SerializeField]
	public string Tex_Main = "_MainTex";
	/// <summary>
	/// 副贴图名称
	/// </summary>
	[Tooltip("副贴图名称")]
	[SerializeField]
	public string Tex_Plus = "_BumpMap";
	#endregion

	#region 中间变量

	/// <summary>
	/// 已经被初始化
	/// </summary>
	private bool m_isInited;
	/// <summary>
	/// 当前动画帧ID
	/// </summary>
	private int m_frameID;
	/// <summary>
	/// 动画帧总数
	/// </summary>
	private int m_frameCount;
	/// <summary>
	/// 已经播放过的帧数
	/// </summary>
	private int m_passedFrameCount;
	/// <summary>
	/// 根据动画帧率计算的渲染间隔时间
	/// </summary>
	private float m_deltaFps;

	/// <summary>
	/// 是否可见
	/// </summary>
	private bool m_isVisible;
	/// <summary>
	/// 是否动画已经开始
	/// </summary>
	private bool m_isCorutineStarted;

	/// <summary>
	/// 动态贴图
	/// </summary>
	private Material m_material;
	#endregion
	#region 基础函数
	void Start()
	{

	}

	void OnEnable()
	{
		if (m_autoPlay)
		{
			StartAnimation();
		}
	}
	void OnDisable()
	{
		StopAnimation();
	}
	#endregion

	#region 对外接口
	/// <summary>
	/// 显示动画
	/// </summary>
	public void ShowAnimation()
	{
		if (!this.gameObject.activeSelf)
		{
			// Activating the object runs OnEnable, which may already start playback when
			// m_autoPlay is set; the coroutine guard in StartAnimation keeps it to a single run.
			this.gameObject.SetActive(true);
		}

		StartAnimation();
	}
	/// <summary>
	/// 隐藏动画
	/// </summary>
	public void HideAnimation()
	{
		StopAnimation();
		this.gameObject.SetActive(false);
	}

	private void Init()
	{
		// Runs once per component, so later changes to rows, columns or fps are not picked up.
		if (m_isInited) return;

		if (m_material == null)
		{
			Renderer renderer = GetComponentInChildren<Renderer>();
			if (renderer != null)
			{
				m_material = renderer.material;
			}
		}
		m_passedFrameCount = 0;

		// m_fps must be positive; at 20 fps each frame waits 0.05 s.
		m_deltaFps = 1f / m_fps;

		m_frameCount = m_rows * m_columns;
		// Starts on the last frame so the first forward step wraps to frame 0. For a 4x4 sheet, 15
		// + 1 gives 0.
		setFrameID(m_frameCount - 1);

		m_isInited = true;
	}
	#endregion

	#region 私有函数

	protected void StartAnimation()
	{
		Init();

		m_isVisible = true;
		// The coroutine sets m_isCorutineStarted before its first yield, so a second call here
		// cannot start a parallel loop.
		if (!m_isCorutineStarted)
			StartCoroutine(UpdateAnimation());
	}
	protected void StopAnimation()
	{
		m_isVisible = false;
		if (m_isCorutineStarted)
		{
			m_isCorutineStarted = false;
			// This stops every coroutine on this component, not only the animation loop.
			StopAllCoroutines();

			m_passedFrameCount = 0;
		}
	}


	IEnumerator UpdateAnimation()
	{
		m_isCorutineStarted = true;
		// A non-looping run stops after exactly m_frameCount steps.
		while (m_isVisible && (m_isLoop || m_passedFrameCount != m_frameCount))
		{
			//播放当前动画帧
			UpdateAnimFrame();

			if (!m_isLoop && m_passedFrameCount == m_frameCount)
			{
				//非循环播放，播放完成且播放指定的动画帧完毕，停止播放
				break;
			}

			yield return new WaitForSeconds(m_deltaFps);
		}
		m_isCorutineStarted = false;

		//专门重置
		m_passedFrameCount = 0;

		//自动隐藏对象
		if (m_autoHide)
		{
			this.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 更新一帧图像
	/// </summary>
	private void UpdateAnimFrame()
	{
		// Without a material the step count never rises, so a non-looping run never reaches its
		// end.
		if (m_material == null)
			return;

		//播放动画帧数量 + 1，并且保证播放的动画帧号在范围之内
		m_passedFrameCount++;
		setFrameID(m_frameID + (m_isReverse ? -1 : 1));
	}

	protected void setFrameID(int frameID)
	{
		if (m_frameCount <= 0)
		{
			return;
		}

		if (frameID < 0)
		{
			// Wraps a negative index, for example -1 with 16 frames gives 15. -16 gives 16, which
			// the modulo below turns into 0.
			frameID = m_frameCount - (-frameID) % m_frameCount;
		}

		// Offset example for frame 5 on a 4x4 sheet: x = 1.25 - 1 = 0.25 and y = 1 - 2/4 = 0.5.
		// Scale is 0.25 on both axes.
		m_frameID = frameID % m_frameCount;
		//按行从左到右，从上到下顺序，第m_frameID个动画帧的动画左上角对齐贴图左上角时，显示此贴图偏移值
		Vector2 offset = new Vector2((float)m_frameID / m_columns - m_frameID / m_columns, 1.0f - (float)(m_frameID / m_columns + 1) / m_rows);
		//将动画帧花的贴图码放完一整个图集
		Vector2 texPix = new Vector2(1.0f / m_columns, 1.0f / m_rows);
		if (m_material != null)
		{
			m_material.SetTextureScale("_MainTex", texPix);
			m_material.SetTextureOffset("_MainTex", offset);

			// The second texture is only moved when Tex_Plus names one.
			if (Tex_Plus != null && Tex_Plus.Length > 0)
			{
				m_material.SetTextureScale(Tex_Plus, texPix);
				m_material.SetTextureOffset(Tex_Plus, offset);
			}
		}
	}


	/// <summary>
	/// 设置动画材质
	/// </summary>
	/// <param name="mat"></param>
	public void SetMaterial(Material mat)
	{
		m_material = mat;
	}
	#endregion
}
