/*
 * Input commands: eight directions, attack and block buttons, menu keys, scrolling, and none for
 * no input.
 */
namespace WindowsGame1
{
    public enum control
    {
        up, down, left, 
        right, upleft, 
        upright, downleft, 
        downright, p,
        sp, k, sk, input,
        drop, blk, item,
        pwrup, pause, start,
        back, dup, ddown, 
        dleft, dright, guide,
        none, option1, option2,
        scroll_left, scroll_right
    }
}
