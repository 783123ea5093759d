/*
 * Swings a UI panel back and forth about its Y axis between a left pose and a right pose, both set
 * in Start from its starting rotation. A click can also send the panel quickly to one side. Update
 * runs a step machine at a steady speed worked out from the loop time, and counts the degrees
 * moved in each direction. A click turns on a fast mode that Slerps to the chosen pose, then
 * clears the counters and hands control back to the step machine.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Button))]
public class PanelRotate : MonoBehaviour {
    [Tooltip("向左需要旋转的角度,正值,相对初始角度")]
    public float mLeftNeedAngle = 10;
    [Tooltip("向右需要旋转的角度,正值,相对初始角度")]
    public float mRightNeedAngle = 10;
    [Tooltip("一次循环所需的时间，单位秒")]
    public float mLoopOnceTime = 2;
    [Tooltip("按下某点每秒的旋转角度")]
    public float mFastRoSpeed = 20;
    [Tooltip("误差角，和按下平面上某点后旋转有关")]
    public float mFixedAngle = 0.5f;
    [Tooltip("开始旋转的方向")]
    public bool mRightDirection = false;

    /// <summary>
    /// Sign used with Rotate: -1 makes steps 0 and 2 turn about -Y toward the left pose, while step
    /// 1 negates it to turn about +Y toward the right pose.
    /// </summary>
    private int mFlag = -1;
    private float mNormalRoSpeed;
    private bool mFastMode = false;
    /// <summary>
    /// 0 is the opening swing from the start pose to the left pose, 1 heads right, 2 heads left.
    /// </summary>
    private int mStep = 0;
    private RectTransform mRectform;
    private Camera mCam;
    private Quaternion mLeftQua, mRightQua, mPressQua;
    void Start()
    {
        mFlag = -1;
        // Preloading the counter with the left span means the first leg stops after moving only
        // the right span.
        if (mRightDirection) { mStep = 1; tempRightAngle = mLeftNeedAngle; }
        // A full loop crosses both spans twice, so with spans of 10 and a 2 second loop the speed
        // is 2 * 20 / 2 = 20 degrees per second.
        mNormalRoSpeed = 2 * (mLeftNeedAngle + mRightNeedAngle) / mLoopOnceTime;
        mRectform = GetComponent<RectTransform>();
        Quaternion firstQua = mRectform.rotation;

        //记录左右两边角度值
        mLeftQua = firstQua * Quaternion.Euler(0, -mLeftNeedAngle, 0);
        mRightQua = firstQua * Quaternion.Euler(0, mRightNeedAngle, 0);


        //获取摄像机
        GameObject cameraGo = GameObject.Find("UICamera");
        if (cameraGo == null)
        {
            Debug.LogError("UICamera not found.");
        }
        else
        {
            mCam = cameraGo.GetComponent<Camera>();
        }

        //监听Button的事件
        GetComponent<Button>().onClick.AddListener(() =>
        {
            //计算当前点击的位置
            Vector2 localPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), Input.mousePosition, mCam, out localPoint);

            //如果在右边,则变成快速方式
            if (localPoint.x > 0)
            {
                // A click right of the pivot aims at the left pose. When fast mode ends there, the
                // step 2 angle test passes at once and the swing goes on heading right. A click at
                // x exactly 0 changes nothing.
                mFastMode = true;
                mPressQua = mLeftQua;
                mStep = 2;
            }
            else if (localPoint.x < 0)
            {
                mFastMode = true;
                mPressQua = mRightQua;
                mStep = 1;
            }
        });
    }


    float tempAngle;
    float tempLeftAngle, tempRightAngle;
    
    void Update()
    {

        if (!mFastMode)//正常状态
        {
            //旋转的角度
            tempAngle = mNormalRoSpeed * Time.deltaTime;
            //旋转
            if (mStep == 1)//向右
            {

                tempRightAngle += tempAngle;

                // A leg ends when the degrees moved reach both spans together, or when the panel
                // is within mFixedAngle of the target, whichever comes first. The pose is then set
                // exactly, so rounding errors do not build up.
                if (tempRightAngle >= mLeftNeedAngle + mRightNeedAngle||Quaternion.Angle(mRectform.rotation,mRightQua)<mFixedAngle)
                {
                    mRectform.rotation = mRightQua;
                    tempRightAngle = 0;
                    mStep = 2;
                }
                else
                {
                    mRectform.Rotate(-mFlag * Vector3.up, tempAngle);
                }
            }
            else if (mStep == 2)//向左
            {
                tempLeftAngle += tempAngle;

                if (tempLeftAngle >= mLeftNeedAngle + mRightNeedAngle || Quaternion.Angle(mRectform.rotation, mLeftQua) < mFixedAngle)
                {
                    mRectform.rotation = mLeftQua;
                    tempLeftAngle = 0;
                    mStep = 1;
                }
                else
                {
                    mRectform.Rotate(mFlag * Vector3.up, tempAngle);
                }
            }
            else if (mStep == 0)  //初始状态 向左旋转指定的差
            {
                tempLeftAngle += tempAngle;

                if (tempLeftAngle >=  mLeftNeedAngle)
                {
                    mRectform.rotation = mLeftQua;
                    tempLeftAngle = 0;
                    mStep = 1;
                }
                else
                {
                    mRectform.Rotate(mFlag * Vector3.up, tempAngle);
                }
            }
        }
        else//快速方式
        {

            // Using t = mFastRoSpeed * deltaTime covers a fixed share of the remaining angle each
            // frame, for example 20 * 0.02 = 0.4. The panel eases in and only finishes through the
            // mFixedAngle check.
            mRectform.rotation = Quaternion.Slerp(mRectform.rotation, mPressQua, mFastRoSpeed * Time.deltaTime);

            if (Quaternion.Angle(mRectform.rotation, mPressQua) < mFixedAngle)
            {
                mRectform.rotation = mPressQua;
                tempLeftAngle = tempRightAngle = 0;
                mFastMode = false;
            }
            
        }


    }
}
