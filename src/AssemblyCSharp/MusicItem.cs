/*
 * Serializable data record holding an id, a base beat value and score strings.
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
    [Serializable]
    public class MusicItem
    {
        public float baseBeats;
        public int id;
        public List<string> scores;
    }
}
