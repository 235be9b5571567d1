/*
 * Builds and draws the heads-up panel for the player slots: portrait, name and score, health bar,
 * power bar with level digits, super-timer bar and the match clock. Load must run first. It loads
 * the shared bar textures, sizes info to the player array and marks the active slots.
 * CreateDisplayArea then sets how many slots are drawn and places each active one in a screen
 * corner, and UpdateDisplayArea places them again. Update turns each player's health and power
 * into fractions stored in info, and Display reads those fractions along with Game1.gamers and
 * Game1.matchTimer to draw through the caller's SpriteBatch.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame1
{
    public class playerinfo
    {
        /// <summary>
        /// Includes person's face, name, position, and display values
        /// </summary>
        public struct pinfo
        {
            public Texture2D face;
            public string name;

            public Vector2 position;
            /// <summary>
            /// Only Load sets this, and only for active players; the positioning and drawing loops
            /// skip slots where it is false.
            /// </summary>
            public bool pactive;
            /// <summary>
            /// A fraction of full health set by Update and capped at 1, so 45 health is stored as
            /// 0.45.
            /// </summary>
            public float health;
            /// <summary>
            /// Player power divided by 300, so 1.0 stands for 300 power; Update does not cap it.
            /// </summary>
            public float power;
        };

        /*contains information for player*/
        public pinfo[] info;

        /*textures*/
        Texture2D health_sprite, bar_sprite, bar_Energy;

        public SpriteFont game_font;

        /*variable dimensions*/
        int scaleX = 400;
        /// <summary>
        /// scaleX and scaleY are the base bar size in pixels; every bar width and height in Display
        /// is a fraction of these two.
        /// </summary>
        int scaleY = 40;
        int side_margin = 10;
        /// <summary>
        /// The number of slots the position and draw loops walk through. CreateDisplayArea sets it,
        /// and it must not exceed info.Length or the loops index past the array.
        /// </summary>
        int p_number = 1;
        int num_active = 0;

        /// <summary>
        /// Default constructor
        /// </summary>
        public playerinfo()
        {
        }

        /// <summary>
        /// Initializes values of scoreboard for 4 player slots
        /// </summary>
        /// <param name="content">Content manager</param>
        /// <param name="p">array of players</param>
        public void Load(ref Microsoft.Xna.Framework.Content.ContentManager content, ref player[] p)
        {

            health_sprite = content.Load<Texture2D>("Content\\graphics\\display\\health");
            bar_sprite = content.Load<Texture2D>("Content\\graphics\\display\\bar");
            bar_Energy = content.Load<Texture2D>("Content\\graphics\\display\\barEnergy");
            game_font = Game1.gamefont;

            // One entry per player. Inactive players keep default entries with no face or name and
            // pactive false, so Display never touches their null strings.
            info = new pinfo[p.Length];

            //initializes values of scoreboard for 4 player slots
            for (int i = 0; i < p.Length; ++i)
            {
                if (p[i].active)
                {
                    // The portrait asset is named after the character, and the same string becomes
                    // the displayed name.
                    info[i].face = content.Load<Texture2D>(
                       "Content\\graphics\\display\\" + p[i].character);

                    info[i].name = p[i].character;
                    info[i].pactive = true;
                    num_active++;
                }
            }//end of for loop
        }//end of Load

        /// <summary>
        /// Establishes the area where the player information will be placed
        /// </summary>
        /// <param name="r">range to draw the information to</param>
        public void CreateDisplayArea(int number, Rectangle r)
        {
            p_number = number;

            for (int i = 0; i < p_number; ++i)
            {
                if(info[i].pactive)
                switch (i)
                {
                    case 0://P1
                        // Example with r.X = 0: slot 0 sits 12 pixels in from the left edge.
                        info[i].position.X = r.X+side_margin*1.2f;
                        info[i].position.Y = r.Y;
                        break;
                    case 1://P2
                        // Example with r.Width = 1280: 1280 - 400 + 100 puts slot 1 at x = 980.
                        // Slots 2 and 3 go 40 pixels below r.Height rather than relative to r.Y.
                        info[i].position.X = (r.Width - scaleX) + side_margin * 10;
                        info[i].position.Y = (r.Y);
                        break;
                    case 2://P3
                        info[i].position.X = r.X + side_margin*1.2f;
                        info[i].position.Y =(r.Height+scaleY);
                        break;
                    case 3://P4
                        info[i].position.X = (r.Width - scaleX) + side_margin * 10;
                        info[i].position.Y = (r.Height + scaleY);
                        break;
                }//end of switch
            }//end of for loop

        }//end of CreateDisplay

        public void UpdateDisplayArea(Rectangle r)
        {
            for (int i = 0; i < p_number; ++i)
            {
                if(info[i].pactive)
                switch (i)
                {
                    case 0://P1
                        // The margins here differ from CreateDisplayArea. With r.Width = 1280,
                        // slot 1 lands at 890 here but at 980 there.
                        info[i].position.X = (r.X + side_margin);
                        info[i].position.Y = r.Y;
                        break;
                    case 1://P2
                        info[i].position.X = (r.Width - scaleX + side_margin);
                        info[i].position.Y = r.Y;
                        break;
                    case 2://P3
                        info[i].position.X =  r.X + side_margin;
                        info[i].position.Y = (r.Height + scaleY);
                        break;
                    case 3://P4
                        info[i].position.X = r.Width - scaleX + side_margin;
                        info[i].position.Y = (r.Height + scaleY);
                        break;
                }//end of switch
            }//end of for loop
        }

        /// <summary>
        /// Refreshes the displayInformation everytime the variables are altered.
        /// </summary>
        /// <param name="p">array of Players</param>
        public void Update(ref player[] p)
        {
            for (int i = 0; i < p.Length; ++i)
            {
                // Health at or above 100 becomes 1, so the bar never grows past its full width.
                if (p[i].health >= 100)
                    info[i].health = 1;
                else info[i].health = (float)p[i].health / 100;

                // Example: 150 power gives 0.5.
                info[i].power = p[i].power / 300f;
            } //end of initializing the array of players info
        }

        /// <summary>
        /// Draws the values of the objects in a given range.
        /// </summary>
        /// <param name="batch">caller draws method</param>
        /// <param name="r">the range to draw the player info</param>
        public void Display(SpriteBatch batch, Rectangle r)
        {
            //set the colors to display
            Color b1 = new Color(new Vector4(0.34f, 0.73f, 0.98f, 0.7f));
            Color b2 = new Color(new Vector4(0.1f, 0.05f, 0.89f, 0.7f));

            //draws health,name, power, face
            for (int i = 0; i < p_number; i++)
            {
                if (info[i].pactive)
                {
                    Color h = new Color(new Vector4(0.9f, 1, 0.3f, 0.7f));

                    // Below 0.1, which is under 10 health, the bar is drawn in Tomato as a
                    // warning.
                    if (info[i].health < 0.1f) h = Color.Tomato;
                    // The bar width is health × 400 × 0.93. For example, 0.45 gives 167 pixels.
                    batch.Draw(health_sprite,
                        new Rectangle((int)info[i].position.X + 12, (int)info[i].position.Y + 10
                            , (int)((info[i].health) * scaleX * 0.93), scaleY / 2), h);

                    // The 50×50 portrait sits to the left of the panel and is tinted with the
                    // gamer in the same slot, so info and Game1.gamers must share indices.
                    batch.Draw(info[i].face,
                        new Rectangle((int)info[i].position.X - 50, (int)info[i].position.Y - 10
                            , 50, 50),
                            Game1.gamers[i].tint
                            );

                    batch.DrawString(game_font,
                        info[i].name.ToUpper() + " " + Game1.gamers[i].score_now.ToString("0000000"),
                        new Vector2(info[i].position.X + 50, info[i].position.Y - (game_font.LineSpacing / 1.7f) / 4)
                        , Color.White, 0, new Vector2(0, 0), Game1.gameFontSize * 0.8f
                        , SpriteEffects.None, 0);

                    // Counts whole hundreds of power. For example, 0.85 is 255 power, which gives
                    // level 2, and level 0 is not drawn.
                    int powerLevel = (int)(info[i].power * 300f) / 100;
                    if (powerLevel != 0)
                        batch.DrawString(game_font, powerLevel.ToString(),
                            new Vector2(info[i].position.X + scaleX - Game1.gamefont.LineSpacing / 8
                                , info[i].position.Y - Game1.gamefont.LineSpacing / 6)
                            , Color.White, 0, new Vector2(0, 0), Game1.gameFontSize * 2.0f
                            , SpriteEffects.None, 0);

                    // 5/6 is 250 power; from that point the power bar turns gold. At 1.0 the bar
                    // reaches 300 pixels (400 × 0.75).
                    if (info[i].power >= (5.0f/6.0f))
                        batch.Draw(health_sprite,
                            new Rectangle((int)info[i].position.X + 12, (int)info[i].position.Y + 30
                                , (int)((info[i].power) * scaleX * 0.75), scaleY / 3), Color.Gold);
                    else
                        batch.Draw(health_sprite,
                            new Rectangle((int)info[i].position.X + 12, (int)info[i].position.Y + 30
                                , (int)((info[i].power) * scaleX * 0.75), scaleY / 3), b1);

                    if (!Game1.gamers[i].superTimer.TimerDone())
                    {
                        // Draws the fraction of the super period that remains. For example, with a
                        // limit of 10000 and a count of 2500 the fraction is 0.75, giving a width
                        // of (int)(0.75 × 400 × 0.47) = 141.
                        float timeLeftSuper = Game1.gamers[i].superTimer.GetLimit() - Game1.gamers[i].superTimer.GetTimeCount();
                        float perCentage = timeLeftSuper / Game1.gamers[i].superTimer.GetLimit();
                        batch.Draw(health_sprite,
                        new Rectangle((int)info[i].position.X + 11, (int)info[i].position.Y + 43
                            , (int)((perCentage) * scaleX * 0.47), (int)(scaleY / 4.2f)), Color.YellowGreen);
                    }
                        
                    // The frames are drawn in b2 after the fills, at the same offsets as the bars
                    // they surround.
                    batch.Draw(bar_sprite,
                        new Rectangle((int)info[i].position.X + 4, (int)info[i].position.Y + 8
                            , (int)(scaleX * 0.96f), (int)(scaleY / 1.6f)), b2);

                    batch.Draw(bar_Energy,
                        new Rectangle((int)info[i].position.X + 5, (int)info[i].position.Y + 30
                            , (int)(scaleX * 0.78f), (int)(scaleY / 2.8f)), b2);

                    if (!Game1.gamers[i].superTimer.TimerDone())
                        batch.Draw(bar_sprite,
                            new Rectangle((int)info[i].position.X + 6, (int)info[i].position.Y + 43
                                , (int)(scaleX * 0.5f), (int)(scaleY / 3.8f)), b2);

                    if (info[i].power < 1)
                    {
                        // The remainder within the current hundred. For example, 255 power shows
                        // 55 just past the right end of the bar. The number is not drawn once
                        // power reaches 300.
                        powerLevel = (int)(info[i].power * 300f) % 100;

                        batch.DrawString(game_font, powerLevel.ToString(),
                        new Vector2((float)(info[i].position.X + 20 + (info[i].power) * scaleX * 0.75)
                            , info[i].position.Y + 30)
                        , Color.White, 0, new Vector2(0, 0), Game1.gameFontSize * 0.8f
                        , SpriteEffects.None, 0);
                    }
                        
                }//end of draw if
            }//end of draw for

            //draws the remaining match time
            //start for Single player/Campaign
            int timeRemaining = 0;
            // Modes other than Versus use a fixed 120-second match, and Versus uses userMatchTime
            // seconds. Integer division drops partial seconds: 120000 - 45500 gives 74.
            if (Game1.Gtype != GameType.Versus) timeRemaining = ((120 * 1000) - Game1.matchTimer.GetTimeCount()) / 1000;
            else timeRemaining = ((Game1.userMatchTime * 1000) - Game1.matchTimer.GetTimeCount()) / 1000;

            // Practice has no clock on screen.
            if (Game1.Gtype != GameType.Practice)
            {
                // The origin is half the string's width, so the text is centred on the middle of
                // the back buffer.
                batch.DrawString(game_font, "TIME",
            new Vector2(Game1.graphics.PreferredBackBufferWidth / 2, r.Y - game_font.LineSpacing / 6)
            , Color.Tomato, 0, new Vector2(Game1.gamefont.MeasureString("TIME").X / 2, 0)
            , Game1.gameFontSize * 1.2f
            , SpriteEffects.None, 0);

                batch.DrawString(game_font, timeRemaining.ToString(),
                    new Vector2(Game1.graphics.PreferredBackBufferWidth / 2, r.Y + game_font.LineSpacing / 8)
                    , Color.White, 0, new Vector2(Game1.gamefont.MeasureString(timeRemaining.ToString()).X/2, 0)
                    , Game1.gameFontSize * 1.6f
                    , SpriteEffects.None, 0);
            }
            //end of draw for Single player/Campaign
        }//end of draw
    }//end of playerinfo class
}//end of namespace
