/*
 * Animation playback modes; cone uses Continuous while flying and Projectile while exploding.
 */
namespace WindowsGame1
{
    public enum TextureType
    {
        Continuous,
        Hold,
        Once,
        Holding,
        OnceHold,
        Combo,
        Projectile
    }
}
