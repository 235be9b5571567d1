using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame1
{
    /// <summary>
    /// One sprite-sheet animation: a texture cut into a columns x rows grid, stepped by anim_type on
    /// anim_timer (or every anim_delay ms when that is above 0). Frames past the last cell wrap round
    /// the sheet. Update writes the owner's hit flag: true while the frame is inside the hit window.
    /// </summary>
    public class AnimatedTexture
    {
        private const int MAX_SHADOWS = 4;
        private static Quad frameQuad = new Quad(Vector3.Zero, Vector3.Backward, Vector3.Up, 1f, 1f);

        public TextureType anim_type;
        public bool done = true;
        public int FrameCount, frame_divider, CurrentFrame, anim_delay, combo_pos;
        public gtimer anim_timer = new gtimer();

        private Texture2D sheet;
        private int columns = 1, rows = 1;
        private Vector2 hitFrames = new Vector2(1, 0);
        private double frameTime;
        private gtimer delay_timer = new gtimer();
        // ended marks the edge on which Once, OnceHold and Combo set done, so they set it only once.
        private bool ended = true;
        private int shown_combo_pos;
        private List<(Rectangle place, int frame)> trail = new List<(Rectangle, int)>();

        public AnimatedTexture()
        {
        }

        /// <summary>
        /// The sheet that gives no frame time takes 30 ms, the time most of its siblings use.
        /// </summary>
        public void Load(GraphicsDevice device, ref ContentManager content, string asset, int frameCount, int cols, int rows,
                         TextureType type, Color tint)
        {
            Load(device, ref content, asset, frameCount, cols, rows, type, tint, 30);
        }

        public void Load(GraphicsDevice device, ref ContentManager content, string asset, int frameCount, int cols, int rows,
                         TextureType type, Color tint, float frameTimeMs)
        {
            Load(device, ref content, asset, frameCount, cols, rows, type, tint, new Vector2(1, 0), frameTimeMs);
        }

        /// <summary>
        /// hitFrames holds the first and last frame, inclusive, of the hit window.
        /// </summary>
        public void Load(GraphicsDevice device, ref ContentManager content, string asset, int frameCount, int cols, int rows,
                         TextureType type, Color tint, Vector2 hitFrames, float frameTimeMs)
        {
            sheet = content.Load<Texture2D>(asset);
            columns = cols;
            this.rows = rows;
            FrameCount = frameCount;
            frame_divider = frameCount - 1;
            anim_type = type;
            this.hitFrames = hitFrames;
            frameTime = frameTimeMs;
            anim_timer.SetTimer(frameTime);
        }

        public void Start_Animation()
        {
            CurrentFrame = 0;
            done = false;
            ended = false;
            FrameTimer().StartTimer();
        }

        public void Reset_Timer()
        {
            anim_timer.SetTimer(frameTime);
        }

        public void ClearShadows()
        {
            trail.Clear();
        }

        private gtimer FrameTimer()
        {
            if (anim_delay <= 0)
                return anim_timer;
            if (delay_timer.GetLimit() != anim_delay)
                delay_timer.SetTimer(anim_delay);
            return delay_timer;
        }

        public void Update(ref bool hit, ref GameTime gt)
        {
            gtimer timer = FrameTimer();

            // A combo shows each new position, or shows it again once done was cleared, for one
            // whole period.
            if (anim_type == TextureType.Combo && (combo_pos != shown_combo_pos || (!done && ended)))
            {
                shown_combo_pos = combo_pos;
                ended = false;
                timer.StartTimer();
            }

            timer.Update(ref gt);
            if (timer.TimerDone())
            {
                NextFrame();
                timer.StartTimer();
            }
            if (anim_type == TextureType.Combo)
                CurrentFrame = Math.Min(combo_pos, columns * rows - 1);

            hit = CurrentFrame >= hitFrames.X && CurrentFrame <= hitFrames.Y;
        }

        private void NextFrame()
        {
            switch (anim_type)
            {
                case TextureType.Continuous:
                    if (++CurrentFrame > frame_divider)
                    {
                        CurrentFrame = 0;
                        done = true;
                    }
                    break;
                case TextureType.Hold:
                case TextureType.Projectile:
                    if (CurrentFrame < frame_divider)
                        CurrentFrame++;
                    else
                        done = true;
                    break;
                default:
                    // Once, OnceHold and Combo: done is set on the edge only, and the last frame holds.
                    if (anim_type != TextureType.Combo && CurrentFrame < frame_divider)
                        CurrentFrame++;
                    else if (!ended)
                    {
                        done = true;
                        ended = true;
                    }
                    break;
            }
        }

        public void DrawFrame(SpriteBatch batch, Rectangle dest, SpriteEffects effects, Color tint)
        {
            DrawFrame(batch, dest, effects, tint, false);
        }

        /// <summary>
        /// Draws the current cell at once as a textured quad in world space (x right, y the sprite's
        /// y negated), so what is drawn after it covers it. With shadows, the last places are drawn
        /// fading behind it until ClearShadows.
        /// </summary>
        public void DrawFrame(SpriteBatch batch, Rectangle dest, SpriteEffects effects, Color tint, bool shadows)
        {
            if (shadows)
            {
                for (int i = 0; i < trail.Count; i++)
                    DrawCell(trail[i].place, trail[i].frame, effects, tint, (i + 1f) / (MAX_SHADOWS + 1));
                trail.Add((dest, CurrentFrame));
                if (trail.Count > MAX_SHADOWS)
                    trail.RemoveAt(0);
            }
            DrawCell(dest, CurrentFrame, effects, tint, 1f);
        }

        private void DrawCell(Rectangle dest, int frame, SpriteEffects effects, Color tint, float fade)
        {
            int cell = frame % (columns * rows);
            Vector2 cellSize = new Vector2(1f / columns, 1f / rows);
            Vector2 topLeft = new Vector2(cell % columns, cell / columns) * cellSize;
            frameQuad.SetSize(Math.Abs(dest.Width), dest.Height, effects, topLeft, topLeft + cellSize);

            BasicEffect fx = Game1.sFX;
            fx.Texture = sheet;
            fx.World = Matrix.CreateTranslation(dest.X + Math.Abs(dest.Width / 2), -dest.Y, 0);
            fx.View = Game1.viewMatrix;
            fx.DiffuseColor = tint.ToVector3();
            fx.Alpha = tint.A / 255f * fade;
            foreach (EffectPass pass in fx.CurrentTechnique.Passes)
            {
                pass.Apply();
                Game1.graphics.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(
                    PrimitiveType.TriangleStrip, frameQuad.Vertices, 0, 4, frameQuad.Indexes, 0, 2);
            }
            // sFX is shared, so the next quad is not left tinted or faded.
            fx.DiffuseColor = Vector3.One;
            fx.Alpha = 1f;
        }
    }
}
