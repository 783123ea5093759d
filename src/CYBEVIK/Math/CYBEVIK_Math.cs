/*
 * Shared numeric helpers: a serializable min/max range that scales as a unit, unit-conversion and
 * rotation constants, and static functions for signs, colours, timestamps, guarded look rotations,
 * sorted-array search, distance on a loop, easing curves and per-fixed-step smoothing. The
 * functions are independent of one another; only SmoothDamp reads outside state, the fixed time
 * step from CYBEVIK_App.
 */
using System;
using UnityEngine;
using CYBEVIK.App;

namespace CYBEVIK.Math
{
    [System.Serializable]
    public struct CYBEVIK_Region
    {
        [Tooltip("最小值")]
        [SerializeField]
        public float m_min;

        [SerializeField]
        [Tooltip("最大值")]
        public float m_max;


        public CYBEVIK_Region(float min, float max)
        {
            m_min = min;
            m_max = max;
        }

        /// <summary>
        /// Scales both ends; a negative multiplier leaves m_min above m_max.
        /// </summary>
        public static CYBEVIK_Region operator *(CYBEVIK_Region region, float multiply)
        {
            return new CYBEVIK_Region(region.m_min * multiply, region.m_max * multiply);
        }
    }


    //数学辅助类
    public class CYBEVIK_Math
    {
        /// <summary>
        /// Multiply metres per second by 3.6 for kilometres per hour; KPH2MPS is its reciprocal.
        /// </summary>
        public static float MPS2KPH = 3.6f;
        public static float KPH2MPS = 0.2777778f;

        //四元数向右拐弯90度
        public static Quaternion TurnRight = Quaternion.AngleAxis(90, Vector3.up);

        //四元数向左拐弯90度
        public static Quaternion TurnLeft = Quaternion.AngleAxis(-90, Vector3.up);

        private static Vector3 VectorZero = Vector3.zero;

        //符号
        public static int Sign(float f)
        {
            // Unlike Mathf.Sign, which returns 1 for zero, zero maps to 0 here.
            if (f == 0)
            {
                return 0;
            }

            return f < 0 ? -1 : 1;
        }

        //角速度
        public static void  SetAngularVelocity(Rigidbody rigidbody, Vector3 angularVelocity)
        {
            rigidbody.angularVelocity = angularVelocity;
        }

        //16进制 转换成 Color
        public static Color MakeColor(uint u)
        {
            // Reads the value as 0xRRGGBBAA, one byte per channel scaled to 0..1; e.g. 0xFF0000FF
            // is opaque red.
            float r = ((u >> 24) & 0xFF) / 255.0f;
            float g = ((u >> 16) & 0xFF) / 255.0f;
            float b = ((u >> 8) & 0xFF) / 255.0f;
            float a = ((u >> 0) & 0xFF) / 255.0f;
            var c = new Color(r, g, b, a);
            return c;
        }

