/*
 * Plays a wheel-spin effect on the vehicle shown on the menu platform. PlayTexiao finds the four
 * wheel transforms from the parts fitted to one vehicle slot and resets the timers. Update then
 * speeds the wheels up and starts the two sand particle systems after a delay. After
 * m_decreaseTime it slows them until speed reaches zero, and StopTexiao ends the run. Disabling
 * stops the effect, and enabling again restarts it.
 */
using UnityEngine;
using Pro.Datas;
using Pro.UI;

public class SmchTexiao : MonoBehaviour {
    [Tooltip("沙漠斥候车辆索引（下标从0开始计算）")]
    public int m_smch_index = 7;
    [Tooltip("轮子旋转多少秒后减速")]
    public float m_decreaseTime = 4.0f;//轮子旋转多少秒后减速

    [Tooltip("轮子加速度")]
    public float m_acc;

    [Tooltip("轮子减速度")]
    public float m_decrease;

    [Tooltip("轮子旋转多少秒后出现沙尘")]
    public float m_showSand;

    private float m_curTime;
    private float m_curSpeed;

    private bool m_finish;
    private Vector3 m_axis;

    private bool m_playBreakMusic;
    private bool m_playSandPart;
    private Transform m_transform;
    private Transform m_front_l;
    private Transform m_front_r;
    private Transform m_rear_l;
    private Transform m_rear_r;

    private ParticleSystem m_sandPart_l;
    private ParticleSystem m_sandPart_r;

    private Transform m_showPlat;

    /// <summary>
    /// Unity calls OnEnable before Start, so this flag is still false on the first enable and Start
    /// runs the first PlayTexiao itself. Later enables restart the effect.
    /// </summary>
    private bool m_firstOnEnable;

    private PackData m_packData;
    private FrontUpgrade m_frontUpgrade;
    private RearUpgrade m_rearUpgrade;

    private void Start()
    {
        m_transform = transform; 
        m_axis = Vector3.right;

        m_sandPart_l = m_transform.Find("sand_l").GetComponent<ParticleSystem>();
        m_sandPart_r = m_transform.Find("sand_r").GetComponent<ParticleSystem>();

        if (m_sandPart_l == null || m_sandPart_r == null)
        {
            Debug.LogError("sandpart is null");
        }
        PlayTexiao();

        m_firstOnEnable = true;
    }


    private void Update()
    {
        if (!m_finish)
        {
            // The wheel lookups in PlayTexiao return null when a part path does not exist. In that
            // case the run ends at once instead of failing every frame.
            if (m_front_l == null || m_front_r == null || m_rear_l == null || m_rear_r == null)
            {
                Debug.LogError("front or rear wheels not found");
                m_finish = true;
                return;
            }

            // Two phases are timed from the start time. Speed rises by m_acc per second until
            // m_decreaseTime, then falls by m_decrease per second. With m_acc 100, m_decrease 200
            // and 4 seconds, speed peaks near 400 and reaches zero about 2 seconds later.
            if (Time.time - m_curTime > m_decreaseTime)
            {
                if (!m_playBreakMusic)
                {
                    m_playBreakMusic = true;
                }  
                m_curSpeed -= Time.deltaTime * m_decrease;
                RotateWheels(m_curSpeed);
                if (m_curSpeed <= 0.0f)
                {                 
                    StopTexiao();
                }
            }
            else
            {
                if (!m_playSandPart && Time.time - m_curTime > m_showSand)
                {
                    m_playSandPart = true;
                    m_sandPart_l.Play();
                    m_sandPart_r.Play();
                }

                m_curSpeed += Time.deltaTime * m_acc;
                RotateWheels(m_curSpeed);
            }
        }
    }

    private void RotateWheels(float speed)
    {
        // Speed is applied as degrees per frame about the local X axis and is not scaled by frame
        // time.
        Vector3 v = speed * m_axis;
        m_front_l.Rotate(v, Space.Self);
        m_front_r.Rotate(v, Space.Self);
        m_rear_l.Rotate(v, Space.Self);
        m_rear_r.Rotate(v, Space.Self);
    }

    public void PlayTexiao()
    {
        m_curTime = Time.time;
        m_curSpeed = 0.0f;
        m_finish = false;
        m_playBreakMusic = false;
        m_playSandPart = false;

        if (m_packData == null)
        {
            m_packData = DataRoot.Inst.m_data.getData<PackData>("Pack");
            m_frontUpgrade = DataRoot.Inst.m_data.getData<FrontUpgrade>("VehicleParts/Front");
            m_rearUpgrade = DataRoot.Inst.m_data.getData<RearUpgrade>("VehicleParts/Rear");
        }
        // Entry 0 of the slot's config is the front part index and entry 1 is the rear part index.
        // Each one picks a part name from its upgrade data, and that name forms the wheel path.
        int frontIndex = m_packData.m_usingVehiclePartsConfig[m_smch_index][0];
        int rearIndex = m_packData.m_usingVehiclePartsConfig[m_smch_index][1];

        string frontName = m_frontUpgrade.getChildData<FrontData>(frontIndex).m_name;
        string rearName = m_rearUpgrade.getChildData<RearData>(rearIndex).m_name;

        string wheel_front = "FrontWheel/" + frontName + "_front/tire_bottom_";
        string wheel_rear = "RearWheel/" + rearName + "_rear/tire_bottom_";

        // The data and the show platform are looked up once and kept for later restarts.
        if (m_showPlat == null)
        {
            m_showPlat = Menu.Inst.m_transform.Find("VehicleShow/ShowPlat");
        }
        m_front_l = m_showPlat.Find(wheel_front + "l");
        m_front_r = m_showPlat.Find(wheel_front + "r");
        m_rear_l = m_showPlat.Find(wheel_rear + "l");
        m_rear_r = m_showPlat.Find(wheel_rear + "r");
    }

    public void StopTexiao()
    {
        m_finish = true;

        if (m_sandPart_l)
        {
            if (m_sandPart_l.isPlaying || m_sandPart_r.isPlaying)
            {
                m_sandPart_l.Stop();
                m_sandPart_r.Stop();
            }
        }
    }

    public void OnEnable()
    {
        if (m_firstOnEnable)
        {
            PlayTexiao();            
        }
    }

    public void OnDisable()
    {
        StopTexiao();
    }
}
