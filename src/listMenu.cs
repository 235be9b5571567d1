/*
 * A list of menu elements that forwards each Update and Draw call, with the same arguments, to
 * every element in list order. SetSelection stores a selecting flag on the list itself; the
 * elements receive only the sel argument that Draw is given.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame1
{
    public class listMenu : List<menu_element>
    {


        public listMenu()
            : base()
        {
        }

        public void Update(ref GameTime gt, int val)
        {
            foreach (menu_element m in this)
                m.Update(val, ref gt);
        }

        public void Draw(SpriteFont sf, ref SpriteBatch sb, float f_size, bool sel)
        {
            foreach (menu_element m in this)
                m.Draw(sf, ref sb, f_size, sel);
        }

        public bool selecting = false;

        public void SetSelection(bool sel_state)
        {
            selecting = sel_state;
        }


    }

}
