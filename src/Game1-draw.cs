/*
 * Draws one frame by switching on Gstate and painting the screen for that state. Update code
 * changes only Gstate and the fields each branch reads, such as endingText, ending, creditPos, the
 * timers and the menus, and that is enough to change what appears. The fight states draw
 * background, floor and foreground quads through DrawTexture and DrawFloor. Players, projectiles
 * and weather go through PlaygroundBatch, the HUD through ForegroundBatch, and pause and victory
 * overlays through TitleBatch. Most text is centred by passing half its measured width as the
 * DrawString origin. Every branch that begins a batch ends it within the same branch, and
 * base.Draw runs after the switch for every state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;


namespace WindowsGame1
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

      

        /// <summary>
        /// Draw
        /// </summary>        
        protected override void Draw(GameTime gameTime)
        {
            // While SuperComboON is set the clear is skipped, so this frame draws over whatever
            // the back buffer already holds. Quit, ErrorPage, HowToPlay and Options still clear on
            // their own.
            if(!SuperComboON)
              graphics.GraphicsDevice.Clear(Color.Black);

            // Set before the switch, so any branch that draws quads through DrawTexture or
            // DrawFloor finds quadVertexDec1 already in place.
            graphics.GraphicsDevice.VertexDeclaration = quadVertexDec1;
            switch (Gstate)
            {

                   // Nothing is drawn in this state. The frame shows only the clear, or the old
                   // contents when SuperComboON skipped it.
                   case GameState.LoadTextures:
                     if (!Guide.IsVisible)
                       {
                        }

                      break;

                 // Boot screen. A fixed welcome line is shown first, then endingText once
                 // timeoutCount reaches 5000.
                 case GameState.Booting:
                        TitleBatch.Begin();

                        // Below 5000 the welcome line is anchored at the exact screen centre. The
                        // origin is half its unscaled width, so it stays centred at any
                        // gameFontSize. From 5000 on, endingText is centred horizontally at
                        // view.Top instead.
                        if (timeoutCount < 5000)
                            TitleBatch.DrawString(gamefont, "WELCOME TO DORROLIX ENTERTAINMENT", new Vector2(graphics.PreferredBackBufferWidth / 2, graphics.PreferredBackBufferHeight/2),
                            Color.White,
                            0,
                            new Vector2(gamefont.MeasureString("WELCOME TO DORROLIX ENTERTAINMENT").X / 2, 0),
                            gameFontSize,
                            SpriteEffects.None,
                            0.5f);
                        else
                            TitleBatch.DrawString(gamefont, endingText, new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top),
                           Color.White,
                           0,
                           new Vector2(gamefont.MeasureString(endingText).X / 2, 0),
                           gameFontSize,
                           SpriteEffects.None,
                           0.5f);

                        TitleBatch.End();

                      break;

                   // Pre-fight intro. It draws the same layered scene as PlayGame without
                   // projectiles, stars, super flash or HUD, then puts a large READY!/FIGHT!
                   // banner on top.
                   case GameState.PreGame:
                        // The background scrolls at half the camera's displacement from
                        // cameraCenter. For example, with totalview.Width 1280 and the camera 100
                        // units right of centre, x = 640 - 150 - 50 = 440.
                        DrawTexture(ref quadEffect, ref quad, ref bgImage, totalview.Width * 1.0f, totalview.Height * 1.0f,
                            (int)(totalview.Width / 2 - 150 - (playCamera.myCamera.X - playCamera.cameraCenter.X) * 0.5f), -300, 0);
                        // The floor ignores the camera. It is 1.3 times the view wide and 0.15
                        // times the view tall, at a fixed y of -1220.
                        DrawFloor(ref quadEffect, ref quad, ref bgFloor, totalview.Width * 1.3f, totalview.Height * 0.15f,
                          totalview.Width / 2 - 150, -1220, 0);

                        PlaygroundBatch.Begin();
                      
                        p1.Draw(graphics.GraphicsDevice);
                        
                      
                        // Only players whose active flag is set are drawn. PlaygroundBatch was
                        // begun with default settings, so sprites keep this order and later
                        // entries in gamers cover earlier ones where they overlap.
                        foreach (player a in gamers)
                        {
                            if (a.active)
                                a.Draw(PlaygroundBatch);
                            
                        }
                      

                        // The foreground layer is 1.4 times the view in both directions and is
                        // placed by foreX and foreY, which this method reads but never changes.
                        DrawTexture(ref quadEffect, ref quad, ref foreground, totalview.Width * 1.4f, totalview.Height * 1.4f, foreX, foreY, 0);
                        // The two weather layers are drawn in sequence, so the second paints over
                        // the first.
                        myWeather.Draw();
                        myWeatherLayer2.Draw();

                        PlaygroundBatch.End();

                        // The banner reads READY! until matchTimer passes 2000, then FIGHT!.
                        string title = "READY!";
                        if (matchTimer.GetTimeCount() > 2000)
                            title = "FIGHT!";

                       ForegroundBatch.Begin();
                       // Drawn at five times gameFontSize. SpriteBatch applies the origin before
                       // scaling, so using half the unscaled width as origin keeps the word
                       // centred on the screen midpoint at any scale.
                       ForegroundBatch.DrawString(gamefont, title, new Vector2(graphics.PreferredBackBufferWidth / 2, view.Height / 2),
                           Color.White,
                           0,
                           new Vector2(gamefont.MeasureString(title).X / 2, 0),
                           gameFontSize * 5,
                           SpriteEffects.None,
                           0.5f);

                       ForegroundBatch.End();
                        break;

                   // Story screen. It layers a full-screen title image, a square `ending` picture
                   // at top centre, a tinted panel, endingText below the picture, and an A-button
                   // prompt.
                   case GameState.Prelude:

                        TitleBatch.Begin();

                        // The picture is a square whose side is 32% of the back-buffer height. At
                        // 720 pixels high that is (int)(230.4) = 230.
                        int endswidth = (int)(graphics.PreferredBackBufferHeight * 0.32);
                        int endsheight = endswidth;
                        Color tint = new Color(new Vector4(0.49f, 0.4f, 0.52f, 0.8f));
                        int backwidth,backheight;

                        backheight = (int)(graphics.PreferredBackBufferHeight * 0.45f);
                        backwidth = (int)(graphics.PreferredBackBufferWidth * 0.2f);
                        
                        TitleBatch.Draw(titleimage, new Rectangle(0, 0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight), Color.White);
                        TitleBatch.Draw(ending, new Rectangle(graphics.PreferredBackBufferWidth / 2 - endswidth / 2, view.Top,
                            endswidth, endsheight), Color.White);

                        // lineshort is two less than the index of the first newline, so Substring
                        // measures the first line minus its last two characters. endingText must
                        // contain a newline at index 2 or later; a missing newline gives -3 and
                        // Substring throws.
                        int lineshort = endingText.IndexOf('\n') - 2;
                        // The panel is centred horizontally: left edge at centre minus 1.9 ×
                        // endswidth, width 3.8 × endswidth. At 1280×720 with endswidth 230: left
                        // 640 - 437 = 203, width 874, top (int)(360 - 76.7) = 283, height
                        // (int)(324 × 1.1) = 356.
                        TitleBatch.Draw(backdrop, new Rectangle(graphics.PreferredBackBufferWidth / 2 - (int)(endswidth * 1.9f),
                             (int)(graphics.PreferredBackBufferHeight / 2 - endsheight / 3.0f), (int)(endswidth *  3.8f), (int)(backheight * 1.1)), tint);


                        // The text starts just below the picture (view.Top + endsheight). Its x is
                        // centre, minus half the picture width, minus (measured first-line width /
                        // 6.5 - LineSpacing). With a zero origin this is the left edge of the
                        // block.
                        TitleBatch.DrawString(gamefont, endingText, new Vector2(graphics.PreferredBackBufferWidth / 2 - endswidth / 2 -
                            (gamefont.MeasureString(endingText.Substring(0, lineshort)).X / 6.5f - gamefont.LineSpacing),
                            view.Top + endsheight),
                           Color.White,
                           0,
                           new Vector2(0, 0),
                           gameFontSize,
                           SpriteEffects.None,
                           0.5f);

                        // This call shape recurs across the screens: leading and trailing text, a
                        // 45×45 vector, an anchor point, a button texture, a colour and a flag.
                        // Here the anchor sits a sixth of a line above view.Bottom.
                        DrawButton(TitleBatch, "Press ",
                            " To Continue", 
                            new Vector2(45, 45),
                        new Vector2(graphics.PreferredBackBufferWidth / 2,
                             view.Bottom - gamefont.LineSpacing/6),
                                 A_Button, Color.SkyBlue, false);
                         
                        TitleBatch.End();

                        break;

                   // The pause and victory states fall through to the full fight scene, so their
                   // overlays are drawn on top of the live stage instead of on an empty screen.
                   case GameState.PlayGame:
                   case GameState.PauseMenu:
                   case GameState.Victory:

                       // Same parallax background and fixed floor as PreGame, using the same
                       // half-speed camera offset.
                       DrawTexture(ref quadEffect, ref quad, ref bgImage, totalview.Width * 1.0f, totalview.Height * 1.0f,
                           (int)(totalview.Width / 2  - 150 - (playCamera.myCamera.X - playCamera.cameraCenter.X) * 0.5f), -300, 0);
                       DrawFloor(ref quadEffect, ref quad, ref bgFloor, totalview.Width * 1.3f, totalview.Height * 0.15f, 
                         totalview.Width / 2 - 150, -1220, 0);
                        PlaygroundBatch.Begin();

                        p1.Draw(graphics.GraphicsDevice);


                        // Player sprites are queued first, in gamers order, and only for active
                        // players.
                        foreach (player a in gamers)
                        {
                            if (a.active)
                                a.Draw(PlaygroundBatch);

                        }

                        // Projectiles get a second pass after every player has been queued, so
                        // each projectile lies above all player sprites, not just its owner's.
                        foreach (player a in gamers)
                        {
                            if (a.active)
                                a.DrawProjectiles(PlaygroundBatch);
                        }

                        DrawTexture(ref quadEffect, ref quad, ref foreground, totalview.Width * 1.4f, totalview.Height * 1.4f, foreX, foreY, 0);
                        myWeather.Draw();
                        myWeatherLayer2.Draw();

                        // The star overlay spans one back buffer starting at left_xbound. Alpha
                        // 150 of 255 leaves it about 59% opaque over the scene.
                        if (STARSON)
                        {
                            Color ColorWeather = new Color(255, 255, 255, 150);
                            PlaygroundBatch.Draw(starsImage, new Rectangle((int)left_xbound, 0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight), ColorWeather);
                        }

                        // The super-move flash shows only while stimer is still running and
                        // SuperComboON is off.
                        if (!stimer.TimerDone() && !SuperComboON)
                        {
                            Color spell = new Color(new Vector4(1.0f, 0.1f, 0.1f, 0.6f));

                            int ssheight = graphics.PreferredBackBufferHeight;
                            int sswidth = ssheight;
                            // A red-tinted strip three screens tall whose top sits at GetTimeCount
                            // minus two screen heights. At height 720 and count 0 it spans -1440
                            // to 720; each unit the count gains moves it down one pixel.
                            PlaygroundBatch.Draw(titleimage, new Rectangle(0, stimer.GetTimeCount() - graphics.PreferredBackBufferHeight * 2,
                                graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight * 3), spell);


                            SpriteEffects se = SpriteEffects.None;
                            // The portrait takes the tint of the player doing the super. Alpha is
                            // forced to 255 so it stays fully opaque even if that tint is
                            // translucent.
                            Color spell_color = gamers[playerSUPER_Index].tint;
                            spell_color.A = 255;
                            // The portrait is flipped when the player faces left, so it faces the
                            // same way as the character on the stage.
                            if (gamers[playerSUPER_Index].facing_left)
                                se = SpriteEffects.FlipHorizontally;

                            // The texture index comes from the character name with hyphens
                            // removed, parsed case-insensitively into the characters enum.
                            // char_actions must therefore follow the enum's order, and a name with
                            // no matching member makes Enum.Parse throw. The sprite is a square of
                            // full screen height, centred.
                            PlaygroundBatch.Draw(char_actions[(int)Enum.Parse(typeof(characters), gamers[playerSUPER_Index].character.Replace("-", ""), true)],
                              new Rectangle(graphics.PreferredBackBufferWidth / 2 - sswidth / 2, (graphics.PreferredBackBufferHeight / 2 - ssheight / 2),
                            sswidth, ssheight), null, spell_color, 0, Vector2.Zero, se, 0);

                                
                        }

                        // Ending the playfield batch before the HUD batch begins puts every HUD
                        // element above the scene.
                        PlaygroundBatch.End();


                        ForegroundBatch.Begin();
                        // The HUD is laid out against view and drawn in its own batch.
                        gamedisplay.Display(ForegroundBatch, view);
                        ForegroundBatch.End();


                        // Pause overlay. The viewport is switched to normalCam before drawing and
                        // is not switched back in this method, so the victory overlay below and
                        // later frames keep it until something else changes it.
                        if (paused)
                        {
                            graphics.GraphicsDevice.Viewport = normalCam;
                            int logowidth = (int)(logoimage.Width * 0.5);
                            int logoheight = (int)(logoimage.Height * 0.5);

                            TitleBatch.Begin(SpriteBlendMode.AlphaBlend);
                            // The pause sub-screens are checked in priority order: the controller
                            // diagram when showController is set, then the move list when
                            // ShowMoves is set, otherwise the pause menu.
                            if (showController)
                            {
                                // The controller picture is 80% of the screen height with a 4:3
                                // width. At 720 high that is 576 × (int)(576 × 1.3333334) = 768.
                                int dasizeheight = (int)(graphics.PreferredBackBufferHeight * 0.8f);
                                int dasizewidth = (int)(dasizeheight * 1.3333334f);
                               
                                Color shade = new Color(new Vector4(0.5f, 0.5f, 0.8f, 0.9f));
                                int overheight, overwidth;
                                overheight = (int)(graphics.PreferredBackBufferHeight * 0.45);
                                overwidth = overheight;

                                // The panel is centred both ways, 2.2 times as wide and 1.5 times
                                // as tall as overheight. At 1280×720, overheight 324 gives left
                                // 640 - 356 = 284, top 360 - 243 = 117, size 712×486.
                                TitleBatch.Draw(backdrop, new Rectangle(graphics.PreferredBackBufferWidth / 2 - (int)(overwidth * 1.1f),
                                   (int)(graphics.PreferredBackBufferHeight / 2 - overheight * 1.5f / 2.0f), (int)(overwidth *  2.2f), (int)(overheight * 1.5f)), shade);              

                                // The picture's top is half-height minus dasizeheight / 1.5. At
                                // 720 that is 360 - 384 = -24, so it starts slightly above the
                                // screen edge.
                                TitleBatch.Draw(ending, new Rectangle(graphics.PreferredBackBufferWidth / 2 - dasizewidth / 2, 
                                    (int)(graphics.PreferredBackBufferHeight / 2 - dasizeheight/1.5f),
                                   dasizewidth, dasizeheight), Color.White)
                                   ;

	                            DrawButton(TitleBatch, "Press",
                                    "   To Exit", 
                                    new Vector2(45, 45),
                                new Vector2(graphics.PreferredBackBufferWidth / 2, 
                                     graphics.PreferredBackBufferWidth / 2 - gamefont.LineSpacing * 0.75f),
                                         B_Button, Color.White, false);
                                        

                            }
                            else if (ShowMoves)
                            {                                
                                // Uses the same centred panel as the controller view, with the
                                // move list text drawn inside it.
                                Color shade = new Color(new Vector4(0.5f, 0.5f, 0.8f, 0.9f));
                                int overheight, overwidth;
                                overheight = (int)(graphics.PreferredBackBufferHeight * 0.45);
                                overwidth = overheight;

                                TitleBatch.Draw(backdrop, new Rectangle(graphics.PreferredBackBufferWidth / 2 - (int)(overwidth * 1.1f),
                                     (int)(graphics.PreferredBackBufferHeight / 2 - overheight * 1.5f / 2.0f), (int)(overwidth * 2.2f), (int)(overheight * 1.5f)), shade);

                                // The move list starts at 1/3.5 of the width and at the panel's
                                // top edge, at 0.8 × gameFontSize. Its origin shifts it further
                                // left by 1.5 × view.Left unscaled units.
                                TitleBatch.DrawString(gamefont, endingText, new Vector2((int)(graphics.PreferredBackBufferWidth / 3.5f), (int)(graphics.PreferredBackBufferHeight / 2 - overheight * 1.5f / 2.0f)),
                           Color.White,
                           0,
                          new Vector2(view.Left * 1.5f, 0),
                           gameFontSize * 0.8f,
                           SpriteEffects.None,
                           0.5f);


                                DrawButton(TitleBatch, "Press",
                                    "   To Exit",
                                    new Vector2(45, 45),
                                new Vector2(graphics.PreferredBackBufferWidth / 2,
                                     graphics.PreferredBackBufferWidth / 2 - gamefont.LineSpacing * 0.75f),
                                         B_Button, Color.White, false);
                                
                            }
                            else
                            {

                                // When AskAgain is set, a yellow double-size "Are You Sure?" is
                                // centred half a line above the middle. The menu is still drawn
                                // after it.
                                if (AskAgain)
                                {
                                    Color sureColor = new Color(new Vector4(0.36f,
                                        0.709f,
                                        0.8556f,
                                         0.9f));
                                    int fouroverheight, fouroverwidth;
                                    fouroverheight = (int)(graphics.PreferredBackBufferHeight * 0.05);
                                    fouroverwidth = fouroverheight * 4;

                                    TitleBatch.DrawString(gamefont, "Are You Sure?", new Vector2(graphics.PreferredBackBufferWidth / 2, 
                                        (int)(graphics.PreferredBackBufferHeight / 2 - gamefont.LineSpacing * 0.5)),
                                   Color.Yellow,
                                   0,
                                  new Vector2(gamefont.MeasureString("Are You Sure?").X / 2.0f, 0),
                                   gameFontSize * 2f,
                                   SpriteEffects.None,
                                   0.5f);

                                   
                                }                        

	                             // Only the first entry of myStartMenu is drawn, at 1.4 ×
	                             // gameFontSize with the final flag true. The same entry is reused
	                             // by the Continue, ModeMenu and StartMenu screens.
	                             myStartMenu[0].Draw(gamefont, ref TitleBatch, gameFontSize * 1.4f, true);

                            }

                            TitleBatch.End();
                        }

                        // The victory overlay comes after the pause block, so if both apply it is
                        // drawn on top.
                        if (Gstate == GameState.Victory)
                        {
                            Color shade = new Color(new Vector4(0.91f, 0.5f, 0.2f, 0.8f));
                            int overheight, overwidth;
                            // overheight is 55% of the screen height. At 720 that is 396, giving a
                            // panel (int)(396 × 2.2) = 871 wide and 594 tall, starting at
                            // view.Top.
                            overheight = (int)(graphics.PreferredBackBufferHeight * 0.55);
                            overwidth = overheight; 

                            TitleBatch.Begin(SpriteBlendMode.AlphaBlend);
                            TitleBatch.Draw(backdrop, new Rectangle(graphics.PreferredBackBufferWidth / 2 - (int)(overwidth * 1.1f), view.Top,
                                 (int)(overwidth * 2.2f), (int)(overheight * 1.5f)), shade);

                            // The winner index selects both the player record and, through the
                            // same enum lookup as the super portrait, that character's sprite.
                            // Here the player's tint is used as is, alpha included.
                            TitleBatch.Draw(char_actions[(int)Enum.Parse(typeof(characters), gamers[(int)winner].character.Replace("-", ""), true)],
                               new Rectangle(graphics.PreferredBackBufferWidth / 2 - overwidth / 2, view.Top,
                            overwidth, overheight), gamers[(int)this.winner].tint);

	
                            // Anchored at view.Height/2 + view.Height/3 (with integer division,
                            // 360 + 240 = 600 at 720 high). The origin's y of two line spacings,
                            // scaled by 1.3 × gameFontSize, lifts the banner above that anchor.
                            TitleBatch.DrawString(gamefont, gamers[(int)winner].character.ToUpper() + " IS THE WINNER", new Vector2(graphics.PreferredBackBufferWidth / 2, view.Height / 2 + view.Height / 3),
                                Color.White,
                                0,
                                new Vector2(gamefont.MeasureString(gamers[(int)winner].character.ToUpper() + " IS THE WINNER").X / 2, gamefont.LineSpacing*2),
                                gameFontSize*1.3f,
                                SpriteEffects.None,
                                0f
                                );

                            // Versus results show a four-column table. It reads gamers[0] to
                            // gamers[3] directly, so gamers must hold at least four players
                            // whatever num_playing is.
                            if (Gtype == GameType.Versus)
                            {

                                TitleBatch.DrawString(gamefont, "           Player1    Player2    Player3   Player4", new Vector2(graphics.PreferredBackBufferWidth / 2, view.Height / 2 + (int)(gamefont.LineSpacing * 1.3f)),
                                  Color.White,
                                  0,
                                  new Vector2(gamefont.MeasureString("           Player1    Player2    Player3   Player4  ").X / 2, gamefont.LineSpacing*1),
                                  gameFontSize,
                                  SpriteEffects.None,
                                  0f
                                  );


                                // Scores are padded to seven digits with "0000000" (42 becomes
                                // "0000042"), so every cell has the same width and the columns
                                // line up under the header.
                                string body = "Score:   ";
                                body += gamers[0].score_now.ToString("0000000");
                                body += "   ";
                                body += gamers[1].score_now.ToString("0000000");
                                body += "   ";
                                body += gamers[2].score_now.ToString("0000000");
                                body += "   ";
                                body += gamers[3].score_now.ToString("0000000");
                                TitleBatch.DrawString(gamefont, body,
                                     new Vector2(graphics.PreferredBackBufferWidth / 2, view.Height / 2 + (int)(gamefont.LineSpacing * 1.5f)),
                                       Color.White,
                                       0,
                                      new Vector2(gamefont.MeasureString(body).X / 2, gamefont.LineSpacing),
                                       gameFontSize * 0.95f,
                                       SpriteEffects.None,
                                       0f
                                       );

                                // The totals row has the same layout as the scores row, anchored
                                // 0.2 line spacings lower.
                                body = "Total:   ";
                                body += gamers[0].score_total.ToString("0000000");
                                body += "   ";
                                body += gamers[1].score_total.ToString("0000000");
                                body += "   ";
                                body += gamers[2].score_total.ToString("0000000");
                                body += "   ";
                                body += gamers[3].score_total.ToString("0000000");
                                TitleBatch.DrawString(gamefont, body,
                                     new Vector2(graphics.PreferredBackBufferWidth / 2, view.Height / 2 + (int)(gamefont.LineSpacing * 1.7f)),
                                       Color.White,
                                       0,
                                      new Vector2(gamefont.MeasureString(body).X / 2, gamefont.LineSpacing),
                                       gameFontSize * 0.95f,
                                       SpriteEffects.None,
                                       0f
                                       );
                                // Wins use four-digit padding, so wider gaps between cells keep
                                // each count under its column. A trailing gap balances the centred
                                // width.
                                body = " Wins:    ";
                                body += gamers[0].wins.ToString("0000");
                                body += "       ";
                                body += gamers[1].wins.ToString("0000");
                                body += "       ";
                                body += gamers[2].wins.ToString("0000");
                                body += "       ";
                                body += gamers[3].wins.ToString("0000");
                                body += "    ";
                                TitleBatch.DrawString(gamefont, body,
                                     new Vector2(graphics.PreferredBackBufferWidth / 2, view.Height / 2 + (int)(gamefont.LineSpacing * 1.9f)),
                                       Color.White,
                                       0,
                                      new Vector2(gamefont.MeasureString(body).X / 2, gamefont.LineSpacing),
                                       gameFontSize * 0.95f,
                                       SpriteEffects.None,
                                       0f
                                       );

                                // The winning player's number is drawn in sky blue, 8.8 line
                                // spacings below the screen middle.
                                TitleBatch.DrawString(gamefont, "Player" + winner.ToString(), new Vector2(graphics.PreferredBackBufferWidth / 2, graphics.PreferredBackBufferHeight/2 +
                                    gamefont.LineSpacing * 8.8f),
                               Color.SkyBlue,
                               0,
                              new Vector2(gamefont.MeasureString("Player" + winner.ToString() + "   ").X * 2, 0),
                               gameFontSize,
                               SpriteEffects.None,
                               0f
                               );

                                // The continue prompt sits 1.5 line spacings below the screen
                                // middle, in the same place as in the single-player summary.
                                DrawButton(TitleBatch, "Press ",
                          " To Continue",
                          new Vector2(45, 45),
                     new Vector2(graphics.PreferredBackBufferWidth / 2,
                           graphics.PreferredBackBufferHeight / 2 + gamefont.LineSpacing * 1.5f),
                               A_Button, Color.White, false);
                            }
                            else
                            {
                                
                                // Single-player summary showing only the winner's stage score,
                                // total score and maximum combo. The origin comes from a fixed
                                // template of matching width, so padded numbers never shift the
                                // line sideways.
                                TitleBatch.DrawString(gamefont, "Stage Score: " + gamers[(int)winner].score_now.ToString("0000000"),
                                     new Vector2(graphics.PreferredBackBufferWidth / 2, view.Height / 2 + view.Height/4 + (int)(gamefont.LineSpacing * 2.2f)),
                                       Color.White,
                                       0,
                                      new Vector2(gamefont.MeasureString("Stage Score: 0000000").X / 2, gamefont.LineSpacing),
                                       gameFontSize,
                                       SpriteEffects.None,
                                       0f
                                       );
                                 TitleBatch.DrawString(gamefont, "Total Score: " + gamers[(int)winner].score_total.ToString("0000000"),
                                     new Vector2(graphics.PreferredBackBufferWidth / 2, view.Height / 2 + view.Height / 4 + (int)(gamefont.LineSpacing * 3.5f)),
                                       Color.White,
                                       0,
                                      new Vector2(gamefont.MeasureString("Total Score: 0000000").X / 2, gamefont.LineSpacing),
                                       gameFontSize,
                                       SpriteEffects.None,
                                       0f
                                       );
                                 
                                // The maximum combo line borrows the stage-score template for its
                                // origin, so it shares that line's left edge instead of centring
                                // on its own width.
                                TitleBatch.DrawString(gamefont, "Maximum Combo: " + gamers[(int)winner].max_combo.ToString("0000"),
                                   new Vector2(graphics.PreferredBackBufferWidth / 2, view.Height / 2 + view.Height / 4 + (int)(gamefont.LineSpacing * 4.5f)),
                                     Color.White,
                                     0,
                                    new Vector2(gamefont.MeasureString("Stage Score: 0000000").X / 2, gamefont.LineSpacing),
                                     gameFontSize,
                                     SpriteEffects.None,
                                     0f
                                     );
                                 
                                DrawButton(TitleBatch, "Press ",
                          " To Continue",
                          new Vector2(45, 45),
                     new Vector2(graphics.PreferredBackBufferWidth / 2,
                           graphics.PreferredBackBufferHeight / 2 + gamefont.LineSpacing * 1.5f),
                               A_Button, Color.White, false);
                            }

                            TitleBatch.End();
                        }
                        break;

                   // Continue countdown, with the menu drawn first and the headings and remaining
                   // seconds over it.
                   case GameState.Continue:

                        TitleBatch.Begin(SpriteBlendMode.AlphaBlend);
                        myStartMenu[0].Draw(gamefont, ref TitleBatch, gameFontSize * 1.7f, true);

                        TitleBatch.DrawString(gamefont, "Don't Give Up!", new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top),
                            Color.White,
                            0,
                            new Vector2(gamefont.MeasureString("Don't Give Up!").X / 2, 0),
                            gameFontSize * 3,
                            SpriteEffects.None,
                            0.5f);

                        TitleBatch.DrawString(gamefont, "Continue?", new Vector2(graphics.PreferredBackBufferWidth / 2, (int)(view.Top + gamefont.LineSpacing / 1.5)),
                            Color.White,
                            0,
                            new Vector2(gamefont.MeasureString("Continue?").X / 2, 0),
                            gameFontSize * 3,
                            SpriteEffects.None,
                            0.5f);
                        // Integer division gives the whole seconds left out of ten. A count of
                        // 3500 gives 6500 / 1000 = 6, and any count above 9000 up to 10999 gives
                        // 0, because division truncates toward zero.
                        int timeleft = (10000 - matchTimer.GetTimeCount())/1000;
                        // The negative origin y, a 2.5th of the digit's measured height, pushes
                        // the seven-times-size number down from view.Top instead of up.
                        TitleBatch.DrawString(gamefont, timeleft.ToString(), new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top),
                           Color.White,
                           0,
                           new Vector2(gamefont.MeasureString(timeleft.ToString()).X / 2, -(gamefont.MeasureString(timeleft.ToString()).Y/2.5f)),
                           gameFontSize * 7,
                           SpriteEffects.None,
                           0.5f);

                        TitleBatch.End();
                      break;

                   // Mode selection: the title image dimmed to half brightness, the shared menu,
                   // and a heading.
                   case GameState.ModeMenu:
                      TitleBatch.Begin(SpriteBlendMode.AlphaBlend);
                      TitleBatch.Draw(titleimage, new Rectangle(0,0,graphics.PreferredBackBufferWidth,graphics.PreferredBackBufferHeight),
                          new Color( 0.5f,0.5f,0.5f,1f));

                      myStartMenu[0].Draw(gamefont, ref TitleBatch, gameFontSize * 1.7f, true);

                      TitleBatch.DrawString(gamefont, "Select Game Mode", new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top),
                          Color.White,
                          0,
                          new Vector2(gamefont.MeasureString("Select Game Mode").X / 2,0),
                          gameFontSize * 3,
                          SpriteEffects.None,
                          0.5f);

                      TitleBatch.End();
                    break;

                   // Splash screen: the logo quad fills the view, with a notice line at
                   // bottom-left and a second line right-aligned at bottom-right.
                   case GameState.Started:
                      try
                      {

                          DrawTexture(ref quadEffect, ref quad, ref logoimage, view.Width, view.Height, 0, 0, 0);

                          TitleBatch.Begin();

                          TitleBatch.DrawString(gamefont, "Dorrolix Entertainment 2010 - All rights reserved.", new Vector2(view.Left, view.Bottom),
                              Color.White,
                              0,
                              new Vector2(0, 0),
                              gameFontSize / 1.5f,
                              SpriteEffects.None,
                              0.5f);
                          // An origin x equal to a full measured string width puts the right end
                          // of text of that width exactly at view.Right.
                          TitleBatch.DrawString(gamefont, "Visit us at: https//:studio.example", new Vector2(view.Right, view.Bottom),
                             Color.White,
                             0,
                             new Vector2(gamefont.MeasureString("Visit us at: http://studio.example").X, 0),
                             gameFontSize / 1.5f,
                             SpriteEffects.None,
                             0.5f);
                          TitleBatch.End();
                      }
                      catch (Exception g)
                      {

                          throw g;
                      }
                      break;

                   case GameState.Intro:
                        TitleBatch.Begin();

                        Color fadein = new Color(new Vector4(0.3f, 0.8f, 0.8f, 0.3f));


                        int intheight = graphics.PreferredBackBufferHeight;
                        int intwidth = intheight;

                        TitleBatch.Draw(titleimage, new Rectangle(-graphics.PreferredBackBufferWidth  + (int)(graphics.PreferredBackBufferWidth / (timeoutCount / 100.0)),
                          0, (int)(graphics.PreferredBackBufferWidth * 2.0f), graphics.PreferredBackBufferHeight), fadein);

                        TitleBatch.DrawString(gamefont, endingText, new Vector2(view.Left, view.Top),
                          Color.White,
                          0,
                          new Vector2(0, 0),
                          gameFontSize,
                          SpriteEffects.None,
                          0.5f);
                        TitleBatch.End();
                      break;

                   // Only a video in the Playing state is drawn. Its current frame texture is
                   // stretched over the whole back buffer; in any other state the frame shows only
                   // the clear.
                   case GameState.FMV:
                      try
                      {

                          if (myVideoPlayer.State == MediaState.Playing)
                          {
                              Texture2D vidTexture = myVideoPlayer.GetTexture();
                              Matrix myMatrix = Matrix.CreateScale(12, 12, 1f);
                              TitleBatch.Begin();
                              TitleBatch.Draw(vidTexture, new Rectangle(0, 0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight), Color.White);
                              TitleBatch.End();
                          }
                      }
                      catch (Exception h)
                      {
                          throw h;
                      }
                      break;

                   // Start screen. The overlay colour is written as byte values over 255, so its
                   // alpha of 204/255 makes the panel 80% opaque.
                   case GameState.StartScreen:

                      Color overlay = new Color(new Vector4(105f / 255.0f,
                                      153f / 255.0f,
                                     128f / 255.0f,
                                      204f / 255.0f));
                     

                      try
                      {
                          TitleBatch.Begin();
                          // Without askStorage the title and "To Start" prompt are shown. With it,
                          // a warning panel about playing without signing in replaces them, with
                          // two prompts.
                          if (askStorage == false)
                          {
                              DrawTitle(TitleBatch, titleimage);
                              DrawButton(TitleBatch, "Press",
                                  "  To Start",
                                  new Vector2(45, 45),
                              new Vector2(graphics.PreferredBackBufferWidth / 2,
                                   view.Bottom - gamefont.LineSpacing / 4),
                                       A_Button, Color.Snow, false);
                          }
                          else
                          {
                              // The panel is 85% of the screen height and 2.2 × 0.65 of that wide.
                              // At 1280×720: height 612, askwidth 397, left 640 - 436 = 204, top
                              // 360 - 306 = 54, width 873.
                              int askheight = (int)(graphics.PreferredBackBufferHeight * 0.85f),
                              askwidth = (int)(askheight * 0.65f);

                              TitleBatch.Draw(backdrop, new Rectangle(graphics.PreferredBackBufferWidth / 2 - (int)(askwidth * 1.1f),
                                  (int)(graphics.PreferredBackBufferHeight / 2 - askheight / 2.0f), (int)(askwidth * 2.2f), askheight), overlay);

                              // The origin is half the width of a fixed long template line rather
                              // than this text's width. GameOffer and HowToPlay use the same
                              // template, so their text blocks start at the same offset from
                              // centre for a given font scale.
                              TitleBatch.DrawString(gamefont, "                         ATTENTION\r\n\r\n      You will not be able to save your progress\r\n      if you Continue without SigningIn first...",
                                  new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top),
                                  Color.White,
                                  0,
                                  new Vector2(gamefont.MeasureString("    block.  You may block all the attacks unleashed upon you,").X / 2, 0),
                                  gameFontSize,
                                  SpriteEffects.None,
                                  0.5f);

                              // The two prompts sit either side of centre, each offset by a fifth
                              // of a measured template width, at the same height above
                              // view.Bottom.
                              DrawButton(TitleBatch, "Press ",
                               " To Continue,",
                               new Vector2(45, 45),
                           new Vector2(graphics.PreferredBackBufferWidth / 2
                               - gamefont.MeasureString("Press  To Purchase").X/5,
                                view.Bottom - gamefont.LineSpacing/4),
                                    A_Button, Color.SkyBlue, false);

                              DrawButton(TitleBatch, "Press ",
                               "   To SignIn!",
                               new Vector2(45, 45),
                           new Vector2(graphics.PreferredBackBufferWidth / 2
                               + gamefont.MeasureString("Press   To Purchase").X/5,
                                view.Bottom - gamefont.LineSpacing/4),
                                    B_Button, Color.SkyBlue, false);
                          }
                          TitleBatch.End();
                      }
                      catch (Exception h)
                      {
                          throw h;
                      }
                      break;

                   // Character bio: a square picture left of centre and endingText starting 20
                   // pixels right of centre, both top-aligned with the picture.
                   case GameState.Bios:
                        TitleBatch.Begin();
                        int biobuils_height = (int)(graphics.PreferredBackBufferHeight * 0.4);
                        int biobuils_width = biobuils_height;


                        // The picture side is 40% of the screen height. At 1280×720 that is 288,
                        // with x = 640 - 432 + 50 = 258, so it ends at 546, before the text column
                        // begins at 660.
                        TitleBatch.Draw(ending, new Rectangle(
                            (int)(graphics.PreferredBackBufferWidth / 2 - biobuils_width * 1.5f + 50),
                            view.Height / 2 - biobuils_height / 2
                        , biobuils_width, biobuils_height), Color.White);

                        int lineshort_bios = endingText.IndexOf('\n') - 1;
                        TitleBatch.DrawString(gamefont, endingText, new Vector2(view.Width / 2 + 20, view.Height / 2 - biobuils_height / 2),
                            Color.White,
                            0,
                            new Vector2(0, 0),
                            gameFontSize,
                            SpriteEffects.None,
                            0.5f);
                        TitleBatch.End();
                     break;

                   // Top scores: `ending` drawn as a grey square as tall as the view behind the
                   // heading and rows.
                   case GameState.TopScores:
                       TitleBatch.Begin();
                       int endswidthTop = view.Height;
                        int endsheightTop = (endswidthTop);



                        TitleBatch.Draw(ending, new Rectangle(graphics.PreferredBackBufferWidth / 2 - endswidthTop / 2,
                            view.Height / 2 - endsheightTop / 2
                        , endswidthTop, endsheightTop), Color.Gray);

                        TitleBatch.DrawString(gamefont, "TOP SCORES", new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top),
                           Color.White,
                           0,
                           new Vector2(gamefont.MeasureString("TOP SCORES").X / 2, 0),
                           gameFontSize * 2,
                           SpriteEffects.None,
                           0.5f);

                        // One row per gameDatum entry. An empty list draws only the heading.
                        for (int stats_render = 0; stats_render < gameDatum.Count; stats_render++)
                        {
                            // Rows are a quarter line spacing apart, and row i sits at view.Top +
                            // rowSpacing × (i + 3). With LineSpacing 40, the first three rows land
                            // at Top + 30, 40 and 50.
                            float rowSpacing = gamefont.LineSpacing * 0.25f;
                            string add_Scores = gameDatum[stats_render].PlayerNames + "     " + gameDatum[stats_render].PlayerScores.ToString("0000000") +
                                                   "     " + gameDatum[stats_render].PlayerCharacterUsed.ToString().ToUpper();

                            // The name column starts the width of 28 spaces left of centre,
                            // because the origin shifts the text left by that width.
                            TitleBatch.DrawString(gamefont, gameDatum[stats_render].PlayerNames, new Vector2(graphics.PreferredBackBufferWidth / 2, 
                                     view.Top + rowSpacing * 2 + rowSpacing * 1f * (stats_render + 1)),
                              Color.White,
                              0,
                              new Vector2(gamefont.MeasureString("                            ").X, 0),
                              gameFontSize * 1,
                              SpriteEffects.None,
                              0.5f);

                            // Scores are zero-padded to seven digits and centred on the screen
                            // midline.
                            TitleBatch.DrawString(gamefont, gameDatum[stats_render].PlayerScores.ToString("0000000"),
                              new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top + rowSpacing * 2 + rowSpacing * 1f * (stats_render + 1)),
                              Color.White,
                              0,
                              new Vector2(gamefont.MeasureString("0000000").X / 2, 0),
                              gameFontSize * 1,
                              SpriteEffects.None,
                              0.5f);

                             
                            // The negative origin starts the character column 13 spaces' width
                            // right of centre.
                            TitleBatch.DrawString(gamefont, gameDatum[stats_render].PlayerCharacterUsed.ToString().ToUpper(),
                              new Vector2(graphics.PreferredBackBufferWidth / 2,
                                  view.Top + rowSpacing * 2 + rowSpacing * 1f * (stats_render + 1)),
                              Color.White,
                              0,
                              new Vector2(-gamefont.MeasureString("             ").X, 0),
                              gameFontSize * 1,
                              SpriteEffects.None,
                              0.5f);
                        }

                        TitleBatch.End();
                     break;

                   // Start menu: the title, the shared menu and, in trial mode, a purchase prompt.
                   // Any exception thrown while drawing this screen is caught and discarded, and
                   // the frame continues to base.Draw.
                   case GameState.StartMenu:

                      try
                      {
                          TitleBatch.Begin();
                          DrawTitle(TitleBatch, titleimage);

                          myStartMenu[0].Draw(gamefont, ref TitleBatch, gameFontSize * 1.3f, true);
                          // The purchase prompt appears only while Guide.IsTrialMode reports a
                          // trial. It is shifted left of centre by the full width of a measured
                          // template.
                          if (Guide.IsTrialMode)
                              DrawButton(TitleBatch, "Press",
                                  "  To Purchase!",
                                  new Vector2(45, 45),
                              new Vector2(graphics.PreferredBackBufferWidth / 2
                                  - gamefont.MeasureString("Press     To Purchase!").X/1,
                                       view.Bottom - gamefont.LineSpacing / 4),
                                           X_Button, Color.White, false);
                          TitleBatch.End();
                      }
                      catch (Exception)
                      {
                      }
                     break;

                   // This screen clears to its own blue, replacing the black or kept frame from
                   // the top of Draw, then fills the screen with `ending`.
                   case GameState.ErrorPage:

                      graphics.GraphicsDevice.Clear(new Color(new Vector4(109f / 255.0f, 130f / 255.0f, 200f / 255.0f, 1f)));
                      TitleBatch.Begin();

                      TitleBatch.Draw(ending, new Rectangle(0,0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight), Color.White);

                      TitleBatch.DrawString(gamefont, "You need to Be Signed In to LIVE to Be shown an Offer!!", new Vector2(graphics.PreferredBackBufferWidth / 2,
                           graphics.PreferredBackBufferHeight / 2 - gamefont.LineSpacing *2f), Color.White, 0, new Vector2(gamefont.MeasureString("You need to Be Signed In to LIVE to Be shown an Offer!!").X/2f, 0),
                           gameFontSize, SpriteEffects.None, 0.5f);

                      // Sign-in and exit prompts are placed symmetrically about the centre, a
                      // fifth of a template width to each side.
                      DrawButton(TitleBatch, "Press",
                       " To Sign In,",
                       new Vector2(45, 45),
                   new Vector2(graphics.PreferredBackBufferWidth / 2
                       - gamefont.MeasureString("Press     To Purchase").X/5,
                        view.Bottom - gamefont.LineSpacing/4),
                            A_Button, Color.SkyBlue, false);

                      DrawButton(TitleBatch, "Press",
                       "   To Exit!",
                       new Vector2(45, 45),
                   new Vector2(graphics.PreferredBackBufferWidth / 2
                       + gamefont.MeasureString("Press     To Purchase").X/5,
                        view.Bottom - gamefont.LineSpacing/4),
                            B_Button, Color.SkyBlue, false);

                      TitleBatch.End();

                    break;

                   // Offer screen: `ending` fills the screen, a centred 80%-opaque panel sits over
                   // it, and endingText and purchase and exit prompts are drawn on top.
                   case GameState.GameOffer:

                        Color overlay2 = new Color(new Vector4(105f / 255.0f,
                                      153f / 255.0f,
                                     128f / 255.0f,
                                      204f / 255.0f));
                        // Same proportions as the StartScreen warning panel: 85% of the height,
                        // with endswidth2 at 0.65 of that and the panel 2.2 times endswidth2 wide.
                        int endsheight2 = (int)(graphics.PreferredBackBufferHeight * 0.85f),
                        endswidth2 = (int)(endsheight2 * 0.65f);


                        TitleBatch.Begin(SpriteBlendMode.AlphaBlend);
                        TitleBatch.Draw(ending, new Rectangle(0,0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight), Color.White);

                        TitleBatch.Draw(backdrop,
                           new Rectangle(graphics.PreferredBackBufferWidth / 2 - (int)(endswidth2 * 1.1f),
                                  (int)(graphics.PreferredBackBufferHeight / 2 - endsheight2 / 2.0f),
                                  (int)(endswidth2 * 2.2f),
                                  (endsheight2)), overlay2);

                        TitleBatch.DrawString(gamefont, endingText, new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top),
                           Color.White,
                           0,
                           new Vector2(gamefont.MeasureString("    block.  You may block all the attacks unleashed upon you,").X / 2, 0),
                           gameFontSize * 0.8f,
                           SpriteEffects.None,
                           0.5f);
                        DrawButton(TitleBatch, "Press ", 
                            " To Purchase,", 
                            new Vector2(45, 45),
                        new Vector2(graphics.PreferredBackBufferWidth / 2
                            - gamefont.MeasureString("Press  To Purchase").X/5,
                             view.Bottom - gamefont.LineSpacing/4),
                                 A_Button, Color.SkyBlue, false);

                        DrawButton(TitleBatch, "Press", 
                            "   To Exit!", 
                            new Vector2(45, 45),
                        new Vector2(graphics.PreferredBackBufferWidth / 2
                            + gamefont.MeasureString("Press   To Purchase").X/5,
                             view.Bottom - gamefont.LineSpacing/4),
                                    B_Button, Color.SkyBlue, false);
                        TitleBatch.End();

                    break;

                   // How-to-play: endingText scrolls by creditPos from view.Top, over a blue
                   // clear.
                   case GameState.HowToPlay:
                        Color overlay3 = new Color(new Vector4(51f / 255.0f,
                                      51.0f / 255.0f,
                                     51.0f / 255.0f,
                                      255f / 255.0f));

                        graphics.GraphicsDevice.Clear(new Color(new Vector4(109f / 255.0f, 130f / 255.0f, 200f / 255.0f, 1f)));

                        TitleBatch.Begin();
                        TitleBatch.DrawString(gamefont, endingText, new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top + creditPos),
                           Color.White,
                           0,
                           new Vector2(gamefont.MeasureString("    block.  You may block all the attacks unleashed upon you,").X / 2, 0),
                           gameFontSize * 0.9f,
                           SpriteEffects.None,
                           0.5f);

                        // The opaque dark strip is drawn after the text and starts at 87% of the
                        // screen height, so scrolled lines disappear behind it. Its height is a
                        // full screen, so it runs past the bottom edge.
                        TitleBatch.Draw(backdrop, new Rectangle(0, (int)(graphics.PreferredBackBufferHeight * 0.87f),
                            graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight), overlay3);

                        DrawButton(TitleBatch, "Press", "   To Exit", new Vector2(45, 45),
                                        new Vector2(graphics.PreferredBackBufferWidth / 2,
                                             view.Bottom - gamefont.LineSpacing / 4),
                                             B_Button, Color.SkyBlue, false);

                        // Called with empty and blank text to place the Scrolling image at
                        // view.Right. Its vector is H/9 by H/4.5 (80 by 160 at 720 high), and its
                        // y is H/2 - 0.211111H, which is 208 at 720.
                        DrawButton(TitleBatch, "",
                             "   ",
                             new Vector2(graphics.PreferredBackBufferHeight * (1 / 9f), graphics.PreferredBackBufferHeight * (1 / 4.5f)),
                             new Vector2(view.Right,
                                    graphics.PreferredBackBufferHeight/2 - graphics.PreferredBackBufferHeight * 0.211111f),
                     Scrolling, Color.SkyBlue, false);

                        TitleBatch.End();

                     break;

                   // Options: a blue clear, `ending` stretched over the screen, then every option
                   // item.
                   case GameState.Options:

                        graphics.GraphicsDevice.Clear(Color.Blue);
                        TitleBatch.Begin();
                        int endshbg = graphics.PreferredBackBufferHeight;
                        int endswibg = graphics.PreferredBackBufferWidth;
                        TitleBatch.Draw(ending, new Rectangle(0,0, endswibg, endshbg),
                            Color.White);

                        int lineshortv = endingText.IndexOf('\n') - 1;

                        // Each item gets the highlight flag only when its index equals
                        // menuPosition, so exactly one item is marked while menuPosition is in
                        // range and none otherwise.
                        for (int startmenu = 0; startmenu < this.myOptionsMenu.Count; startmenu++)
                            myOptionsMenu[startmenu].Draw(gamefont, ref TitleBatch, gameFontSize, (menuPosition == startmenu) ? true : false);


                        DrawButton(TitleBatch, "Press",
                            "   To Exit",
                            new Vector2(45, 45),
                        new Vector2(graphics.PreferredBackBufferWidth / 2,
                             view.Bottom - gamefont.LineSpacing / 4),
                                 B_Button, Color.White, false);

                        TitleBatch.End();

                        break;

                   // Artwork viewer: `ending` fills the view rectangle, with the Scrolling image
                   // turned a quarter turn by MathHelper.PiOver2 and placed just above view.Top to
                   // the right of centre.
                   case GameState.ArtWork:
                        TitleBatch.Begin(SpriteBlendMode.AlphaBlend);
                        TitleBatch.Draw(ending, new Rectangle(view.X, view.Y, view.Width, view.Height), Color.White);
                        DrawButton(TitleBatch, "   ",
                    " ",
                    new Vector2(graphics.PreferredBackBufferHeight * (1 / 9f), graphics.PreferredBackBufferHeight * (1 / 4.5f)),
                new Vector2((int)(graphics.PreferredBackBufferWidth/2 + graphics.PreferredBackBufferHeight * (1 / 9f) * 1.5f),
                     (int)(view.Top - graphics.PreferredBackBufferHeight * 0.08f)),
                         Scrolling, Color.SkyBlue, false, MathHelper.PiOver2);
                        // The only exit prompt in this method drawn with the final flag true.
                        DrawButton(TitleBatch, "Press", "   To Exit",new Vector2(45, 45),
                                        new Vector2(graphics.PreferredBackBufferWidth / 2,
                                             view.Bottom - gamefont.LineSpacing / 4),
                                             B_Button, Color.SkyBlue, true);

                        TitleBatch.End();
                 
                     break;

                   // Character select. The select-screen backdrop is drawn only outside Single and
                   // TeamVS modes, or once single_player_Defeated is set. s_screen.Display then
                   // draws against view.
                   case GameState.SelectScreen:

                        TitleBatch.Begin();
                        if ((Gtype != GameType.Single && Gtype != GameType.TeamVS) || single_player_Defeated)
                            DrawTitle(TitleBatch, this.selectscreen);

                        s_screen.Display(TitleBatch, view);

                        TitleBatch.End();
                     break;

                   // Loading screen: a pulsing centred image, one portrait per player, a stage
                   // heading, and load progress text.
                   case GameState.Loading:
                        TitleBatch.Begin();

                        // The stage number is one more than roster_Position, so position 0 shows
                        // "STAGE 1".
                        int difficultyLevel = roster_Position;
                        ++difficultyLevel;

                        Color loadingColor = new Color(0.4f, 0.6f, 1f, 0.7f);
                        // The image is scaled by loadingSize and kept centred by negative offsets.
                        // With loadingSize 1.5 and width 1280 it is 1920 wide at x = -(640 / 2) =
                        // -320.
                        int loadingWidth = (int)(graphics.PreferredBackBufferWidth * loadingSize);
                        int loadingHeight = (int)(graphics.PreferredBackBufferHeight * loadingSize);
                        // Red is scaled by half of loadingSize. Starting from about 102 (0.4 ×
                        // 255), loadingSize 1.5 gives 102 × 0.75 = 76.
                        loadingColor.R = (byte)(loadingColor.R * (loadingSize * 0.5));
                        if (loadingColor.R > 255)
                            loadingColor.R = 255;

                        if (loadingColor.G > 255)
                            loadingColor.G = 255;

                        TitleBatch.Draw(comboSFX, new Rectangle(-((loadingWidth - graphics.PreferredBackBufferWidth) / 2),
                            -((loadingHeight - graphics.PreferredBackBufferHeight) / 2), loadingWidth, loadingHeight),
                            loadingColor);

                        // Players alternate sides. Even indices go on the left facing right, odd
                        // indices on the right and flipped. Indices 0 and 1 form the top row and 2
                        // and 3 the lower row. gamers must hold at least num_playing entries.
                        for (int count = 0; count < num_playing; ++count)
                        {
                            int offsetx = 0;
                            int offsety = 0;
                            int sizey = 0;

                            SpriteEffects se = SpriteEffects.FlipHorizontally;

                            // With more than two players every portrait moves up by a quarter view
                            // height, so both rows fit.
                            if (num_playing > 2)
                                sizey = view.Height / 4;

                            if (count % 2 == 0)
                            {
                                se = SpriteEffects.None;
                                // At 1280×720 with two players, player 0 gets offsetx -320 - 213 =
                                // -533 and offsety -180, so its 426-wide square starts at (107,
                                // 180). Player 1 gets offsetx 320 - 160 = 160, so it starts at x
                                // 800.
                                offsetx = -(view.Width / 4) - (view.Width / 6);
                                // In a three-player game the lone lower-row player is pulled
                                // toward the centre, to -width/8, instead of the left column.
                                if (num_playing == 3 && count == 2)
                                    offsetx = -(view.Width / 8);

                                if (count == 0)
                                    offsety = -(view.Height / 4) - sizey;
                                else
                                    offsety = (view.Height / 4) - sizey;
                            }
                            else
                            {
                                offsetx = (view.Width / 4) - (view.Width / 8);

                                if (count == 1)
                                    offsety = -(view.Height / 4) - sizey;
                                else
                                    offsety = (view.Height / 4) - sizey;
                            }
                            // pausedimage is drawn on every pass at one fixed centred square, each
                            // time before that pass's portrait.
                            TitleBatch.Draw(pausedimage, new Rectangle(graphics.PreferredBackBufferWidth / 2 - view.Width / 9,
                                 (graphics.PreferredBackBufferHeight / 2) - (view.Height / 4),
                                     view.Width / 4, view.Width / 4), Color.White);

                            TitleBatch.Draw(char_actions[(int)Enum.Parse(typeof(characters), gamers[count].character.Replace("-", ""), true)],
                               new Rectangle((graphics.PreferredBackBufferWidth/2) + offsetx,
                                   (graphics.PreferredBackBufferHeight/2) + offsety, view.Width / 3, view.Width / 3),
                                   null,
                                    gamers[count].tint, 0, Vector2.Zero, se, 0);
                        }

                        // Practice mode shows PRACTICE instead of a stage number.
                        if (Gtype != GameType.Practice)
                            TitleBatch.DrawString(gamefont, "STAGE " + difficultyLevel.ToString(), new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top),
                              Color.White,
                              0,
                              new Vector2(gamefont.MeasureString("STAGE " + difficultyLevel.ToString()).X / 2, 0),
                              gameFontSize * 3,
                              SpriteEffects.None,
                              0.5f);
                        else
                            TitleBatch.DrawString(gamefont, "PRACTICE", new Vector2(graphics.PreferredBackBufferWidth / 2, view.Top),
                              Color.White,
                              0,
                              new Vector2(gamefont.MeasureString("PRACTICE").X / 2, 0),
                              gameFontSize * 3,
                              SpriteEffects.None,
                              0.5f);

                        // loadString is shown until threadLoadDone is set. Its origin uses the
                        // width of "Loading..." and one line spacing, lifting it one line above
                        // view.Bottom.
                        if (!threadLoadDone)
                        {
                            TitleBatch.DrawString(gamefont, loadString,
                               new Vector2(graphics.PreferredBackBufferWidth / 2, view.Bottom),
                               Color.White,
                               0,
                           new Vector2(gamefont.MeasureString("Loading...").X / 2, gamefont.LineSpacing),
                           gameFontSize,
                           SpriteEffects.None,
                           0.5f);
                        }
                        TitleBatch.End();
                     break;

                   // Ending screen: the title image as background, a 4:3 picture at top centre,
                   // endingText below it, and a continue prompt.
                   case GameState.Ending:
                   TitleBatch.Begin();

                        // The picture is 45% of the screen height with a 4:3 width. At 720 that is
                        // 324 by 432.
                        int endshA = (int)(graphics.PreferredBackBufferHeight * 0.45);
                        int endswA = (int)(endshA * 1.3333334f);

                        TitleBatch.Draw(titleimage, new Rectangle(0, 0, graphics.PreferredBackBufferWidth, 
                            graphics.PreferredBackBufferHeight), Color.White);

                        TitleBatch.Draw(ending, new Rectangle(graphics.PreferredBackBufferWidth / 2 - endswA / 2, view.Top,
                            endswA, endshA), Color.White);

                        // Measures the first line minus its last character; endingText must
                        // contain a newline at index 1 or later for Substring to succeed. The
                        // text's left edge is centre minus a 7.5th of that width.
                        int lineshort_end = endingText.IndexOf('\n') - 1;
                        TitleBatch.DrawString(gamefont, endingText, new Vector2(graphics.PreferredBackBufferWidth / 2 - gamefont.MeasureString(endingText.Substring(0, lineshort_end)).X / 7.5f, view.Top + endshA),
                            Color.White,
                            0,
                            new Vector2(0, 0),
                            gameFontSize,
                            SpriteEffects.None,
                            0.5f);

                        DrawButton(TitleBatch, "Press ",
                               " To Continue",
                               new Vector2(45, 45),
                           new Vector2(graphics.PreferredBackBufferWidth / 2,
                                view.Bottom - gamefont.LineSpacing / 4),
                                    A_Button, Color.SkyBlue, false);

	                    TitleBatch.End();
                     break;

                   // The unlock notice is drawn only when UnlockedList has entries, and it shows
                   // the last one. When the list is empty the frame shows only the clear.
                   case GameState.Unlocked:
                     if(this.UnlockedList.Count > 0)
                     {
                        TitleBatch.Begin();

                        TitleBatch.Draw(titleimage, new Rectangle(0, 0, graphics.PreferredBackBufferWidth,
                            graphics.PreferredBackBufferHeight), Color.White);

                        // tint is the local declared in the Prelude section. Switch sections share
                        // one scope, so it is assigned here before use because the Prelude
                        // initializer does not run on this path.
                        tint = new Color(new Vector4(105f / 255.0f, 153f / 255.0f, 128f / 255.0f, 204f / 255.0f));
                        int backheighta = (int)(graphics.PreferredBackBufferHeight * 0.45f);
                        int backwidtha = (int)(graphics.PreferredBackBufferWidth * 0.2f);
                        TitleBatch.Draw(backdrop, new Rectangle(graphics.PreferredBackBufferWidth / 2 - (int)(backwidtha * 1.1f),
                            (int)(graphics.PreferredBackBufferHeight / 2 - backheighta / 2.0f), (int)(backwidtha * 2.2f), backheighta), tint);

                        // The shown entry must contain a newline at index 1 or later. The text
                        // starts at a third of the screen height, left of centre by a seventh of
                        // its first line's width.
                        int lineshort_ending = UnlockedList[UnlockedList.Count - 1].IndexOf('\n') - 1;
                        TitleBatch.DrawString(gamefont, UnlockedList[UnlockedList.Count - 1], 
                            new Vector2(graphics.PreferredBackBufferWidth / 2 - gamefont.MeasureString(UnlockedList[UnlockedList.Count - 1].
                            Substring(0, lineshort_ending)).X / 7.0f, graphics.PreferredBackBufferHeight/3.0f),
                            Color.White,
                            0,
                            new Vector2(0, 0),
                            gameFontSize,
                            SpriteEffects.None,
                            0.5f);

                        DrawButton(TitleBatch, "Press ",
                         " To Continue",
                         new Vector2(45, 45),
                     new Vector2(graphics.PreferredBackBufferWidth / 2,
                          view.Bottom - gamefont.LineSpacing / 4),
                              A_Button, Color.SkyBlue, false);

                        TitleBatch.End();
                  }
                     break;

                   // Same layout as the Ending screen: a 4:3 picture at 45% of the height,
                   // endingText below, and a continue prompt.
                   case GameState.Master:
                        TitleBatch.Begin();

                        int endshM = (int)(graphics.PreferredBackBufferHeight * 0.45);
                        int endswM = (int)(endshM * 1.3333334f);

                        TitleBatch.Draw(titleimage, new Rectangle(0, 0, graphics.PreferredBackBufferWidth,
                            graphics.PreferredBackBufferHeight), Color.White);
                        TitleBatch.Draw(ending, new Rectangle(graphics.PreferredBackBufferWidth / 2 - endswM / 2, view.Top,
                            endswM, endshM), Color.White);


                        int lineshortm = endingText.IndexOf('\n') - 1;
                        TitleBatch.DrawString(gamefont, endingText, 
                            new Vector2(graphics.PreferredBackBufferWidth / 2 - gamefont.MeasureString(endingText.Substring(0, lineshortm)).X / 7.5f, view.Top + endshM),
                            Color.White,
                            0,
                            new Vector2(0, 0),
                            gameFontSize,
                            SpriteEffects.None,
                            0.5f);

                        DrawButton(TitleBatch, "Press ",
                               " To Continue",
                               new Vector2(45, 45),
                           new Vector2(graphics.PreferredBackBufferWidth / 2,
                                view.Bottom - gamefont.LineSpacing / 4),
                                    A_Button, Color.SkyBlue, false);
                        TitleBatch.End();
                     break;

                   // Credits scroll by creditPos, used as an absolute y rather than an offset from
                   // view.Top as in HowToPlay. The x offset comes from a fixed template line's
                   // width.
                   case GameState.Credits:
                        TitleBatch.Begin();
                        int lineshortc = endingText.IndexOf('\n') - 2;
                        TitleBatch.DrawString(gamefont, endingText, new Vector2(graphics.PreferredBackBufferWidth / 2.0f - gamefont.MeasureString("Original Concept - Alex R. Van Burk").X / 7.5f, creditPos),
                          Color.White,
                          0,
                          new Vector2(0, 0),
                          gameFontSize,
                          SpriteEffects.None,
                          0.5f);
                        TitleBatch.End();
                     break;

                // Nothing is drawn for this state beyond the clear.
                case GameState.QuitToSelect:
                      break;
                
                case GameState.QuitToMain:
                        
                    // The thank-you panel appears only when trial is set and Guide no longer
                    // reports trial mode. In every other case the frame is just the clear.
                    if(trial)
                     if (!Guide.IsTrialMode)
                     {
						Color Backdrop = new Color(new Vector4(105f / 255.0f,
                                           153f / 255.0f,
                                           128f / 255.0f,
                                            204f / 255.0f));

                      // The panel is a quarter of the screen height and twice that wide, stretched
                      // 2.2 times. At 1280×720: height 180, width (int)(360 × 2.2) = 792, left 640
                      // - 396 = 244, top 360 - 90 = 270.
                      int endsheightAA = (int)(graphics.PreferredBackBufferHeight * 0.25f),
                      endswidthAA = (int)(endsheightAA * 2.0f);

                      TitleBatch.Begin(SpriteBlendMode.AlphaBlend);

                         TitleBatch.Draw(ending,
                          new Rectangle(0, 
                                 0,
                                 graphics.PreferredBackBufferWidth,
                                  graphics.PreferredBackBufferHeight), Color.White);  

                     TitleBatch.Draw(backdrop,
                       new Rectangle(graphics.PreferredBackBufferWidth / 2 - (int)(endswidthAA * 1.1f),
                              (int)(graphics.PreferredBackBufferHeight / 2 - endsheightAA / 2.0f),
                              (int)(endswidthAA * 2.2f),
                              (endsheightAA)), Backdrop);

                        TitleBatch.DrawString(gamefont, "THANK YOU FOR BUYING BATTLE-SX", new Vector2(graphics.PreferredBackBufferWidth / 2, view.Height / 2),
                         Color.White,
                         0,
                        new Vector2(gamefont.MeasureString("THANK YOU FOR BUYING BATTLE-SX").X / 2, 0),
                         gameFontSize,
                         SpriteEffects.None,
                         0.5f);

                        // The second line is a quarter line spacing below the first. Both are
                        // anchored at view.Height / 2 and centred on their own measured widths.
                        TitleBatch.DrawString(gamefont, "Loading Purchased Product...", new Vector2(graphics.PreferredBackBufferWidth / 2, (view.Height / 2 + gamefont.LineSpacing / 4f)),
                            Color.White,
                            0,
                            new Vector2(gamefont.MeasureString("Loading Purchased Product...").X / 2, 0),
                            gameFontSize,
                            SpriteEffects.None,
                            0.5f);

                        TitleBatch.End();

                     }
                      break;
                
                // Clears to black even when SuperComboON skipped the clear at the top.
                case GameState.Quit:
                       graphics.GraphicsDevice.Clear(Color.Black);
                      break;
            }

           // Runs after every state's drawing, so game components drawn by the base class land on
           // top of this frame.
           base.Draw(gameTime);

          }
  
    }

}
