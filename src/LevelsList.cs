namespace WindowsGame1
{
    //enum for the bg image to be used
    public enum bg
    {
        /// <summary>
        /// The integer values of these members are what arcade_Level.bg holds, so reordering
        /// changes which backgrounds levels use.
        /// </summary>
        mars,
        metal,
        stars,
        ice,
        water,
        sewers,
        jungle,
        stickw,
        caves,
        funky,
        lava
    }

    //characters for vs levels
    public enum characters
    {
        /// <summary>
        /// Character selection order for versus levels; values follow declaration order.
        /// </summary>
        bigguy,
        stickgirl,
        bilto,
        lily,
        guard,
        stickman,
        queeve,
        ant,
        fosforo,
        jmaikbot,
        yaatom,
        RUBIN,
        ABX
    }

    //needed to create an game sequence
    public struct arcade_Level
    {
        /// <summary>
        /// One stage of an arcade run; bg and bgm are stored as plain integers, not enums.
        /// </summary>
        public string char_name;
        public int bg;
        public int bgm;
    }
}