        //获取两个数值之间的随机值
        public static float Random(float min,float max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        /// <summary>
        /// 获取当前时间
        /// </summary>
        public static long getNowTime()
        {
            DateTime date = new DateTime(1970, 1, 1);
            // Milliseconds since the epoch built above, measured from local clock time because
            // DateTime.Now is used rather than UTC.
            long lon = (long)(DateTime.Now - date).TotalMilliseconds;
            return lon;
        }

        /// <summary>  
        /// 四元数向量差 
        /// </summary> 
        /// <param name="forward">前方</param>
        public static Quaternion LookRotation(Vector3 forward)
        {
            // A zero direction yields identity rather than going to Quaternion.LookRotation, which
            // cannot build a rotation from it.
            if (forward == VectorZero)
            {
                return Quaternion.identity;
            }
            else
            {
                return Quaternion.LookRotation(forward);
            }
        }

        /// <summary>  
        /// 四元数向量差 
        /// </summary> 
        /// <param name="forward">前方</param>
        /// <param name="upward">上方</param>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upward)
        {
            if ( (upward.x == 0 && upward.y == 0 && upward.z == 0) || (forward.x == 0 && forward.y == 0 && forward.z == 0) )
            {
                return Quaternion.identity;
            }
            else
            {
                return Quaternion.LookRotation(forward, upward);
            }
        }

        /// <summary>  
        /// 二分搜索算法
        /// </summary> 
        public static int BinarySeach(float[] array, float minValue)
        {
            // Returns the index of the first element not less than minValue in an ascending array,
            // Length when all elements are smaller, or -1 for null; the array must be non-empty.
            if (array == null)
            {
                return -1;
            }

            if (minValue <= array[0])
            {
                return 0;
            }

            int c = array.Length;

            if (minValue > array[c - 1])
            {
                return c;
            }

            int a = 0;
            int b = c - 1;
            int n = (a + b) / 2;

            // Keeps array[a] < minValue <= array[b]; e.g. in {1,3,3,3,3,5}, 3 first hits index 2
            // and steps back to 1, while 4 moves a up to 4 and stops at index 5.
            while (true)
            {
                if (minValue == array[n])
                {
                    // Steps left over equal values so the first of several duplicates is returned.
                    for(; n > 0 && array[n] == array[n -1]; --n)
                    {

                    }

                    break;
                }
                else if (minValue < array[n])
                {
                    b = n;
                    n = (a + b) / 2;

                    // When the window can shrink no further, b holds the first element above
                    // minValue.
                    if (n == a)
                    {
                        n = b;
                        break;
                    }
                }
                else
                {
                    a = n;
                    n = (a + 1 + b) / 2;

                    if (n == b)
                    {
                        break;
                    }
                }
            }

            return n;
        }

        public static int Extend(int i)
        {
            return i + i;
        }


        //计算传进来的圆的周长说在的实际长度 
        public static float CircleDistance(float circleLen, float disCurrent, float disTarget)
        {
            // Positions lie along a loop of length circleLen; returns the shorter of the direct
            // gap and the gap wrapping past zero, e.g. length 100 with 10 and 90 gives min(80, 20)
            // = 20.
            if(disCurrent < disTarget)
            {
                //正向距离
                var tmp1 = disTarget - disCurrent;
                //反向距离
                var tmp2 = disCurrent - (disTarget - circleLen);

                return Mathf.Min(tmp1, tmp2);
            }
            else
            {
                //正向距离
                var tmp1 = disCurrent - disTarget;
                //反向距离
                var tmp2 = disTarget - (disCurrent - circleLen);

                return Mathf.Min(tmp1, tmp2);
            }
        }

        public static float MaxAbs(float num1 ,float num2)
        {
            float abs1 = Mathf.Abs(num1);
            float abs2 = Mathf.Abs(num2);
            
            // Ties return num2, and the signed value is returned, not the magnitude.
            if(abs1 > abs2)
            {
                return num1;
            }

            return num2;
        }

        //点集叉乘(射线的方向向量*校车的侧向量)
        public static float Cross(Vector2 v1, Vector2 v2)
        {
            // z of the 2D cross product with the sign opposite to the usual v1.x*v2.y - v1.y*v2.x,
            // so with x right and y up a positive result means v2 lies clockwise of v1.
            var cross = v2.x * v1.y - v2.y * v1.x;
            return cross;
        }

        public static int getCharCountOfNum(int number)
        {
            // Counts decimal digits plus one for a minus sign; e.g. -123 gives 4 and 0 gives 1.
            int chars = 1;
            if (number < 0)
            {
                chars++;
                number = -number;
            }
            while (number >= 10)
            {
                number /= 10;
                chars++;
            }
            return chars;
        }

        public static float SmoothDamp(float current, float target, float timeSpan)
        {
            float value = current;
            if (timeSpan > 0)
            {
                // Moves the fraction fixedDeltaTime/timeSpan of the gap per call, e.g. 0 toward 10
                // with a step of 0.02 and timeSpan 0.2 gives 1; a non-positive timeSpan returns
                // current unchanged, and a timeSpan shorter than the step overshoots.
                value = value + (target - current) * CYBEVIK_App.fixedDeltaTime / timeSpan;
            }

            return value;
        }

        //缩放范围，返回缩放后的值
        public static float RegionScale(float _base, float scaleRegion, float regionScale)
        {
            // Blends between _base (scaleRegion 0) and _base * regionScale (scaleRegion 1); e.g.
            // 10, 0.5, 2 gives 15.
            return _base * (1 - scaleRegion + regionScale * scaleRegion);
        }

        public static float FadeOut(float number, float pow = 2)
        {
            number = Mathf.Clamp01(number);
            // Ease-out curve on the clamped input; with pow 2, 0.5 gives 0.75, while FadeIn gives
            // 0.25.
            return 1 - Mathf.Pow(1 - number, pow);
        }

        public static float FadeIn(float number, float pow = 2)
        {
            number = Mathf.Clamp01(number);
            return Mathf.Pow(number, pow);
        }

    }
}
