/*
 * Inspector-set data for one vehicle, with no behaviour of its own. It holds the AI settings
 * (whether the vehicle is AI-driven, which path it follows, its brake condition, look-ahead and
 * rank) and the performance values (top speed in km/h, forward force, turn power and weight). It
 * also holds a model name and a portrait ID.
 */
using UnityEngine;

namespace Pro.Drive
{
    //车辆配置
    public class VehicleConfig : MonoBehaviour
    {
        [Header("AI属性"),Tooltip("是否是AI控制"), SerializeField]
        public bool m_isAI = true;
        [Tooltip("AI路径，AI当前的跟随路径编号"), SerializeField, Range(0, 10)]
        public int m_aiPathNumber = 0;
        [Tooltip("AI赛车的刹车条件，决定何时刹车/加速"), SerializeField]
        public AIController.BrakeCondition m_BrakeCondition;
        [Tooltip("向前观察的目标距离，使用导航分段上的顶点数目表示"), SerializeField]
        public int m_lookAhead = 200;
        [Tooltip("赛车最大速度，单位:千米/小时"),SerializeField, Header("赛车性能")]
        public float m_MaxSpeed_KPH = 260;
        [Tooltip("径向推进力量"), SerializeField, Range(0, 20)]
        public float m_forwardForce = 10;
        [Tooltip("转向漂移能力"), SerializeField, Range(0, 1)]
        public float m_turnPower = 1;
        [Tooltip("赛车重量"), SerializeField, Range(0, 200)]
        public float m_Weight = 1;
        [Tooltip("AI编号,编号排在前方的AI智能等级高，未设定将根据排序自动生成编号"), SerializeField,Range(0, 1)]
        public int m_aiNumber = -1;
        [Tooltip("模型名称"),SerializeField]
        public string m_modelName;
        [Tooltip("头像图标ID"), SerializeField]
        public int m_PortraitID;
    }

}
