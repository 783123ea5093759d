/*
 * An abstract base for one item of a UI list. A subclass receives its data through OnSetData and
 * reacts to selection in OnChangeSelect, which OnSelected and OnUnselected call with true or
 * false.
 */
using CYBEVIK.Struct.Base;

namespace CYBEVIK.UserInterface
{
    // UI列表中 的单个Item的基类
    public abstract class UIItem<T>:CYBEVIK_BehaviourBase where T : UIItemData
    {
        // 数据设置
        public abstract void OnSetData(T data);

        /// <summary>
        /// Left empty so that items add no per-update work unless a subclass overrides it.
        /// </summary>
        protected override void OnUpdate()
        {

        }

        // 被选中
        public virtual void OnSelected()
        {
            OnChangeSelect(true);
        }

        // 非选中
        public virtual void OnUnselected()
        {
            OnChangeSelect(false);
        }

        // 变化选中
        abstract protected void OnChangeSelect(bool selected);
    }

    // 数据
    public class UIItemData
    {
    }
}
