/*
 * A player subtype that adds kickUp, a pair of four-step control sequences, and otherwise passes
 * construction and CreatePlayer unchanged to player.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;


namespace WindowsGame1
{
    public class fosforo : player
    {
        public control[,] kickUp;

        public fosforo()
            : base()
        {
           // Row 0 runs right, upright, none, k; row 1 has the same steps with left directions.
           control[,] playerup_seq = new control[2, 4]
            {
                {control.right, control.upright, control.none, control.k},
                {control.left, control.upleft, control.none, control.k}
            };
           kickUp = playerup_seq;

        }

        public override void CreatePlayer(string name, int X, int Y, int orientation, bool pactive, Color pcolor)
        {
            base.CreatePlayer(name, X, Y, orientation, pactive, pcolor);
        }

    }
}
