/*
 * Two serializable score records: one holds arrays of names, characters and scores for several
 * players, the other one player's entry.
 */
using System;

namespace WindowsGame1
{
    [Serializable]
    public struct SaveGameData
    {
        public string[] PlayerNames;
        public string[] PlayerCharacterUsed;
        public int[] PlayerScores;
    }
    [Serializable]
    public struct SaveGameData2
    {
        public string PlayerNames;
        public string PlayerCharacterUsed;
        public int PlayerScores;
    }
}
