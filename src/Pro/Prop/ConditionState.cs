namespace Pro.Prop
{
   /// <summary>
   /// GetIn is 0 here while TriggerResult.Success_GetIn is 1, so casting between the two is off by
   /// one.
   /// </summary>
   public enum ConditionState
    {
        /// <summary>
        /// 正反面（可进入，立即重置）
        /// </summary>
        GetIn=0,
        /// <summary>
        /// 侧面（不可进入，车子从左侧门进入，从右侧门出来）
        /// </summary>
        GetOut=1,
    }
}
