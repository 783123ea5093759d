/*
 * Once, in Start, moves this object to the centre of its parent's mesh bounds, converting that
 * world-space centre into parent-local coordinates. It stops with a logged error if the parent,
 * the FS_ShadowSimple component or the parent's MeshRenderer is missing.
 */
using UnityEngine;

public class SetShadowPos : MonoBehaviour {

    private Transform m_parent;
    private FS_ShadowSimple m_shadow;

	// Use this for initialization
	void Start () {
        m_parent = transform.parent;
        if (m_parent == null)
        {
            Debug.LogError(name + " parent is null");
            return;
        }

        m_shadow = GetComponent<FS_ShadowSimple>();
        if (m_shadow == null)
        {
            Debug.LogError(name + " FS_ShadowSimple is null");
            return; 
        }

        MeshRenderer render = m_parent.GetComponent<MeshRenderer>();
        if (render == null)
        {
            Debug.LogError(name + "parent meshrender is null");
            return; 
        }

        transform.localPosition = m_parent.InverseTransformPoint(render.bounds.center);
	}
	
    void Update()
    {
    }
}
