/*
 * Serializable description of one input source: either a named input axis or one component of the
 * mouse position, chosen by type.
 */
using System;
using UnityEngine;

namespace CYBEVIK.CrossPlatformInput
{
    [Serializable]
    public class AxisMapping
    {
        public enum MappingType
        {
            NamedAxis,
            MousePositionX,
            MousePositionY,
            MousePositionZ
        }

        public MappingType type;        //输入类型
        public string axisName;         //输入名称
    }
}
