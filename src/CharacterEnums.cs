/*
 * Enumerations of fighter actions, animation sequences and lighting contexts; each value's integer
 * follows its declaration order, so reordering changes any stored or compared numbers.
 */
namespace WindowsGame1
{
    //player actions
    public enum action
    {
        stand,
        run,
        jump,
        punch,
        spunch,
        kick,
        skick,
        block,
        super,
        death,
        hurt,
        sblock,
        ko,
        stillj,
        fall,
        airb,
        sp1,
        sp2,
        win,
        combo
    }

    //animation sequences
    public enum sequence
    {
        sp1_seq,
        sp2_seq,
        sp3_seq,
        super,
        sCombo
    }

    //lightning types
    public enum LightingType
    {
        InGame,
        Menu
    }
}
