/*
 * Implements a thrown stone. Fire launches it from the firer's rectangle with a horizontal speed
 * and subtracts twice the velocity from its vertical speed, or four times that for a larger,
 * weaker super shot. Update adds gravity and moves the stone by a fixed step each frame. On
 * contact a normal stone explodes and keeps a damped drift while the explosion animation plays.
 * Update destroys the stone when that animation is done or when a live stone leaves the arena, and
 * DestroyProjectile restores the size and damage that a super shot changed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace WindowsGame1
{
    class stone : projectile
    {
        private AnimatedTexture projectile1 = new AnimatedTexture();

        public stone()
            : base()
        {
            pname = "rock";
            MaxSpeed = 5.8f;
            projectile_strength = 4;
            m_dSpriteVertSpeed = 0.0f;

            old_ScaleY = old_ScaleX = scaleY = scaleX = scaleX;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
        }

        /// <summary>
        /// size sets both the width and the height, and old_ScaleX and old_damage keep the values
        /// that DestroyProjectile restores.
        /// </summary>
        public stone(string name, float speed, int push, int damage, int consumption, int size,
                            ProjectileType type, int pNum)
            : base()
        {
            pname = name;
            playerNum = pNum;
            MaxSpeed = speed;
            projectile_strength = push;
            projectile_damage = old_damage = damage;
            p_energy_consumption = consumption;

            old_ScaleY = old_ScaleX = scaleY = scaleX = size;

            ptype = type;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
        }

        public override void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            // Each stone has its own projectile1, so settings changed in Fire or
            // ExplodeProjectile apply to that stone alone.
            projectile1.Load(device, ref content, fx_path + pname + "\\textures\\" + pname, 6, 3, 3, TextureType.Continuous, tint, new Vector2(1.0f, 6.0f), 0.0f);
            LoadSound();
        }

        public override void Fire(Rectangle p1, float velocity, bool direction, bool shadows, bool superON)
        {
            SUPER_ON = superON;
            shadowsOn = shadows;
            if (shadowsOn)
                projectile1.ClearShadows();
            projectile_state = paction.live;
            projectile1.anim_type = TextureType.Continuous;
            projectile1.done = false;
            projectile1.FrameCount = 6;
            projectile1.frame_divider = projectile1.FrameCount - 1;
            projectile1.CurrentFrame = 0;
            // With a 150 delay, Start_Animation runs the six-frame flight animation from frame 0.
            projectile1.anim_delay = 150;
            projectile1.Start_Animation();
            // Because ptype is set to headfire here, the branch below places the stone a third of
            // the firer's height above p1.Y: Y 300 with Height 90 gives 270.
            ptype = ProjectileType.headfire;

            spriteX = p1.X;
            if (ptype == ProjectileType.star)
                spriteY = p1.Y;
            else if (ptype == ProjectileType.headfire)
                spriteY = p1.Y - p1.Height / 3;
            else
                spriteY = p1.Y;

            // A super shot halves the damage with truncation, so 15 becomes 7, and triples the
            // size from scaleY, so 40 becomes 120. It then shifts left by a third of the new width
            // when facing left or by half of it otherwise, which is 40 or 60 for size 120.
            if (SUPER_ON)
            {
                projectile_damage = (int)(projectile_damage * 0.5f);
                scaleX = scaleY = scaleY * 3;
                if (!direction)
                    spriteX = p1.X - (float)Math.Abs(scaleX / 3f);

                else
                    spriteX = p1.X - scaleX / 2;

                m_dSpriteVertSpeed -= velocity * 4f;
            }
            else
                m_dSpriteVertSpeed -= velocity * 2f;

            fired = true;
            IsVisible = true;
            // When direction is false, the sprite is flipped and scaleX and the horizontal speed
            // become negative.
            if (!direction)
            {
                if (scaleX > 0)
                    scaleX *= -1;

                m_dSpriteHorizSpeed = -velocity;
                facing = SpriteEffects.FlipHorizontally;
            }
            else
            {
                if (scaleX < 0)
                    scaleX *= -1;

                m_dSpriteHorizSpeed = velocity;
                facing = SpriteEffects.None;
            }

            Facing();
            // Size 60 gives insets of 6: at (100, 200) the box spans X 106 to 160 and Y 186 to
            // 240, raised by a third of the height.
            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor - scaleY/3, 0);
            bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) - scalingYfactor, 0);

            myFireBallSound = projectile_sound.CreateInstance();
            myFireBallSound.Volume = Game1.soundFXVolume;
            myFireBallSound.Pitch = Game1.soundFXPitch;
            myFireBallSound.Pan = Game1.soundFXPan;
            myFireBallSound.IsLooped = true;

            myFireBallSound.Play();
        }

        /// <summary>
        /// Restoring scale and damage from the old_ values undoes a super shot's tripled size and
        /// halved damage; hitCounter goes back to 5.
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
            hitCounter = 5;
            scaleX = scaleY = old_ScaleX;
            projectile_damage = old_damage;
            myFireBallSound.Stop(true);
            myFireBallSound.Dispose();

        }

        /// <summary>
        /// Speeds drop to 80% so the stone keeps drifting while the nine-frame animation plays from
        /// frame 6 with a 50 delay; Update destroys the stone when that animation is done.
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
            projectile1.anim_delay = 50;
            m_dSpriteVertSpeed *= 0.8f;
            m_dSpriteHorizSpeed *= 0.8f;
            projectile1.done = false;

        }

        /// <summary>
        /// The stone is drawn half a width ahead of spriteX in its facing direction, using the
        /// plain tint, while Update builds the box from spriteX.
        /// </summary>
        public override void Draw(SpriteBatch drawBatch)
        {
            if (IsVisible)
            {
                int tempX;
                if (facing_left)
                    tempX = (int)(spriteX - Math.Abs(scaleX / 2));
                else
                    tempX = (int)(spriteX + scaleX/2);

                projectile1.DrawFrame(drawBatch, new Rectangle(tempX, (int)spriteY, (int)Math.Abs(scaleX), (int)scaleY), facing, tint, shadowsOn);
            }

        }

        public override void Update(ref GameTime gt)
        {
            projectile1.Update(ref hit, ref gt);

            // v_Speed grows only while the stone is live, so no more gravity is added once it
            // explodes.
            if (projectile_state == paction.live)
                v_Speed += gt.ElapsedRealTime.Milliseconds;

            if (v_Speed >= 32.66667) //speed of gravity vs. speed of gametime elapsedtime
            {
                // Each time v_Speed reaches 32.66667 ms, the whole GRAVITY value is added and the
                // count restarts.
                m_dSpriteVertSpeed += Game1.GRAVITY;
                v_Speed = 0;
            }


            // Each update moves the stone by one speed step, not scaled by elapsed time, and this
            // goes on while it explodes.
            spriteX += m_dSpriteHorizSpeed;
            spriteY += m_dSpriteVertSpeed;

            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor - scaleY / 3, 0);
            bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) - scalingYfactor, 0);

            if (projectile1.done && projectile_state == paction.exploding)
                DestroyProjectile();
            if ((spriteX > Game1.xbound + Math.Abs(scaleX) || spriteX < Game1.left_xbound - Math.Abs(scaleX)
                || spriteY > Game1.ybound) && projectile_state == paction.live)
                DestroyProjectile();
        }

        public override void OnCollision(ref player ob1)
        {
                // There is no time throttle: every call made while the stone is live and
                // overlapping counts.
                if (projectile_state == paction.live)
                {
                    if (bb.Intersects(ob1.bb))
                    {
                        // The post-decrement lets hits through while the count is above zero,
                        // which is five after DestroyProjectile has reset it.
                        if (hitCounter-- > 0)
                        {
                            int k = 50;
                            // Damage is read before ExplodeProjectile runs. A normal stone stops
                            // being live when it explodes, so it deals damage once, while a super
                            // stone stays live and passes 300 instead of 50.
                            float pd = projectile_damage;
                            if (!SUPER_ON)
                                ExplodeProjectile();
                            else
                                k = 300;

                            ob1.TakeProjectileDamage((int)pd, facing_right, projectile_strength, playerNum, k);
                        }
                    }
                }
            
        }
    }
}
