// Stand-in for FluffyUnderware.DevTools RangeEx attribute and Extensions class (Curvy Splines' DevTools).
using System;

namespace FluffyUnderware.DevTools
{
    /// <summary>Inspector range with label and tooltip: no effect outside the editor.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeExAttribute : Attribute
    {
        public RangeExAttribute(float min, float max, string label, string tooltip)
        {
        }
    }

    /// <summary>Named by an alias (NaviPoint.cs) that nothing uses.</summary>
    public static class Extensions
    {
    }
}
