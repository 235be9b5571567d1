/*
 * Holds a list of platform bounding boxes laid out from a starting rectangle and draws them,
 * either with a SpriteBatch or as textured 3D quads through the shared Game1.quad and
 * Game1.quadEffect. OnCollision lands a player on top of them. Position, size, speed and bounds
 * come from the gobjects base class. Layout steps the spriteX and spriteY cursor and wraps it
 * inside xbound and ybound, which SetBounds takes from a view rectangle. Every draw path reads the
 * boxes, while Update moves only the inherited sprite position.
 */
using System;
using System.Collections.Generic;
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
    public class platforms : gobjects
    {
        private string p_name;
        /// <summary>
        /// Textures are loaded as p_path + p_name + "_plat" for tops and "_col" for pillars.
        /// </summary>
        public string p_path = "Content\\level_objects\\platforms\\";
        public int x;
        public int y;
        public int p_number = 1;
        private  Texture2D p_sprite;
        private Texture2D col_sprite;
        public bool hit = false;
         private AnimatedTexture p_animation = new AnimatedTexture();
         /// <summary>
         /// Each box is flat at z 0, with Min at the top-left and Max at the bottom-right in screen
         /// coordinates, where y grows downward.
         /// </summary>
         private List<BoundingBox> level_platforms = new List<BoundingBox>();
        private Cue p_sound;
        private bool IsVisible = true;
        private bool IsDestroyed = false;
        private bool IsMovable = false;
        private bool IsAnimated = false;

        public enum paction
        {
            live,
            impact,
            dead
        }
        public paction p_state;


        public platforms()
        {
            p_name = "simple";


        }

        /// <summary>
        /// Picks the box with the greatest Max.Y, the lowest on screen, and returns its horizontal
        /// center as Max.X minus half of scaleX. Boxes ending at y 300 and 450 give the second one.
        /// Ties keep the first, and an empty list yields (0, 0).
        /// </summary>
        public void FindLowest(out float targetx, out float targety){
            float xval = 0.0f;
            float yval = 0.0f;
            for (int i=0; i<level_platforms.Count;i++){
                if (level_platforms[i].Max.Y > yval){
                    yval = level_platforms[i].Max.Y;
                    xval = level_platforms[i].Max.X - scaleX/2;
                }
            }

            targetx = xval;
            targety = yval;
        }
        public void SetBounds(Rectangle view)
        {
            xbound = view.Width;
            ybound = view.Height;
            x = view.X;
            y = view.Y;
        }


        /// <summary>
        /// p_number is 1 here, so one box is made at four times the rectangle's position. Example:
        /// p1 (10, 20, 64, 16) gives a box from (40, 80) to (104, 96).
        /// </summary>
        public platforms(string name, Rectangle p1)
        {
            p_name = name;
            spriteX = p1.X;
            spriteY = p1.Y;
            scaleX = p1.Width;
            scaleY = p1.Height;
            for (int i = 0; i < p_number; i++)
            {
                spriteX = spriteX * 4 * (i + 1);
                spriteY = spriteY * 4 * (i + 1);
                level_platforms.Add(new BoundingBox(new Vector3(spriteX, spriteY, 0),
                                           new Vector3(spriteX + scaleX, spriteY + scaleY, 0)));
            }
            
        }
        public platforms(string name, Rectangle p1, int num_of_platforms, int seed, int offset)
        {
            p_name = name;
            spriteX = p1.X;
            spriteY = p1.Y;
            scaleX = p1.Width;
            scaleY = p1.Height;
            p_number = num_of_platforms;
            for (int i = 0; i < p_number; i++)
            {
                // Each step advances the cursor by seed and offset before placing a box, so even
                // the first box is shifted from p1.
                spriteX += seed;
                spriteY += offset;
                //boundry check
                if (spriteX + scaleX > xbound) spriteX += -xbound + scaleX;
                if (spriteY + scaleY * 2 > ybound) spriteY += -ybound + scaleY * 2;
                level_platforms.Add(new BoundingBox(new Vector3(spriteX, spriteY, 0),
                                           new Vector3(spriteX + scaleX, spriteY + scaleY, 0)));
            }

        }


        /// <summary>
        /// Same layout as the five-argument constructor, plus texture loading. Boxes are appended,
        /// so earlier ones remain unless DestroyPlatforms runs first.
        /// </summary>
        public void CreatePlatforms(string name, ref ContentManager content, Rectangle p1, int num_of_platforms, int seed, int offset)
        {
            p_name = name;
            spriteX = p1.X;
            spriteY = p1.Y;
            scaleX = p1.Width;
            scaleY = p1.Height;
            p_number = num_of_platforms;
            p_sprite = content.Load<Texture2D>(p_path + p_name + "_plat");
            col_sprite = content.Load<Texture2D>(p_path + p_name + "_col");
            for (int i = 0; i < p_number; i++)
            {
                spriteX += seed;
                spriteY += offset;
                //boundry check
                if (spriteX + scaleX > xbound) spriteX += -xbound + scaleX;
                if (spriteY + scaleY * 2 > ybound) spriteY += -ybound + scaleY * 2;
                BoundingBox b = new BoundingBox(new Vector3(spriteX, spriteY, 0),
                                           new Vector3(spriteX + scaleX, spriteY + scaleY, 0));
                level_platforms.Add(b);
            }
        }


        public void DestroyPlatforms()
        {
            if (this.level_platforms != null) level_platforms.Clear();
        }

        public void Update()
        {
            // Only the inherited sprite position moves; the boxes used for drawing and collision
            // stay where they are.
            if (IsMovable)
            {
                spriteX += m_dSpriteHorizSpeed;
                spriteY += m_dSpriteVertSpeed;
            }
        }
        public void UpdateSounds()
        {
        }
        public void Draw(GraphicsDevice g)
        {
            if (IsVisible)
            {
                if (IsAnimated)
                {
                }
                else
                {
                    // Pillars are drawn before tops so the tops cover them. Each pillar starts at
                    // Game1.level_floor plus the top texture's height minus 50, is a fifth of
                    // scaleX wide, and is as tall as the floor lies below the box top.
                    for (int i = 0; i < level_platforms.Count; i++)
                        DrawPillarQuad(ref g, ref col_sprite, new Rectangle((int)level_platforms[i].Min.X + 4 * (int)(scaleX / 8.2), (int)((Game1.level_floor + p_sprite.Height) / 1f - 50f), (int)scaleX / 5, (int)((Game1.level_floor - level_platforms[i].Min.Y))));
   
                   // Tops are shifted right by a third of scaleX, raised by 1.5 scaleY from Max.Y
                   // and widened to 1.1 scaleX.
                   for (int i = 0; i < level_platforms.Count; i++)
                        DrawQuad(ref g, ref p_sprite, new Rectangle((int)(level_platforms[i].Min.X + scaleX/3), (int)(level_platforms[i].Max.Y - scaleY*1.5), (int)(scaleX*1.1), (int)scaleY));
                   }
            }
        }

        public void Draw(SpriteBatch drawBatch)
        {
            if (IsVisible)
            {

                if (IsAnimated)
                    p_animation.DrawFrame(drawBatch, new Rectangle((int)spriteX, (int)spriteY, Math.Abs((int)scaleX), (int)scaleY), facing, tint);
                else
                {
                    // The pillar is a quarter of scaleX wide and offset by 3/8 of scaleX so it is
                    // centered; a width of 100 gives x + 37 and a width of 25. It reaches from the
                    // box bottom with a height of ybound minus the box top.
                    for (int i = 0; i < level_platforms.Count; i++)
                        drawBatch.Draw(p_sprite, new Rectangle((int)level_platforms[i].Min.X + 3 * (int)scaleX / 8, (int)(level_platforms[i].Max.Y),(int)scaleX / 4, (int)(ybound - (int)level_platforms[i].Min.Y)), Color.Yellow);
                    for (int i = 0; i < level_platforms.Count; i++)
                        drawBatch.Draw(p_sprite, new Rectangle((int)(level_platforms[i].Min.X), (int)(level_platforms[i].Max.Y), (int)(scaleX), (int)scaleY), Color.White);
                    
                    }
            }
        }

        public void Draw(SpriteBatch drawBatch, Rectangle zoomArea)
        {
            if (IsVisible)
            {

                if (IsAnimated)
                    p_animation.DrawFrame(drawBatch, new Rectangle((int)spriteX, (int)spriteY, Math.Abs((int)scaleX), (int)scaleY), facing, tint);
                else
                {
                    // Same layout as above, except that the pillar samples a source rectangle from
                    // the top-left of zoomArea at fixed fractions of its size, and is 70 pixels
                    // shorter.
                    for (int i = 0; i < level_platforms.Count; i++)
                        drawBatch.Draw(p_sprite, new Rectangle((int)level_platforms[i].Min.X + 3 * (int)scaleX / 8, (int)(level_platforms[i].Max.Y), (int)scaleX / 4, (int)ybound - (int)level_platforms[i].Min.Y - 70), new Rectangle(zoomArea.X, zoomArea.Y, (int)(zoomArea.Width * .234375), (int)(zoomArea.Height * .041666667)), Color.Yellow);
                    for (int i = 0; i < level_platforms.Count; i++)
                        drawBatch.Draw(p_sprite, new Rectangle((int)(level_platforms[i].Min.X), (int)(level_platforms[i].Max.Y), (int)(scaleX), (int)scaleY), Color.White);

                }
            }
        }
        /// <summary>
        /// Handles each intersecting box in turn without stopping, so a later box can clear a
        /// touching_ground flag set by an earlier one.
        /// </summary>
        public void OnCollision(ref player ob1)
        {
            foreach (BoundingBox box in level_platforms)
            {
                if (box.Intersects(ob1.bb))
                {
                    // The player counts as off the platform when their horizontal center lies
                    // outside the box inset by 5 pixels, or when drop is set. A box from 100 to
                    // 200 accepts centers from 105 to 195.
                    if (ob1.spriteX + Math.Abs(ob1.scaleX / 2) < box.Min.X + 5 || ob1.spriteX + Math.Abs(ob1.scaleX / 2) > box.Max.X - 5 || ob1.drop == true )
                    {
                        ob1.touching_ground = false;
                    }
                    else if (ob1.bb.Min.Y < box.Min.Y && ob1.m_dSpriteVertSpeed > 0 && ob1.drop == false)
                    {
                        // Reached only when the player's box top is above the platform top, the
                        // player is moving down and drop is off. This check also needs horizontal
                        // overlap inset by 5 pixels. The snap then sets the sprite bottom on the
                        // box top, so a box top of 400, scaleY 64 and scalingYfactor 0 give
                        // spriteY 336.
                        if (ob1.spriteX + Math.Abs(ob1.scaleX) > box.Min.X + 5 && ob1.spriteX < box.Max.X-5) {
                            ob1.spriteY = (int)box.Min.Y - ob1.scaleY + ob1.scalingYfactor;

                            ob1.m_dSpriteVertSpeed = 0;
                            ob1.touching_ground = true;
                            ob1.reset_jump_fall = true;
                        }
                    }
                }

            }
        }
        public void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            p_animation.Load(device, ref content, p_path + p_name + "\\textures\\fireball", 6, 3, 3, TextureType.Continuous, tint, new Vector2(1, 6), 0);
            LoadSound();
        }

        public void LoadTexture(string texName, ref ContentManager content)
        {
            p_name = texName;
            p_sprite = content.Load<Texture2D>(p_path + p_name + "_plat");
            col_sprite = content.Load<Texture2D>(p_path + p_name + "_col");
        }
        /// <summary>
        /// Builds the XACT engine, wave bank and sound bank from files under the platform's sounds
        /// folder, and fetches the fireballsound cue without playing it.
        /// </summary>
        public void LoadSound()
        {
            m_AudioEngine = new AudioEngine(p_path + p_name + "\\sounds\\fx.xgs");
            m_WaveBank = new WaveBank(m_AudioEngine, p_path + p_name + "\\sounds\\Wave Bank.xwb");
            m_SoundBank = new SoundBank(m_AudioEngine, p_path + p_name + "\\sounds\\Sound Bank.xsb");
            p_sound = m_SoundBank.GetCue("fireballsound");
        }

        /// <summary>
        /// Resizes the shared Game1.quad to the rectangle, so each call overwrites the quad for
        /// every other user. Y is negated because screen y grows downward while world y grows
        /// upward. X is shifted by a sixth of the width.
        /// </summary>
        public void DrawQuad(ref GraphicsDevice g, ref Texture2D myTex, Rectangle screenpos)
        {
            Game1.quad.SetSize(screenpos.Width, screenpos.Height, SpriteEffects.None);
            Game1.quadEffect.Texture = myTex;
            Game1.quadEffect.World = Matrix.CreateTranslation(screenpos.X + Math.Abs(screenpos.Width / 6f), -screenpos.Y, 0);
            Game1.quadEffect.Begin();

            foreach (EffectPass pass in Game1.quadEffect.CurrentTechnique.Passes)
            {
                pass.Begin();
                g.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(PrimitiveType.TriangleList,
                                                                                Game1.quad.Vertices, 0, 4,
                                                                                Game1.quad.Indexes, 0, 2);
                pass.End();
            }
            Game1.quadEffect.End();
        }
        public void DrawPillarQuad(ref GraphicsDevice g, ref Texture2D myTex, Rectangle screenpos)
        {
          // Integer division: a height of 250 with a 64-pixel texture gives 3 + 1 = 4, so the loop
          // below draws 3 tiles.
          float scale = screenpos.Height / myTex.Height + 1;
          Color myColor = new Color(200, 200, 200, 255);
          Game1.quad.SetSize(screenpos.Width,myTex.Height, SpriteEffects.None);
          Game1.quadEffect.Texture = myTex;
          // The diffuse color is saved and dimmed to 200/255 gray for the pillars, then restored
          // after drawing so later quads keep the original color.
          Vector3 origcolor = Game1.quadEffect.DiffuseColor;
          Game1.quadEffect.DiffuseColor = myColor.ToVector3();
          Game1.quadEffect.World = Matrix.CreateTranslation(screenpos.X + Math.Abs(screenpos.Width / 6f), -screenpos.Y, -0.45f);
          Game1.quadEffect.Begin();
          for (int i = 0; i < scale-1; i++)
          {
              // Tile i sits 1.5 + i texture heights above the negated screen y, so the tiles stack
              // upward in world space.
              Game1.quadEffect.World = Matrix.CreateTranslation(screenpos.X + Math.Abs(screenpos.Width / 6f), -screenpos.Y + (myTex.Height*1.5f) + (i * myTex.Height), 0);
              

              foreach (EffectPass pass in Game1.quadEffect.CurrentTechnique.Passes)
              {
                  pass.Begin();
                  g.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(PrimitiveType.TriangleList,
                                                                                  Game1.quad.Vertices, 0, 4,
                                                                                  Game1.quad.Indexes, 0, 2);
                  pass.End();
              }
          }
          Game1.quadEffect.End();
          Game1.quadEffect.DiffuseColor = origcolor;
        }


        public struct plats
        {
            BoundingBox box;
            Vector2 pos;
        }
    }
}
