/*
 * Holds the game's shared static state (mode and unlock flags, world bounds, physics values,
 * player lists, timers and stage settings) and the helpers that load and draw screens for the
 * partial Game1 class. Quad helpers draw a textured quad through a BasicEffect with the shared
 * viewMatrix. Sprite and text helpers draw through a caller-supplied SpriteBatch. LoadBackground
 * first resets physics and platform settings, then applies per-stage values chosen by current_bg,
 * starts weather layers for some stages, and loads the stage's images and music cue by stage name.
 * Loading the title also loads the select screen, and CheckCharacterCleared reads the cleared
 * flags in gameBeatList to unlock the boss.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;

namespace WindowsGame1
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Set to true by CheckCharacterCleared once the first ten cleared flags are all true;
        /// nothing in this file sets it back to false.
        /// </summary>
        public static bool BossUnlocked = false;

        public static bool threadLoadDone = false;
        public static bool resourceLoadDone = false;

        public static string loadString = "Loading";

        public static bool CreateNewThread = false;

        public static bool UnlockedOption = false;
        public static string UnlockedMessage = "";

        /// <summary>
        /// Holds an array of animations. Because this is a struct, copying it copies only the array
        /// reference, so both copies share the same AnimatedTexture elements.
        /// </summary>
        public struct texturePool
        {
            public AnimatedTexture[] animations;
        }

        public static SaveGameData gameData = new SaveGameData();
        public static List<SaveGameData2> gameDatum = new List<SaveGameData2>();
        public static BeatGameList gameBeatList = new BeatGameList();
        public static bool firstSelected = false;
        public static bool sModeUnlocked = false;
        public static bool superModeON = false;
        public static bool ArtworkUnlocked = false;
        public static bool BeginnerMODE = true;
        public static int EASY_MODE = 1;

        public static int GameDifficulty = 2;

        public static bool SuperON = false;
        public static bool SuperComboON = false;


        /// <summary>
        /// Screen-sized bounds. SetTotalArea takes its origin from left_xbound and top_ybound, so
        /// with top_ybound at -1500 the total area starts well above the top of the screen.
        /// </summary>
        public static float xbound = 1280;
        public static float ybound = 720;
        public static float left_xbound = 0;
        public static float top_ybound = -1500;

        public static float level_floor = 1430;

        public static float biggestWidth = 3840;
        /// <summary>
        /// Computed once during static initialization as 3840 * 0.9 = 3456. Changing biggestWidth
        /// later does not update this value.
        /// </summary>
        public static float biggestPlayerDist = biggestWidth * 0.9f;
        public static float biggestHeight = 2160;
        public static int closest_zoom = 1;

        public static float normalSize = 400;
        /// <summary>
        /// Takes normalSize (400) once at initialization. hitAlpha below takes normalHAlpha (0.5)
        /// the same way, and neither follows later changes to its source.
        /// </summary>
        public static float hitTSize = normalSize;

        public static float normalHAlpha = 0.5f;
        public static float hitAlpha = normalHAlpha;

        public static float loadingSize = 1f;

        public static bool STARSON = false;

        public static bool STORAGE_SELECTED = false;

        public static bool paused = false;


        /// <summary>
        /// LoadBackground switches on this value by casting bg enum members to int. Any value that
        /// no case matches falls to the default, which loads the lava assets with 4 platforms.
        /// </summary>
        public static int current_bg = 0;
        //0 = Mars
        //1 = Metal
        //2 = Stars
        //3 = Ice
        //4 = Water
        //5 = Sewers
        //6 = Jungle
        //7 = Sticky
        //8 = Caves
        //9 = Funky
        //10 = Lava
        public static weather myWeather = new weather();
        /// <summary>
        /// Second weather layer. It is loaded and started together with myWeather for the water,
        /// funky and ice stages.
        /// </summary>
        public static weather myWeatherLayer2 = new weather();
        public static weather myWeatherLayer3 = new weather();

        public static int CURRENT_ROSTER_TOT = 11;

        /// <summary>
        /// LoadBackground resets GRAVITY to NORMAL_GRAVITY and FRICTION to 2 on every call. Only
        /// stars (gravity 1.4) and ice (friction 0.1) override them, so these values never carry
        /// over from one stage to the next.
        /// </summary>
        public static float GRAVITY = 2.1f;
        public static float FRICTION = 2f;
        
        /// <summary>
        /// Starts at 0. DrawButton scales its text by this value, so it has to be set to a non-zero
        /// value before any buttons are drawn.
        /// </summary>
        public static float gameFontSize = 0;

        public static float soundFXVolume = 0.3f;

        public static float soundFXPitch = 0f;
        public static float soundFXPan = 0f;

        /// <summary>
        /// 10/6 is about 1.667. original_Object_speed captures this value at startup.
        /// LoadBackground resets the current speed to 10/6 and raises it to 70/6 (about 11.67) only
        /// for the water stage.
        /// </summary>
        public static float current_Object_speed = 10f / 6f;
        public static float original_Object_speed = current_Object_speed;
        public static float temp_Object_speed = 0f;

        public static gtimer matchTimer = new gtimer(30000000);
        public static int userMatchTime = 60;
        public static bool practice_AI_ON = false;

        public static bool single_player_Defeated = true;
        public static bool single_player_GameOver = false;
        public static string single_player_Name = "nobody";
        public static Color single_player_Color = Color.White;

        /// <summary>
        /// Four slots, the same size as the gamers array.
        /// </summary>
        public static int[] player_selections = new int[4];

        public static GameState Gstate = GameState.None;

        public static List<AnimatedTexture[]> charData = new List<AnimatedTexture[]>();
        public static List<Texture2D> char_actions = new List<Texture2D>();

        public static List<player> myPlayers = new List<player>();
        public static List<player> Bots = new List<player>();
        public static List<player> Humans = new List<player>();

        public static List<string> arcade_Roster = new List<string>();
        public static int roster_Position = 0;
        public static int num_playing = 0;

        public static bool match_victory = false;

        public static platforms p1 = new platforms();

        public static gtimer stimer = new gtimer(1000);
        public static GameType Gtype = GameType.None;

        public static Cue smusic = null;
        /// <summary>
        /// Fixed at four entries. Both select-screen loaders pass it by ref to
        /// s_screen.CreateDisplayArea together with its Length, which is 4.
        /// </summary>
        public static player[] gamers = new player[4];

        /// <summary>
        /// Defaults only. LoadBackground overwrites all three values for every stage, including the
        /// default case.
        /// </summary>
        public static int platformNumber = 0;
        public static float platformSeed = 541f;
        public static float platformOffset = 0f;

        /// <summary>
        /// Resizes the shared quad to the source rectangle, flipped by face, and places it in the
        /// world. Rotation about Z is applied before the translation, so the quad spins about its
        /// own origin rather than around the world origin. Example: screenpos (100, 200, 64, ...)
        /// gives a translation of 100 + 32 = 132 on X and -200 on Y. Y is negated because the world
        /// Y axis points up while screen Y points down.
        /// </summary>
        public void DrawQuad(ref Texture2D myTex, Rectangle screenpos, Rectangle source, SpriteEffects face, float alpha, float rotation)
        {
            try
            {
                quad.SetSize(source.Width, source.Height, face);
                sFX.Texture = myTex;
                sFX.World = Matrix.CreateRotationZ(rotation) * Matrix.CreateTranslation(screenpos.X + Math.Abs(screenpos.Width / 2), -screenpos.Y, 0);
                sFX.View = viewMatrix;
                sFX.Alpha = alpha;

                sFX.Begin();
                foreach (EffectPass pass in sFX.CurrentTechnique.Passes)
                {
                    pass.Begin();
                    graphics.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(
                        PrimitiveType.TriangleStrip, quad.Vertices, 0, 4, quad.Indexes, 0, 2);
                    pass.End();
                }
                sFX.End();
                // Put alpha back to 1 so later draws through sFX are not left translucent.
                sFX.Alpha = 1f;

            }
            catch (Exception xFail)
            {
                throw (xFail);
            }
        }

        /// <summary>
        /// Draws a centered label at pos, with an optional translucent bar behind it and an
        /// optional button icon beside the label. The second assignment replaces the first, so the
        /// text scale ends up as gameFontSize * gameFontSize * 5. Example: a gameFontSize of 0.3
        /// gives textSize 1.5 and a drawn scale of 0.45.
        /// </summary>
        public static void DrawButton(SpriteBatch batch, string text, string text2, Vector2 size, Vector2 pos, Texture2D button, Color btn_color, bool bg)
        {
            float textSize = (size.X / gameFontSize) / 19.23077f;
            textSize = gameFontSize * 5;
            if (bg)
            {
                Color b = new Color(new Vector4(.7f, .7f, .9f, 0.8f));
                // The bar is ten times the button width and centered on pos.X, with its top a
                // quarter of the button height below pos.Y. Example: size (40, 40) at pos (640,
                // 300) gives the rectangle (440, 310, 400, 40).
                batch.Draw(Game1.backdrop, new Rectangle((int)(pos.X - (size.X * 10) / 2), (int)(pos.Y + (size.Y / 4)), (int)(size.X * 10), (int)size.Y), b);
            }

            // The icon's X starts half the label width left of pos.X, moves right by the width of
            // text plus three spaces, and then back by size.X / 2.1. This puts the icon between
            // text and text2.
            if (button != null)
                batch.Draw(button, new Rectangle((int)(pos.X - gamefont.MeasureString(text + "  " + text2).X / 2 + gamefont.MeasureString(text + "   ").X - ((int)(size.X / 2.1f))), (int)(pos.Y + size.Y / 4 - gameFontSize * textSize), (int)(size.X), (int)(size.Y)), Color.White);

            // The origin is half the measured label width, so the string is centered on pos.X. It
            // is drawn at layer depth 0.5.
            batch.DrawString(gamefont, " " + text + "  " + text2, new Vector2(pos.X, pos.Y),
                btn_color, 0, new Vector2(gamefont.MeasureString(" " + text + "  " + text2).X / 2, 0), gameFontSize * textSize, SpriteEffects.None, 0.5f);
        }

        /// <summary>
        /// Same layout as the other overload, but the scale comes from the button width. Here
        /// textSize = size.X / gameFontSize / 19.23077, so the drawn scale gameFontSize * textSize
        /// reduces to size.X / 19.23077. Example: size.X 40 gives a scale of about 2.08.
        /// </summary>
        public static void DrawButton(SpriteBatch batch, string text, string text2, Vector2 size, Vector2 pos, Texture2D button, Color btn_color, bool bg, float rot)
        {
            float textSize = (size.X / gameFontSize) / 19.23077f;
            if (bg)
            {
                Color b = new Color(new Vector4(.7f, .7f, .9f, 0.8f));
                batch.Draw(Game1.backdrop, new Rectangle((int)(pos.X - (size.X * 10) / 2), (int)(pos.Y + (size.Y / 4)), (int)(size.X * 10), (int)size.Y), b);
            }

            // The icon offset uses the width of text alone and size.X / 2. The icon is rotated by
            // rot around its top-left corner (origin Vector2.Zero) at layer depth 0.5.
            if (button != null)
                batch.Draw(button, new Rectangle((int)(pos.X - gamefont.MeasureString(text + "  " + text2).X / 2 + gamefont.MeasureString(text).X - ((int)(size.X / 2))),
                        (int)(pos.Y + size.Y / 4 - gameFontSize * textSize), (int)(size.X), (int)(size.Y)), null, Color.White, rot, Vector2.Zero, SpriteEffects.None, 0.5f);

            // Five spaces separate text and text2 here, with no leading space, and the result is
            // centered on pos.X.
            batch.DrawString(gamefont, text + "     " + text2, new Vector2(pos.X, pos.Y), btn_color,
                0, new Vector2(gamefont.MeasureString(text + "     " + text2).X / 2, 0), gameFontSize * textSize, SpriteEffects.None, 0.5f);
        }

        /// <summary>
        /// Rebuilds the select-screen display area from gamers and view without reloading any
        /// content.
        /// </summary>
        protected void LoadSelectionScreens()
        {
            s_screen.CreateDisplayArea(ref gamers, gamers.Length, view);
        }

        /// <summary>
        /// Loads the backdrop, the planet image and the controller icons. It then runs
        /// s_screen.Load with the content manager and gameBeatList before building the display
        /// area.
        /// </summary>
        protected void LoadSelectScreens_Beginning()
        {
            backdrop = content.Load<Texture2D>("Content\\graphics\\gradient_bd");

            selectscreen = content.Load<Texture2D>("Content\\backgrounds\\planet");
            A_Button = content.Load<Texture2D>("Content\\graphics\\controller\\a_btn");
            B_Button = content.Load<Texture2D>("Content\\graphics\\controller\\b_btn");
            X_Button = content.Load<Texture2D>("Content\\graphics\\controller\\x_btn");

            Scrolling = content.Load<Texture2D>("Content\\graphics\\controller\\scroll");

            s_screen.Load(ref content, false, ref gameBeatList);
            s_screen.CreateDisplayArea(ref gamers, gamers.Length, view);
        }

        /// <summary>
        /// Checks only indexes 0 through 9, so cleared must have at least ten entries. The cleared
        /// record is then passed to s_screen whether or not the boss was unlocked.
        /// </summary>
        protected void CheckCharacterCleared()
        {
            if (gameBeatList.cleared[0] && gameBeatList.cleared[1] && gameBeatList.cleared[2] && gameBeatList.cleared[3] && gameBeatList.cleared[4] &&
                gameBeatList.cleared[5] && gameBeatList.cleared[6] && gameBeatList.cleared[7] && gameBeatList.cleared[8] && gameBeatList.cleared[9])
                BossUnlocked = true;

            s_screen.CheckClearedRecord(ref gameBeatList);
        }

        protected void UnloadSelectionScreen()
        {
            selectscreen.Dispose();
        }

        protected void LoadPausedImage()
        {
            pausedimage = content.Load<Texture2D>("Content\\graphics\\paused");
        }

        protected void UnloadPausedImage()
        {
            pausedimage.Dispose();
        }


        /// <summary>
        /// Loads the title-screen textures and then the select-screen assets through
        /// LoadSelectScreens_Beginning. Calling this method alone therefore prepares both screens.
        /// </summary>
        protected void LoadTitle()
        {

            logoimage = content.Load<Texture2D>("Content\\graphics\\Logo");
            titleimage = content.Load<Texture2D>("Content\\graphics\\titlescreen");
            comboSFX = content.Load<Texture2D>("Content\\graphics\\fx\\scomboRip");
            starsImage = content.Load<Texture2D>("Content\\graphics\\starshow");

            // A second assignment to titleimage. The blue background loaded here is the texture
            // that remains in titleimage.
            titleimage = content.Load<Texture2D>("Content\\backgrounds\\blue");

            hitFXTexture = content.Load<Texture2D>("Content\\graphics\\fx\\hit");

            LoadSelectScreens_Beginning();
        }

        /// <summary>
        /// Also disposes selectscreen, which the select screen shares. That texture must be loaded
        /// again before the select screen is drawn.
        /// </summary>
        protected void UnloadTitle()
        {
            gameinfo.Dispose();
            selectscreen.Dispose();
            logoimage.Dispose();
            titleimage.Dispose();
        }

        /// <summary>
        /// LoadBackground later replaces foreground with the stage's own _fore texture.
        /// </summary>
        protected void LoadForeground()
        {
            foreground = content.Load<Texture2D>(background_path + "bgm3f");
        }

        protected void LoadBackground()
        {
            // Set the platform number and seed.
            GRAVITY = NORMAL_GRAVITY;
            // Reset to the defaults before the switch so that values set for the previous stage do
            // not leak into this one. Each case then overrides only what differs.
            FRICTION = 2.0f;
            current_Object_speed = (10f / 6f);
            platformNumber = 6;
            platformSeed = view.Width / 2.5f;
            platformOffset = 500;


            // Most stages derive the platform seed from view.Width. Example: mars at a view width
            // of 1280 gives a seed of 1280 * 0.79105 ≈ 1012.5, with offset 211 and 7 platforms.
            switch (current_bg)
            {
                case (int)bg.mars:
                    bg_name = "mars";
                    platformNumber = 7;
                    platformSeed = view.Width * 0.79105f;
                    platformOffset = 211;

                    break;
                case (int)bg.stars:
                    bg_name = "stars";
                    platformNumber = 5;
                    platformSeed = view.Width / 2.5f;
                    platformOffset = 400;
                    GRAVITY = 1.4f;

                    break;
                case (int)bg.sewers:
                    bg_name = "sewers";
                    platformNumber = 8;
                    platformSeed = view.Width * 0.70566f;
                    platformOffset = 215;
                    break;
                case (int)bg.water:
                    bg_name = "water";


                    platformNumber = 7;
                    // Water and ice take the seed from the preferred back-buffer width and the
                    // offset from screenheight instead of view. Example: a width of 1280 gives a
                    // seed of about 1696.6, and a screenheight of 720 gives an offset of about
                    // 730.3.
                    platformSeed = (graphics.PreferredBackBufferWidth * 1.3255f);
                        platformOffset = (screenheight * 1.01426f);
                   // Both bubble layers cover the same area: X at half the total width minus 150,
                   // Y at -300, the full total width, and twice the total height. They get
                   // different second arguments and opposite 5-degree angles.
                   myWeather.LoadWeather("bubbles", -3, 1, new Rectangle(totalview.Width / 2 - 150, -300, (int)(totalview.Width * 1f), totalview.Height * 2), ref content, MathHelper.ToRadians(5f));
                   myWeatherLayer2.LoadWeather("bubbles", -1.5f, 1, new Rectangle(totalview.Width / 2 - 150, -300, (int)(totalview.Width * 1f), totalview.Height * 2), ref content, MathHelper.ToRadians(-5f));
                   myWeather.Start();
                   myWeatherLayer2.Start();
                    current_Object_speed = 70f / 6f;


                    break;
                case (int)bg.metal:
                    bg_name = "metal";
                    platformNumber = 7;
                    platformSeed = view.Width * 0.77344f;
                    platformOffset = 221;
                    break;
                case (int)bg.funky:
                    bg_name = "funky";
                    platformNumber = 10;
                    platformSeed = view.Width * 0.410f;
                    platformOffset = 418;
                    // The two rain layers use growing areas (1.1x and 1.2x the width) and the same
                    // -15 degree angle.
                    myWeather.LoadWeather("rain", 26f, 1, new Rectangle(totalview.Width / 2 - 150, -300, (int)(totalview.Width * 1.1f), (int)(totalview.Height * 2.1f)), ref content, MathHelper.ToRadians(-15f));
                    myWeatherLayer2.LoadWeather("rain", 35f, 1, new Rectangle(totalview.Width / 2 - 150, -300, (int)(totalview.Width * 1.2f), (int)(totalview.Height * 2.2f)), ref content, MathHelper.ToRadians(-15f));
                    myWeather.Start();
                    myWeatherLayer2.Start();
                    break;
                case (int)bg.ice:
                    bg_name = "ice";
                    platformNumber = 10;
                    platformSeed = (graphics.PreferredBackBufferWidth * 1.3255f);
                    
                    // Ice also drops FRICTION to 0.1 below, far under the default of 2.
                    platformOffset = (screenheight * 0.174f);
                    myWeather.LoadWeather("blizzard", 1.5f, 1, new Rectangle(totalview.Width / 2 - 150, -300, (int)(totalview.Width * 1f), totalview.Height * 2), ref content);
                    myWeatherLayer2.LoadWeather("blizzard", 3.2f, 1, new Rectangle(totalview.Width / 2 - 150, -300, (int)(totalview.Width * 1.2f), (int)(totalview.Height * 2.2f)), ref content, MathHelper.ToRadians(25));
                    myWeather.Start();
                    myWeatherLayer2.Start();
                    FRICTION = 0.1f;
                    break;
                case (int)bg.caves:
                    bg_name = "caves";
                    platformNumber = 8;
                    platformSeed = view.Width * 0.70566f;
                    platformOffset = 209;
                    break;
                case (int)bg.lava:
                    bg_name = "lava";
                    platformNumber = 8;
                    platformSeed = view.Width * 0.785169f;
                    platformOffset = 222;
                    break;
                case (int)bg.jungle:
                    bg_name = "jungle";
                    platformNumber = 10;
                    platformSeed = view.Width * 0.77566f;
                    platformOffset = 217;
                    break;
                case (int)bg.stickw:
                    bg_name = "stickw";
                    platformNumber = 8;
                    platformSeed = view.Width * 0.79105f;
                    platformOffset = 222;
                    break;
                default:
                    bg_name = "lava";
                    platformNumber = 4;
                    platformSeed = view.Width * 0.674f;
                    platformOffset = 450;
                    break;
            }
            // Assets sit in a folder named after the stage, for example mars\\mars,
            // mars\\mars_floor and mars\\mars_fore under background_path. They load through
            // charContent, not content. The music cue is fetched here but not played.
            bgImage = charContent.Load<Texture2D>(background_path + bg_name + "\\" + bg_name);
            bgFloor = charContent.Load<Texture2D>(background_path + bg_name + "\\" + bg_name + "_floor");
            foreground = charContent.Load<Texture2D>(background_path + bg_name + "\\" + bg_name + "_fore");
            gmusic = m_SoundBank.GetCue(bg_name);

        }


        /// <summary>
        /// Places the quad at (w/2 - 150, -300), the same -150 and -300 offsets used for the
        /// weather areas.
        /// </summary>
        protected void DrawTexture(ref BasicEffect qE, ref Quad quad, ref Texture2D image, float w, float h)
        {
            quad.SetSize(w, h);
            qE.Texture = image;
            qE.World = Matrix.CreateTranslation((w / 2) - 150, -300, 0);
            qE.View = viewMatrix;
            qE.Begin();
            foreach (EffectPass pass in qE.CurrentTechnique.Passes)
            {
                pass.Begin();
                graphics.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(
                    PrimitiveType.TriangleStrip, quad.Vertices, 0, 4, quad.Indexes, 0, 2);
                pass.End();
            }
            qE.End();
        }

        /// <summary>
        /// Draws with the caller's world matrix as given, so the position, rotation and scale all
        /// come from wMatrix.
        /// </summary>
        protected void DrawFMV(ref BasicEffect qE, ref Quad quad, ref Texture2D image, float w, float h, ref Matrix wMatrix)
        {
            quad.SetSize(w, h);
            qE.Texture = image;
            qE.World = wMatrix;
            qE.View = viewMatrix;
            qE.Begin();
            foreach (EffectPass pass in qE.CurrentTechnique.Passes)
            {
                pass.Begin();
                graphics.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(
                    PrimitiveType.TriangleStrip, quad.Vertices, 0, 4, quad.Indexes, 0, 2);
                pass.End();
            }
            qE.End();
        }

        /// <summary>
        /// z is not used. x and y become the world translation directly, with no Y negation, unlike
        /// DrawQuad.
        /// </summary>
        protected void DrawTexture(ref BasicEffect qE, ref Quad quad, ref Texture2D image, float w, float h, int x, int y, double z)
        {
            quad.SetSize(w, h);
            qE.Texture = image;
            qE.World = Matrix.CreateTranslation(x, y, 0);
            qE.View = viewMatrix;
            qE.Begin();
            foreach (EffectPass pass in qE.CurrentTechnique.Passes)
            {
                pass.Begin();
                graphics.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(
                    PrimitiveType.TriangleStrip, quad.Vertices, 0, 4, quad.Indexes, 0, 2);
                pass.End();
            }
            qE.End();
        }
        /// <summary>
        /// Same steps as the positioned DrawTexture overload.
        /// </summary>
        protected void DrawFloor(ref BasicEffect qE, ref Quad quad, ref Texture2D image, float w, float h, int x, int y, double z)
        {
            quad.SetSize(w, h);
            qE.Texture = image;
            qE.World = Matrix.CreateTranslation(x, y, 0);
            qE.View = viewMatrix;
            qE.Begin();
            foreach (EffectPass pass in qE.CurrentTechnique.Passes)
            {
                pass.Begin();
                graphics.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(
                    PrimitiveType.TriangleStrip, quad.Vertices, 0, 4, quad.Indexes, 0, 2);
                pass.End();
            }
            qE.End();
        }

        /// <summary>
        /// Applies alpha only for this draw and restores it to 1 after End, so the shared effect
        /// stays opaque for later calls.
        /// </summary>
        protected void DrawTexture(ref BasicEffect qE, ref Quad quad, ref Texture2D image, float w, float h, int x, int y, double z, float alpha)
        {
            quad.SetSize(w, h);
            qE.Texture = image;
            qE.Alpha = alpha;
            qE.World = Matrix.CreateTranslation(x, y, 0);
            qE.View = viewMatrix;
            qE.Begin();
            foreach (EffectPass pass in qE.CurrentTechnique.Passes)
            {
                pass.Begin();
                graphics.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(
                    PrimitiveType.TriangleStrip, quad.Vertices, 0, 4, quad.Indexes, 0, 2);
                pass.End();
            }
            qE.End();
            qE.Alpha = 1f;

        }

        /// <summary>
        /// Stretches the current foreground over the whole screen, screenwidth by screenheight,
        /// starting at (0, 0).
        /// </summary>
        protected void DrawForeground(SpriteBatch fore)
        {
            Rectangle pos = new Rectangle(0, 0, screenwidth, screenheight);

            fore.Draw(foreground, pos, Color.White);
        }

        protected void DrawForeground(SpriteBatch fore, Rectangle pos)
        {
            fore.Draw(foreground, pos, Color.White);

        }

        /// <summary>
        /// Fills the screen with image, untinted.
        /// </summary>
        protected void DrawTitle(SpriteBatch title, Texture2D image)
        {
            Rectangle pos = new Rectangle(0, 0, screenwidth, screenheight);

            title.Draw(image, pos, Color.White);
        }

        protected void DrawTitle(SpriteBatch title, Texture2D image, Rectangle pos)
        {
            title.Draw(image, pos, Color.White);

        }
        /// <summary>
        /// Draws the stage image loaded by LoadBackground into the given rectangle.
        /// </summary>
        protected void DrawBackground(SpriteBatch back, Rectangle bg_pos)
        {
            back.Draw(bgImage, bg_pos, Color.White);
        }

        protected void DrawBackground(SpriteBatch back)
        {
            Rectangle pos = new Rectangle(0, 0, screenwidth, screenheight);
            back.Draw(bgImage, pos, Color.White);


        }
        /// <summary>
        /// Only the size of v is used, doubled. The origin comes from the static bounds. Example: a
        /// view of 1280x720 gives (0, -1500, 2560, 1440).
        /// </summary>
        protected Rectangle SetTotalArea(Rectangle v)
        {
            Rectangle tview = new Rectangle();
            tview.X = (int)Game1.left_xbound;
            tview.Y = (int)Game1.top_ybound;
            tview.Width = v.Width * 2;
            tview.Height = v.Height * 2;
            return tview;
        }

    }

} // END NAMESPACE WindowsGame1
