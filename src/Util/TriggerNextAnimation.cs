/*
 * Sends a NextAnimation message to this object and its ancestors; missing receivers are ignored.
 */
using UnityEngine;

namespace Assets.Scripts.Util
{
    public class TriggerNextAnimation : MonoBehaviour
    {
        public void PlayNext()
        {
            SendMessageUpwards("NextAnimation", SendMessageOptions.DontRequireReceiver);
        }
    }
}
