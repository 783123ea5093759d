/*
 * Spins its object about the local z axis each frame; SetActive shows or hides the whole object.
 */
using UnityEngine;

public class LoadingBar : MonoBehaviour
{
    protected Transform m_transform;

    private void Start()
    {
        this.m_transform = base.transform;
    }

    private void Update()
    {
        Quaternion localRotation = this.m_transform.localRotation;

        Vector3 eulerAngles = localRotation.eulerAngles;
        // Adds 3 degrees per frame, so speed follows frame rate: at 60 fps one full turn takes 2
        // seconds.
        eulerAngles.z += 3f;
        localRotation.eulerAngles = eulerAngles;
        this.m_transform.localRotation = localRotation;
    }

    public void SetActive(bool active)
    {
        base.gameObject.SetActive(active);
    }
}
