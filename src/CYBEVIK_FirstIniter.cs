/*
 * Base component with an empty overridable init hook; dispose destroys it.
 */
using UnityEngine;

public class CYBEVIK_FirstIniter : MonoBehaviour
{
    //当资源管理加载完毕可以用时调用此方法
    public virtual void doFistInit()
    {

    }

    public void dispose()
    {
        Destroy(this);
    }
}
