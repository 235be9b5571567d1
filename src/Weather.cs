/*
 * Runs one ambient weather layer: a texture and looping sound held in static fields shared by
 * every instance, a rectangle that scrolls vertically and wraps, and a textured quad drawn through
 * Game1's shared effect. A loading constructor or a LoadWeather overload must run before Start,
 * Update or Draw, since those read the static texture and sound and the rectangle that loading
 * sets. Start switches the layer on and restarts the loop, UnloadWeather stops the loop and
 * switches the layer off, and Update and Draw do nothing while it is off.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace WindowsGame1
{
    public class weather
    {
        private float posx;
        private float posy;
        private float vX;
        private float vY;
        private float angle = 0f;
        public Rectangle size;
        /// <summary>
        /// Static, so loading any instance replaces the texture, sound and playing instance used by
        /// all of them.
        /// </summary>
        public static Texture2D myTexture;
        public static SoundEffect mySound;
        public static SoundEffectInstance mySInstance;
        public bool Active = false;
        private string texPath;

        #region Startup routines
        public weather()
        {
            posx = 0;
            posy = Game1.top_ybound * -1.5f;
        }
        public weather(string name, float speed, int direction, Rectangle size,GraphicsDevice device,ContentManager content)
        {
            this.texPath = "Content\\graphics\\ambient\\" + name;
            weather.myTexture = content.Load<Texture2D>(texPath + "\\textures\\" + name);
            weather.mySound = content.Load<SoundEffect>(texPath + "\\sounds\\" + name);
            this.vY = speed;
            this.size = new Rectangle();
            this.size = size;
            // Starts half the texture height above zero, e.g. a 512-pixel-high texture gives posy
            // -256.
            posy = -(weather.myTexture.Height/2);
        }

        public void LoadWeather(string name, float speed, int direction, Rectangle size, ref ContentManager content)
        {
            this.texPath = "Content\\graphics\\ambient\\" + name;
            weather.myTexture = content.Load<Texture2D>(texPath + "\\textures\\" + name);
            // The texture comes from the passed content manager but the sound comes from
            // Game1.content.
            weather.mySound = Game1.content.Load<SoundEffect>(texPath + "\\sounds\\" + name);
            this.vY = speed;
            this.size = new Rectangle();
            this.size = size;
        }
        public void LoadWeather(string name, float speed, int direction, Rectangle size, ref ContentManager content, float rotAngle)
        {
            this.texPath = "Content\\graphics\\ambient\\" + name;
            weather.myTexture = content.Load<Texture2D>(texPath + "\\textures\\" + name);
            weather.mySound = Game1.content.Load<SoundEffect>(texPath + "\\sounds\\" + name);
            this.vY = speed;
            // Rotation about the Z axis applied when the quad is drawn; UnloadWeather resets it to
            // 0.
            this.angle = rotAngle;
            this.size = new Rectangle();
            this.size = size;
        }
        /// <summary>
        /// Restarts the shared looping sound. Any instance already playing is stopped at once and
        /// released before a new one is created, so only one weather loop is heard.
        /// </summary>
        public void Start()
        {
            try
            {
                Active = true;
                if (mySInstance != null)
                {
                    mySInstance.Stop(true);
                    mySInstance.Dispose();
                }

                mySInstance = mySound.CreateInstance();

                mySInstance.Volume = Game1.soundFXVolume;
                mySInstance.Pitch = Game1.soundFXPitch;
                mySInstance.Pan = Game1.soundFXPan;
                mySInstance.IsLooped = true;

                mySInstance.Play();
            }
            catch (Exception PlayException)
            {
            throw PlayException;
            }
        }
        public void PauseSounds(bool pauseIt)
        {
            // Pause and Resume act only on an active layer; on an inactive one the call does
            // nothing.
            if (Active)
            {
                if (mySound != null)
                {
                    if (pauseIt)
                        mySInstance.Pause();
                    else
                        mySInstance.Resume();
                }
            }
        }
        public void UnloadWeather()
        {
            if (mySInstance != null)
            {
                // The instance is stopped but kept, and the next Start disposes it before creating
                // a new one.
                mySInstance.Stop(true);
            }
            Active = false;
            angle = 0;

        }
        #endregion

        #region Update Method
        public void Update(ref GameTime gt)
        {
                if (Active)
                {
                    if (gt.ElapsedGameTime.Milliseconds > 0)
                    {
                        // posy keeps the previous Y, then the rectangle moves up by vY on each
                        // frame with elapsed time, at half speed while Game1.STARSON is set,
                        // truncated to whole pixels.
                        posy = size.Y;
                        if (Game1.STARSON)
                            size.Y = (int)(size.Y - vY * 0.5f);
                        else
                            size.Y = (int)(size.Y - vY);
                    }

                    // Wraps between two rows: a Y at or below 1000 minus half the height goes back
                    // to 1000, and a Y above 1000 is pulled down to that lower row. E.g. Height
                    // 800 gives a lower row of 600, so with vY 2 the Y steps 1000, 998 and so on
                    // down to 600, then returns to 1000.
                    if (size.Y <= (-size.Height / 2) + 1000)
                    {
                        size.Y = 5000 / 5;
                    }
                    else
                        if (size.Y > 1000)
                        {
                            size.Y = (-size.Height / 2) + 1000;
                        }
                }
            return;
        }
        #endregion
        #region Draw Method
        public void Draw()
        {
            if (Active)
            {
                DrawTexture(ref Game1.quadEffect, ref Game1.quad, ref myTexture, size.Width, size.Height, size.X, size.Y, 0);
            }
            return;
        }
        protected void DrawTexture(ref BasicEffect qE, ref Quad quad, ref Texture2D image, float w, float h, int x, int y, double z)
        {
            quad.SetSize(w, h);
            qE.Texture = image;
            // When qE is Game1.quadEffect, as Draw passes it, this World is overwritten inside the
            // loop before any pass draws.
            qE.World = Matrix.CreateTranslation(x, y, 0);
            qE.View = Game1.viewMatrix;
    
            qE.Begin();

            for (int i = 0; i < 1; i++)
            {
            // The translation comes before the Z rotation, so the quad turns about the world
            // origin rather than about its own centre.
            Game1.quadEffect.World = Matrix.CreateTranslation(x, y, (float)z) * Matrix.CreateRotationZ(angle);
                quad.SetSize(w, h);

                foreach (EffectPass p in qE.CurrentTechnique.Passes)
                {

                    p.Begin();

                    // Draws the quad's four vertices as two indexed triangles, once for each pass
                    // of the effect's current technique.
                    Game1.graphics.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(
                        PrimitiveType.TriangleList,
                        quad.Vertices, 0, 4,
                        quad.Indexes, 0, 2);

                    p.End();

                }
            }
            qE.End();
            return;
        }
        #endregion
    }
}
