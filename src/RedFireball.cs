/*
 * A fireball variant that renames itself redfireball after the base constructor runs, so its
 * textures and sounds load from that folder.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame1
{
    public class RedFireball : projectile
    {
        static AnimatedTexture projectile1 = new AnimatedTexture();

        public RedFireball()
        {
            pname = "redfireball";
            // Hitbox insets are a tenth of the size.
            this.scalingXfactor = (int)(this.scaleX * .1);
            this.scalingYfactor = (int)(this.scaleY * .1);
            this.projectile_damage = this.old_damage;
            this.old_ScaleX = this.old_ScaleY = scaleX;
        }
    }
}
