/*
 * One entry of an on-screen menu: its text, position, colors and selection state, with an optional
 * strip texture drawn behind it. Update marks the element selected when the caller's choice equals
 * its index, and accumulates the millisecond counter that drives blinking. The first Draw overload
 * picks a layout from HasTexture, selected and the selecting flag. Textured entries are centered
 * on the back-buffer width over a tinted strip, and plain ones draw at x and y. The second Draw
 * places the text at a given position.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace WindowsGame1
{
    public class menu_element
    {
        // The text to be displayed

        public String text = "";

        // true if the menu element is a non-selectable label

        public bool label = false;

        // true if this label is active (can be selected by the user)

        public bool active = true;

        // A number that identifies this menu element

        public int index = 0;

        // The location of the menu element on the screen

        public int x = 0;
        public int y = 0;
        /// <summary>
        /// Accumulated by Update and read by Draw for the blink cycle.
        /// </summary>
        public int milliseconds = 0;
        /// <summary>
        /// Static, so every element shares one strip texture; each constructor that loads it
        /// replaces the shared reference.
        /// </summary>
        static public Texture2D myMenuText;


        // selected is true if this menu element is selected.

        public bool selected = false;

        // The color of the text of not selected menu
        // elements

        public Color foreColor = Color.White;

        // The color of the text of the selected element

        public Color selectedColor = Color.Lime;

        /// <summary>
        /// When true, Draw paints the strip and centers the text horizontally instead of drawing it
        /// at x.
        /// </summary>
        public bool HasTexture = false;
        public menu_element()
        {
        }

        // A constructor used to create a label.

        public menu_element(String labelText, int x, int y,
                bool isLabel)
        {
            this.x = x;
            this.y = y;
            text = labelText;
            label = isLabel;
        }

        // A constructor used to create a menu element

        // identified by 'num'

        public menu_element(int num, int x, int y,
                bool isLabel)
        {
            this.x = x;
            this.y = y;
            index = num;
            // The displayed text defaults to the number itself, so 3 shows as "3" until SetText
            // replaces it.
            text = num.ToString();
            label = isLabel;
        }
        // A constructor used to create a menu element

        // identified by 'num'

        // with texture present

        public menu_element(int num, int x, int y,
                bool isLabel, Color new_Color, ref ContentManager content, GraphicsDevice g)
        {
            this.x = x;
            this.y = y;
            index = num;
            text = num.ToString();
            label = isLabel;
            foreColor = new_Color;
            myMenuText = content.Load<Texture2D>("Content\\graphics\\menus\\menu_strip1");
            HasTexture = true;
        }

        public menu_element(int num, int x, int y,
        bool isLabel, Color new_Color, Color sel_Color, ref ContentManager content, GraphicsDevice g, bool enabled)
        {
            active = enabled;
            this.x = x;
            this.y = y;
            index = num;
            text = num.ToString();
            label = isLabel;
            foreColor = new_Color;
            selectedColor = sel_Color;
            myMenuText = content.Load<Texture2D>("Content\\graphics\\menus\\menu_strip1");
            HasTexture = true;
        }
        public menu_element(int num, int x, int y,
        bool isLabel, Color new_Color, Color sel_Color, ref ContentManager content, GraphicsDevice g, bool enabled, bool texturePresent)
        {
            active = enabled;
            this.x = x;
            this.y = y;
            index = num;
            text = num.ToString();
            label = isLabel;
            foreColor = new_Color;
            selectedColor = sel_Color;
            myMenuText = content.Load<Texture2D>("Content\\graphics\\menus\\menu_strip1");
            // The strip is loaded here too, but whether it is drawn depends on texturePresent.
            HasTexture = texturePresent;
        }
        public menu_element(String labelText, int x, int y,
               Color new_Color)
        {
            this.x = x;
            this.y = y;
            foreColor = new_Color;
        }
        public menu_element(String labelText, int x, int y,
              Color new_Color, Color newSelColor)
        {
            this.x = x;
            this.y = y;
            foreColor = new_Color;
            selectedColor = newSelColor;
        }

        // Set the text which will be shown to the user

        public void SetText(String s)
        {
            text = s;
        }

        // Update the menu element

        public void Update(int choice, ref GameTime gt)
        {
            // Labels keep their current selected value, so they never follow the choice.
            if (!label) //skip checking labels...
                selected = (choice == index);
            // Adds TimeSpan.Milliseconds, the 0 to 999 millisecond component of the real elapsed
            // time.
            milliseconds += gt.ElapsedRealTime.Milliseconds;
        }


        // Draw the menu element

        public void Draw(SpriteFont sf, ref SpriteBatch batch, float fsize, bool selecting)
        {
            if (HasTexture)
            {
                // The strip width is a fifth of the back-buffer width, scaled by 0.7 of fsize.
                // Example: a width of 800 and fsize 1 give 112, so the strip spans 448 pixels
                // starting at x 176, centered on 400.
                float stripsize = ((float)Game1.graphics.PreferredBackBufferWidth / 5) * (fsize * .7f);
                // The tint shows state: violet for the selected active entry, white for other
                // active ones, and half-transparent white for inactive ones.
                if (active)
                {
                    if (selected) batch.Draw(myMenuText, new Rectangle((int)((Game1.graphics.PreferredBackBufferWidth / 2) - (stripsize * 2)), (int)(y + sf.Spacing * fsize), (int)stripsize * 4, (int)(sf.LineSpacing * .35f)), Color.Violet);
                    else batch.Draw(myMenuText, new Rectangle((int)((Game1.graphics.PreferredBackBufferWidth / 2) - (stripsize * 2)), (int)(y + sf.Spacing * fsize), (int)stripsize * 4, (int)(sf.LineSpacing * .35f)), Color.White);
                }
                else batch.Draw(myMenuText, new Rectangle((int)((Game1.graphics.PreferredBackBufferWidth / 2) - (stripsize * 2)), (int)(y + sf.Spacing * fsize), (int)stripsize * 4, (int)(sf.LineSpacing * .35f)), new Color(new Vector4(1f, 1f, 1f, .5f)));
            }
            // A selected plain entry shown while selecting appears only while milliseconds mod 800
            // is below 500, so it is visible for 500 ms and hidden for 300 ms of each cycle.
            // Selected textured entries stay centered. When not selecting, a selected entry draws
            // 4 * fsize higher at 1.5 times fsize.
            if (selected)
            {
                //resize the font, blink the selection, animate, etc...
                if ((milliseconds % 800 < 500) && (selecting) && !HasTexture)
                {
                    if (milliseconds >= int.MaxValue)
                        milliseconds = 0;
                    // The x shift divides the text length by 5 in integers, so texts shorter than
                    // 5 characters are not shifted; the text is raised and drawn at 1.5 times
                    // fsize.
                    batch.DrawString(sf, text,
                new Vector2(x - (text.Length / 5) * Game1.gamefont.LineSpacing * Game1.gameFontSize, y - (fsize * 1.5f * Game1.gameFontSize * Game1.gamefont.LineSpacing)),
                selectedColor, 0, new Vector2(0.0f, 0.0f), (fsize * 1.5f),
                SpriteEffects.None, 0);
                }
                else if (HasTexture && selecting)
                    batch.DrawString(sf, text, new Vector2(Game1.graphics.PreferredBackBufferWidth / 2, y),
                                    selectedColor, 0, new Vector2((Game1.gamefont.MeasureString(text).X / 2), 0.0f), fsize,
                                    SpriteEffects.None, 0);
                else if (!selecting)
                    batch.DrawString(sf, text, new Vector2(x, y - 4 * fsize),
                selectedColor, 0, new Vector2(0.0f, 0.0f), (fsize * 1.5f),
                SpriteEffects.None, 0);

            }
            else
            {
                // Centered entries use half the width measured with Game1.gamefont as the origin,
                // so the middle of the text sits on the back-buffer center.
                if (HasTexture)
                    batch.DrawString(sf, text, new Vector2(Game1.graphics.PreferredBackBufferWidth / 2, y),
                                   foreColor, 0, new Vector2((Game1.gamefont.MeasureString(text).X / 2), 0.0f), fsize,
                                   SpriteEffects.None, 0);
                else
                    batch.DrawString(sf, text, new Vector2(x, y),
                        foreColor, 0, new Vector2(0.0f, 0.0f), fsize,
                        SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Draws at pos with no blink or strip; a selected entry is drawn at twice fontsize.
        /// </summary>
        public void Draw(SpriteFont sf, ref SpriteBatch batch, Vector2 pos, float fontsize)
        {
            if (selected)
            {
                fontsize *= 2;
                batch.DrawString(sf, text,
                    pos,
                    selectedColor, 0, new Vector2(0.0f, 0.0f), fontsize,
                    SpriteEffects.None, 0);
            }
            else
                batch.DrawString(sf, text,
                    pos,
                    foreColor, 0, new Vector2(0.0f, 0.0f), fontsize,
                    SpriteEffects.None, 0);
        }
    }
}
