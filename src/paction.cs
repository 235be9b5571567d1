/*
 * Projectile lifecycle: live moves and damages, impact explodes, dead is reset.
 */
namespace WindowsGame1
{
    public enum paction
    {
        live,
        impact,
        dead
    }
}
