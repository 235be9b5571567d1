/*
 * Projectile kinds; cone.Fire always sets its own type to headfire.
 */
namespace WindowsGame1
{
    public enum ProjectileType
    {
        Peashooter,
        MachineGun,
        Beam,
        KiBlast,
        BFG,
        parabolic,
        fireball,
        star,
        headfire
    }
}
