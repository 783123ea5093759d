/*
 * Maps a 0 to 1 value onto the named axis as -1 to 1, so 0.5 gives 0.
 */
using UnityEngine;

namespace CYBEVIK.CrossPlatformInput
{
    public class InputAxisScrollbar : MonoBehaviour
    {
        public string axis;
        private void Update()
        {
        }
        public void HandleInput(float value)
        {
            CrossPlatformInputManager.SetAxis(axis, ((value*2)-1));
        }
    }
}
