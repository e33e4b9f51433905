/*
 * Declares SoundInfo, a serializable class with no members.
 */
using System;

namespace Assets.PianoTiles.Scripts.Model
{
    [Serializable]
    public class SoundInfo
    {
    }
}
