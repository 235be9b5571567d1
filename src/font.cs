/*
 * Draws upper-case text from one texture of character cells. Set stores the text upper-cased,
 * ConvertToSprite maps each character to the source rectangle of its cell, and Draw copies those
 * cells one after another from a given position. The texture comes from the constructor that takes
 * a ContentManager or from Load, and must be loaded before Draw.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame1
{
    public class font
    {
        public string font_path = "Content\\graphics\\font\\";

        public Color tint = Color.White;
        private bool IsVisible = true;
        private bool IsFading = false;

        public string words;
        private char[] text;
        public int x, y, scaleX, scaleY, width, height, vx, vy;

        private Texture2D f_sprite;

        public font()
        {
            words = "Hello World XNA style baby";

            y = x = 0;
            scaleY = scaleX = 50;
            height = width = 100;
            words = words.ToUpper();
            text = words.ToCharArray();  //create sep words
        }

        public font(ref ContentManager content)
        {

            f_sprite = content.Load<Texture2D>(font_path + "\\font");

            words = "Hello World XNA style baby";

            y = x = 0;
            scaleY = scaleX = 100;
            height = width = 100;
            words = words.ToUpper();
            text = words.ToCharArray();  //create sep words


        }

        public void Load(ref ContentManager content)
        {
            f_sprite = content.Load<Texture2D>(font_path + "\\font");
        }

        /// <summary>
        /// The text is upper-cased because ConvertToSprite only places capital letters, digits and
        /// space.
        /// </summary>
        public void Set(string word)
        {
            words = word.ToUpper();
        }

        /// <summary>
        /// Cells are width pixels square. Row 0 holds A to Y 100 apart, so 'C' maps to X 200. Row 1
        /// holds Z at X 0, the digits from X 200 for '0' to 1100 for '9', and space at X 2400. Any
        /// other character falls to row 1 at X 0, the same cell as Z.
        /// </summary>
        public Rectangle ConvertToSprite(char c)
        {
            //find where in the texture to take these frames from
            Rectangle temp_frame = new Rectangle();
            temp_frame.Width = temp_frame.Height = width;
            if (c == ' ')
            {
                temp_frame.Y = temp_frame.Height;
                temp_frame.X = 2400;
            }
            else if (c > '@' && c < 'Z')//65 is A
            {
                temp_frame.Y = 0;
                temp_frame.X = (c - 'A') * 100;
            }
            else //numbers & symbols start at 48 (don't have to do anything with that)
            {
                temp_frame.Y = height;
                if (c == 'Z') temp_frame.X = 0;
                else if (c > '/' && c < ':') temp_frame.X = (c - '.') * 100;   //differnce of 46
            }
            return temp_frame;
        }

        public void Draw(SpriteBatch drawBatch, Vector2 pos)
        {
            if (IsVisible)
            {
                Rectangle temp;
                // Each character moves the position a fixed 50 pixels right, while each cell is
                // drawn width pixels wide.
                for (int i = 0; i < words.Length; i++)
                {
                    temp = ConvertToSprite(words[i]);
                    drawBatch.Draw(f_sprite, pos, temp, tint);
                    pos.X += 50;
                }
            }

        }


    }
}
