using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame1
{
    public class Special
    {
        public string name;
        public control[,] sequence;
        public int max = 0;
        public int move_pos = 0;
        public int consumption = 50;

        /// <summary>
        /// Special move that has an input sequence for certain buttons and directions
        /// </summary>
        /// <param name="move_name">The name label of the special move</param>
        /// <param name="seq">The input sequence represented by a two-dimensional array</param>
        public Special(string move_name, control[,] seq)
        {
            name = move_name;
            this.sequence = seq;
            // Each step of the sequence takes two entries, so max is the step count; a 4x2 array
            // gives max 4. An odd total rounds down.
            max = seq.Length / 2;
        }

        public Special()
        {
        }

        /// <summary>
        /// Fills a Special made with the empty constructor. Until this runs, name and sequence are
        /// null and max is 0.
        /// </summary>
        public void Instantiate(string move_name, control[,] seq)
        {
            name = move_name;
            this.sequence = seq;
            max = seq.Length / 2;
        }

        /// <summary>
        /// Gets the input position of the special
        /// </summary>
        /// <returns>The number in the input sequence</returns>
        public int GetMPos()
        {
            return move_pos;
        }

        /// <summary>
        /// Sets the position to input
        /// </summary>
        /// <param name="num">The number representing the position</param>
        public void SetMPos(int num)
        {
            // The value is stored without a range check. Callers must keep it between 0 and max.
            move_pos = num;
        }
    }
}
