/*
 * A menu subtype that adds no members; its constructor only calls the menu constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame1
{
    class arcade : menu
    {
        public arcade()
            : base()
        {
           
        }
    }
}
