/*
 * Match play modes, with Options and None as the final values.
 */
using System;

namespace WindowsGame1
{
    public enum GameType
    {
        Single,
        Practice,
        Versus,
        TeamVS,
        Cooperative,
        Options,
        None
    }
}
