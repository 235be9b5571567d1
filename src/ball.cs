/*
 * Implements a projectile that, once fired, appears at top_ybound one width inside xbound and then
 * moves each update by MaxSpeed along X and by its vertical speed along Y, with a looping sound
 * while it is live. Fire sets up the animation, position, box and sound. Update advances the ball
 * and destroys it when it leaves the arena, and OnCollision, throttled by speedCounter, damages a
 * player. ExplodeProjectile swaps the loop for a one-shot explosion, and DestroyProjectile returns
 * the per-shot values to their starting state so the same object can be fired again.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame1
{
    class ball : projectile
    {

        private AnimatedTexture projectile1 = new AnimatedTexture();

        /// <summary>
        /// Tint channels, all 1.0, so the texture is drawn in its own colours.
        /// </summary>
        float red;
        float green;
        float blue;
        float alpha;

        bool IsWhite = true;

        public ball()
            : base()
        {

            blue = green = red = alpha = 1.0f;
            pname = "ball";
            MaxSpeed = 1f;
            projectile_strength = 4;
            m_dSpriteVertSpeed = 0.0f;


            old_ScaleY = old_ScaleX = scaleY = scaleX = scaleX;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
            // A ball starts with 10 hits, and DestroyProjectile restores them.
            hitCounter = 10;
        }

        /// <summary>
        /// size becomes both the width and the height, and old_ScaleX and old_damage keep the
        /// values that DestroyProjectile restores. The box insets are a tenth of the size truncated
        /// to an int, so size 100 gives 10 and size 45 gives 4.
        /// </summary>
        public ball(string name, float speed, int push, int damage, int consumption, int size,
                            ProjectileType type, int pNum)
            : base()
        {
            pname = name;
            playerNum = pNum;
            MaxSpeed = speed;
            projectile_strength = push;
            projectile_damage = old_damage = damage;
            p_energy_consumption = consumption;

            red = blue = green = alpha = 1.0f;

            old_ScaleY = old_ScaleX = scaleY = scaleX = size;

            ptype = type;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
            hitCounter = 10;
        }

        public override void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            // The path is fx_path, then the name, a textures folder and the name again, so pname
            // "ball" loads fx_path + "ball\textures\ball".
            projectile1.Load(device, ref content, fx_path + pname + "\\textures\\" + pname, 1, 1, 1, TextureType.Continuous, tint, new Vector2(1.0f, 6.0f), 0.0f);
            LoadSound();
        }

        /// <summary>
        /// Resets the one-frame animation and makes the ball live at a fixed start point, with a
        /// vertical speed of 3.5 per update.
        /// </summary>
        public override void Fire(Rectangle p1, float velocity, bool direction, bool shadows, bool superON)
        {
            SUPER_ON = superON;
            shadowsOn = shadows;
            if (shadowsOn)
                projectile1.ClearShadows();
            projectile_state = paction.live;
            projectile1.anim_type = TextureType.Continuous;
            projectile1.done = false;
            projectile1.FrameCount = 1;
            projectile1.frame_divider = projectile1.FrameCount - 1;
            projectile1.CurrentFrame = 0;
            projectile1.anim_delay = 0;

            // ptype is set to headfire on every shot, whatever the constructor set.
            ptype = ProjectileType.headfire;


            fired = true;
            IsVisible = true;
            m_dSpriteVertSpeed = 3.5f;

            spriteY = Game1.top_ybound;
            spriteX = Game1.xbound - scaleX;


            // This first box is raised by a third of the height; Update replaces it on the next
            // frame with its own insets.
            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor - scaleY / 3, 0);
            bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) - scalingYfactor, 0);

            // A loop that is still playing from an earlier shot is stopped before the reference is
            // replaced by the new instance.
            if (myFireBallSound != null)
                if (myFireBallSound.State == Microsoft.Xna.Framework.Audio.SoundState.Playing)
                    myFireBallSound.Stop();

            myFireBallSound = projectile_sound.CreateInstance();
            myFireBallSound.Volume = Game1.soundFXVolume;
            myFireBallSound.Pitch = Game1.soundFXPitch;
            myFireBallSound.Pan = Game1.soundFXPan;
            myFireBallSound.IsLooped = true;

            myFireBallSound.Play();
        }

        /// <summary>
        /// Zeroes the speeds and v_Speed, restores the size and damage from the old_ values, and
        /// stops and disposes the sound at once. It works on myFireBallSound, so it relies on Fire
        /// or ExplodeProjectile having created an instance.
        /// </summary>
        public override void DestroyProjectile()
        {
            projectile_state = paction.dead;
            IsVisible = false;
            fired = false;
            shadowsOn = false;
            SUPER_ON = false;
            m_dSpriteVertSpeed = 0;
            m_dSpriteHorizSpeed = 0;
            v_Speed = 0;
            hitCounter = 10;
            scaleX = scaleY = old_ScaleX;
            projectile_damage = old_damage;
            myFireBallSound.Stop(true);
            myFireBallSound.Dispose();

        }

        /// <summary>
        /// The state becomes exploding, so Update stops moving the ball. The animation switches to
        /// the Projectile type with nine frames, starting at frame 6 with a 300 delay.
        /// </summary>
        public override void ExplodeProjectile()
        {
            myFireBallSound.Stop(true);
            myFireBallSound.Dispose();
            myFireBallSound = projectile_ExplodeSound.CreateInstance();
            myFireBallSound.Volume = Game1.soundFXVolume;
            myFireBallSound.Pitch = Game1.soundFXPitch;
            myFireBallSound.Pan = Game1.soundFXPan;
            myFireBallSound.IsLooped = false;
            myFireBallSound.Play();

            projectile_state = paction.exploding;
            projectile1.anim_type = TextureType.Projectile;
            projectile1.FrameCount = 9;
            projectile1.frame_divider = projectile1.FrameCount - 1;
            projectile1.CurrentFrame = 6;
            projectile1.anim_delay = 300;
            projectile1.done = false;

        }

        public override void Draw(SpriteBatch drawBatch)
        {
            if (IsVisible)
            {
                Color tempcolor = new Color(red, green, blue, alpha);
                projectile1.DrawFrame(drawBatch, new Rectangle((int)spriteX, (int)spriteY, (int)Math.Abs(scaleX), (int)scaleY), facing, tempcolor, shadowsOn);
            }

        }

        public override void Update(ref GameTime gt)
        {
            projectile1.Update(ref hit, ref gt);

            // speedCounter gathers real elapsed milliseconds for the throttle in OnCollision.
            speedCounter += gt.ElapsedRealTime.Milliseconds;


            if (projectile_state == paction.live)
            {
                // Each update moves the ball by a fixed step that is not scaled by elapsed time,
                // so its rate follows the frame rate.
                spriteX += MaxSpeed;
                spriteY += m_dSpriteVertSpeed;              
            }

            // Insets are a tenth of the size across and one and a half tenths down: size 100 at
            // (200, 50) gives X 210 to 290 and Y 65 to 135.
            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor * 1.5f, 0);
            bb.Max = new Vector3(spriteX+scaleX - scalingXfactor, spriteY+ scaleY -scalingYfactor*1.5f, 0);

            // Only a live ball is destroyed for leaving the arena, so an explosion plays on.
            if ((spriteY > (Game1.level_floor + scaleY) ||
                spriteX > Game1.xbound + scaleX || spriteY < Game1.top_ybound - scaleY) &&
                projectile_state == paction.live)
                DestroyProjectile();
        }

        public override void OnCollision(ref player ob1)
        {

            // A check runs only while the ball is live and once speedCounter reaches
            // current_Object_speed × 50 ms. The counter resets whether or not the ball overlaps,
            // so each window allows one check.
            if (projectile_state == paction.live && speedCounter >= Game1.current_Object_speed * 50)
            {
                speedCounter = 0;
                if (bb.Intersects(ob1.bb))
                {
                    // The post-decrement lets a hit through while the count is still above zero,
                    // so a count of 10 allows ten hits.
                    if (hitCounter-- > 0)
                    {
                        int k = 50;
                        // Damage is read before DestroyProjectile runs, because that call resets
                        // projectile_damage to old_damage.
                        float pd = projectile_damage;
                        // A normal ball is gone after its first hit and passes 50 as the last
                        // argument. A super ball stays live, keeps hitting and passes 300.
                        if (!SUPER_ON)
                            DestroyProjectile();

                        else
                            k = 300;


                        ob1.TakeProjectileDamage((int)pd, facing_right, projectile_strength, playerNum, k);

                        // Only a super ball reaches zero here, because DestroyProjectile resets
                        // the count to 10. On its tenth hit the ball reverses its vertical speed.
                        if (hitCounter == 0)
                            m_dSpriteVertSpeed *= -1;
                    }
                }
            }

        }
    }
    }
