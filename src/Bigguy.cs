/*
 * A player subtype with no members of its own: both its constructor and CreatePlayer pass their
 * arguments unchanged to player.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;


namespace WindowsGame1
{
    class Bigguy : player
    {

        public override void CreatePlayer(string name, int X, int Y, int orientation, bool pactive, Color pcolor)
        {
            base.CreatePlayer(name, X, Y, orientation, pactive, pcolor);
        }

        public Bigguy()
            : base()
        {
        }
    }
}
