/*
 * A player subtype whose constructor fills two public fields with fixed control sequences and
 * whose CreatePlayer passes its arguments unchanged to player.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;


namespace WindowsGame1
{
    class StickMan : player
    {

            public control[,] dragon_Seq;
            public control[,] fireball_Seq;

            public override void CreatePlayer(string name, int X, int Y, int orientation, bool pactive, Color pcolor)
            {
                base.CreatePlayer(name, X, Y, orientation, pactive, pcolor);
            }

            public StickMan()
                : base()
            {

                // Each array holds two four-step rows, row 0 using right-hand directions and row 1
                // the same steps mirrored to the left. dragon_Seq runs right, upright, none, p and
                // fireball_Seq down, downright, right, p.
                control[,] dragon_seq = new control[2, 4]
            {
                {control.right, control.upright, control.none, control.p},
                {control.left, control.upleft, control.none, control.p}
            };
            dragon_Seq = dragon_seq;

            control[,] fireball_seq = new control[2, 4]
            {
                {control.down, control.downright, control.right, control.p},
                {control.down, control.downleft, control.left, control.p}
            };
            this.fireball_Seq = fireball_seq;

           
        }

    }
}
