// Stand-in for FMOD's Unity emitter (FMODUnity.StudioEventEmitter): prints each event it plays.
using UnityEngine;

namespace FMODUnity
{
    public class StudioEventEmitter : MonoBehaviour
    {
        public void playOneShot(string eventPath)
        {
            Player.Log("sound: " + eventPath);
        }
    }
}
