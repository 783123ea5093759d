/*
 * Rescales this object, a child of a camera, so it fills the same share of the view at any screen
 * shape. Start records the object's distance in front of the camera and its starting scale. It
 * then measures the view plane at that distance for the reference resolution and for the current
 * screen, and scales by their ratio. Update repeats the current-screen measurement whenever the
 * screen size changes.
 */
using UnityEngine;

public class screenAdapt : MonoBehaviour
{
    [SerializeField]
    [Tooltip("参考屏幕宽度")]
    private float m_referScreenWidth = 688.0f;
    [Tooltip("参考屏幕高度")]
    [SerializeField]
    private float m_referScreenHeight = 459.0f;


    private Camera theCamera;
    private Transform tx;
    private float m_planeDistance;
    private float m_referViewWidth;
    private float m_referViewHeight;
    private float m_referScaleX;
    private float m_referScaleY;

    private float m_curViewWidth;
    private float m_curViewHeight;

    private int m_curScreenWidth;
    private int m_curScreenHeight;

    void Awake()
    {
        Debug.LogError("Awww");
    }

    void Start()
    {
        Debug.LogError("Start");
        m_planeDistance = transform.localPosition.z;
        m_referScaleX = transform.localScale.x;
        // The Z scale is paired with screen height, and Y is set to 1 when scaling.
        m_referScaleY = transform.localScale.z;
        theCamera= transform.parent.GetComponent<Camera>();
        tx= theCamera.transform;

        m_curScreenWidth = Screen.width;
        m_curScreenHeight = Screen.height;

        //首先计算参考屏幕的宽高
        GetCorners(m_referScreenWidth, m_referScreenHeight, ref m_referViewWidth, ref m_referViewHeight);
        //计算当前实机屏幕的宽高
        GetCorners(m_curScreenWidth, m_curScreenHeight, ref m_curViewWidth, ref m_curViewHeight);

        transform.localScale = new Vector3(m_curViewWidth / m_referViewWidth * m_referScaleX, 1,
               m_curViewHeight / m_referViewHeight * m_referScaleY);
    }


    private bool ScreenSizeChanged()
    {
        if (m_curScreenWidth == Screen.width && m_curScreenHeight == Screen.height)
        {
            return false;
        }
        return true;
    }

    void Update()
    {
        if (ScreenSizeChanged() == true)
        {
            m_curScreenWidth = Screen.width;
            m_curScreenHeight = Screen.height;
            GetCorners(m_curScreenWidth, m_curScreenHeight, ref m_curViewWidth, ref m_curViewHeight);
            transform.localScale = new Vector3(m_curViewWidth / m_referViewWidth * m_referScaleX, 1,
                m_curViewHeight / m_referViewHeight * m_referScaleY);
        }
    }

    /// <summary>
    /// Builds the view rectangle at m_planeDistance from the vertical field of view and the aspect
    /// ratio. tempHeigth is half the height, so the returned sizes are the full width and height.
    /// </summary>
    void GetCorners(float screenWidth, float screenHeigth, ref float viewWidth, ref float viewHeight)
    {
        Vector3[] corners = new Vector3[4];
        float _halfFov = theCamera.fieldOfView * 0.5f * Mathf.Deg2Rad;
        // Only the aspect ratio changes between calls, so the height ratio stays 1 and only X
        // changes. The reference 688/459 is about 1.50 and a 1920x1080 screen is about 1.78, which
        // gives X about 1.19 times its starting scale.
        float aspec = screenWidth / screenHeigth;
        float tempHeigth = m_planeDistance * Mathf.Tan(_halfFov);
        float tempWidth = tempHeigth * aspec;

        corners[0] = tx.position - tx.right * tempWidth;
        corners[0] += tx.up * tempHeigth;
        corners[0] += tx.forward * m_planeDistance;

        corners[1] = tx.position + tx.right * tempWidth;
        corners[1] += tx.up * tempHeigth;
        corners[1] += tx.forward * m_planeDistance;

        corners[2] = tx.position - tx.right * tempWidth;
        corners[2] -= tx.up * tempHeigth;
        corners[2] += tx.forward * m_planeDistance;

        corners[3] = tx.position + tx.right * tempWidth;
        corners[3] -= tx.up * tempHeigth;
        corners[3] += tx.forward * m_planeDistance;

        viewWidth = Vector3.Distance(corners[0], corners[1]);
        viewHeight = Vector3.Distance(corners[0], corners[2]);
    }
}
