/*
 * Holds the state shared by game objects: position, signed scale, speeds, bounding volumes, tint,
 * timer and audio handles, plus helpers for subclasses. InitializeQuads must run before
 * DrawTexture, which reuses the quad and BasicEffect it builds from Game1's graphics device and
 * matrices. The sign of scaleX carries facing, and Facing turns it into the two flags. The
 * PlaySound helpers take the cue by ref, so the caller's variable ends up holding any newly
 * started cue.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace WindowsGame1
{
    public class gobjects
    {
        public int animation_num;
        public Rectangle playerinfo;
        public const string char_path = "Content\\characters\\";
        public const string fx_path = "Content\\graphics\\fx\\";
        public Vector2 gplayer;
        public int health = 100;
        public string type = "gameobject";
        public SpriteEffects facing;
        public bool moving = false;
        public bool facing_right = false;
        public bool facing_left = false;
        public float ABS_MAX_SPEED = 20f;
        public int MAX_CHAR_SIZE = 900;
        public float originalScaleX;
        public float originalScaleY;
        public float scalingXfactor;
        public float scalingYfactor;
        public BoundingBox bb2, bb;
        public BoundingSphere bs;
        public Color tint = Color.White, oldTint = Color.White;
        public float m_dSpriteHorizSpeed, m_dSpriteVertSpeed;
        public double v_Speed = 0.0;
        public float xbound = 1280, ybound = 720;
        public float x_left, x_right, y_left, y_right;
        public float spriteX = 0, spriteY = 0, scaleX = 400, scaleY = 400,
        scalingXfactor2=80, scalingYfactor2 = 80, MaxSpeed = 25;
        public Quad quad;
        public gtimer GAME_TIMER = new gtimer(10.0);
        public BasicEffect quadEffect;
        public AudioEngine m_AudioEngine;
        public WaveBank m_WaveBank;
        public SoundBank m_SoundBank;
        public AnimatedTexture[] animations;

        /// <summary>
        /// Insets come from the default size of 400 and are truncated to whole numbers: 400 * .25
        /// gives 100 for the inner pair and 400 * .55 gives 220 for the outer pair.
        /// </summary>
        public gobjects() {
            scalingXfactor = (int)(scaleX * .25);
            scalingYfactor = (int)(scaleY * .25);
            scalingXfactor2 = (int)(scaleX * .55);
            scalingYfactor2 = (int)(scaleY * .55);
        }

        public void InitializeQuads()
        {
            try
            {
                // A unit quad facing +Z with Y up; DrawTexture resizes it for each draw.
                quad = new Quad(Vector3.Zero, Vector3.Backward, Vector3.Up, 1.0f, 1.0f);
                quadEffect = new BasicEffect(Game1.graphics.GraphicsDevice);
                quadEffect.VertexColorEnabled = false;
                quadEffect.World = Game1.worldMatrix;
                quadEffect.View = Game1.viewMatrix;
                quadEffect.Projection = Game1.projectionMatrix;
                quadEffect.TextureEnabled = true;
                quadEffect.Alpha = 1.0f;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Straight-line distance from (spriteX, spriteY); a point 3 across and 4 down gives 5.
        /// </summary>
        public float Distance(float x, float y)
        {
            return (float)Math.Sqrt(Math.Pow((x - spriteX), 2) + Math.Pow((y - spriteY), 2));
        }
        public float DistanceX(float x)
        {
            return Math.Abs((x - spriteX));
        }

        /// <summary>
        /// Writes Game1's static bounds, which projectiles test against, not this object's own
        /// xbound and ybound fields.
        /// </summary>
        public void SetBounds(int x, int y)
        {
            Game1.xbound = x;
            Game1.ybound = y;
        }

        /// <summary>
        /// Acts as a toggle: a playing cue is stopped and nothing new starts; otherwise a fresh cue
        /// is fetched from the bank and played. cue must not be null.
        /// </summary>
        public static void PlaySound(ref Cue cue, string sound, ref SoundBank sbank){
            if (cue.IsPlaying)
                cue.Stop(AudioStopOptions.AsAuthored);
            else
            {
                cue = sbank.GetCue(sound);
                cue.Play();
            }
        }

        /// <summary>
        /// With replaceSound true a playing cue is left alone, and a new cue is fetched only when
        /// the current one reports prepared or stopped.
        /// </summary>
        public static void PlaySound(ref Cue cue, string sound, ref SoundBank sbank, bool replaceSound)
        {
            if (cue.IsPlaying && !replaceSound)
                cue.Stop(AudioStopOptions.AsAuthored);
            else if(cue.IsPrepared || cue.IsStopped)
            {
                cue = sbank.GetCue(sound);
                cue.Play();
            }
        }

        public void Facing()
        {
            // A scale of zero counts as facing right.
            if (scaleX < 0)
            {
                facing_left = true;
                facing_right = false;
            }
            else
            {
                facing_right = true;
                facing_left = false;
            }
        }

        /// <summary>
        /// Draws image on the shared quad, translated to (x, y), as a two-triangle strip over four
        /// vertices.
        /// </summary>
        public void DrawTexture(ref BasicEffect qE, ref Quad quad, ref Texture2D image, float w, float h, int x, int y, double z, float alpha)
        {
            quad.SetSize(w, h);
            qE.Texture = image;
            qE.Alpha = alpha;
            qE.World = Matrix.CreateTranslation(x, y, 0);
            // View is read again on every draw so camera changes made after InitializeQuads take
            // effect.
            qE.View = Game1.viewMatrix;

            qE.Begin();
            foreach (EffectPass pass in qE.CurrentTechnique.Passes)
            {
                pass.Begin();
                Game1.graphics.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(PrimitiveType.TriangleStrip,
                quad.Vertices, 0, 4, quad.Indexes, 0, 2);
                pass.End();
            }
            qE.End();
            // Restores full opacity so later draws through the same effect are not left faded.
            qE.Alpha = 1.0f;
        }
    }
}
