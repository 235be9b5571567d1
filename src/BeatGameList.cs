/*
 * Serializable progress record holding cleared flags, difficulty, mode settings, versus time and
 * unlock switches.
 */
using System;

namespace WindowsGame1
{
    [Serializable]
    public struct BeatGameList
    {
        public bool[] cleared;
        public int difficulty;
        public int easyMode;
        public int versusTime;
        public bool artUnlocked;
        public bool superMode;
        public bool sModeON;
    }
}
