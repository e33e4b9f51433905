/*
 * Holds one tile row's height data and two sound lists, left and right, and records the larger
 * list count. The constructor copies both lists; position is not set here.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.PianoTiles.Scripts.Model
{

    public class RectangleSound
    {

        public int heightRectangleInRow;
        public float defaultHeight;
        public Vector3 position;
        public List<SoundInfo> soundLeft;
        public List<SoundInfo> soundRight;
        public int maxSoundCount;

        public RectangleSound(int heightRecInRow, float defaultHeight, List<SoundInfo> sLeft, List<SoundInfo> sRight)
        {
            heightRectangleInRow = heightRecInRow;
            this.defaultHeight = defaultHeight;
            // ToList makes new lists, so later changes to the caller's lists do not reach this
            // object. For example, 3 left and 5 right sounds give maxSoundCount 5.
            soundLeft = sLeft.ToList();
            soundRight = sRight.ToList();
            maxSoundCount = System.Math.Max(soundLeft.Count, soundRight.Count);
        }
    }
}
