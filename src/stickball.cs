/*
 * Implements a projectile that arcs under gravity, sticks to the first player it touches and
 * clears that player's controls. Fire places it at the firer's rectangle with a signed horizontal
 * speed. Update applies gravity and time-scaled motion unless stickTimerON is set, and destroys
 * the ball when it leaves the arena or its explosion ends. OnCollision snaps the ball onto its
 * target and starts the firer's superTimer, which ExplodeProjectile stops. DestroyProjectile
 * clears stickTimerON and the per-shot values so the object can be fired again.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace WindowsGame1
{
    class stickball : projectile
    {
        /// <summary>
        /// Tint channels; both constructors set alpha to 0.5, so the ball is drawn half
        /// transparent.
        /// </summary>
        float red;
        float green;
        float blue;
        float alpha;

        bool IsWhite = true;
        /// <summary>
        /// Set on the first overlap in OnCollision. While it is true, Update stops moving the ball
        /// and OnCollision sets its position.
        /// </summary>
        bool stickTimerON = false;

        private AnimatedTexture projectile1 = new AnimatedTexture();

        public stickball()
            : base()
        {
            pname = "stickball";
            MaxSpeed = 1f;
            projectile_strength = 4;
            m_dSpriteVertSpeed = 0.0f;


            old_ScaleY = old_ScaleX = scaleY = scaleX = scaleX;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
            blue = green = red = alpha = 1.0f;
            alpha = 0.5f;
            hitCounter = 5;

        }

        /// <summary>
        /// hitCounter starts at 5, the number of hits OnCollision lets through before it stops
        /// dealing damage.
        /// </summary>
        public stickball(string name, float speed, int push, int damage, int consumption, int size,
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
            blue = green = red = alpha = 1.0f;
            alpha = 0.5f;
            hitCounter = 5;
        }


        public override void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            projectile1.Load(device, ref content, fx_path + pname + "\\textures\\" + pname, 6, 3, 3, TextureType.Continuous, tint, new Vector2(1.0f, 6.0f), 0);
            projectile1.anim_timer.SetTimer(100);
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

            projectile1.anim_delay = 0;
            // A super shot fired to the left starts a third of the width left of p1.X, so scaleX
            // 90 starts 30 pixels left; every other shot starts at p1.X.
            if (SUPER_ON)
            {
                if (!direction)
                    spriteX = p1.X - (float)Math.Abs(scaleX / 3f);

                else
                    spriteX = p1.X;
            }
            else
                spriteX = p1.X;
            // A headfire shot starts a third of the firer's height above p1.Y, so Y 300 with
            // Height 90 gives 270; other types start at p1.Y.
            if (ptype == ProjectileType.star)
                spriteY = p1.Y;
            else if (ptype == ProjectileType.headfire)
                spriteY = p1.Y - p1.Height / 3;
            else
                spriteY = p1.Y;


            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor - scaleY / 3, 0);
            bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) - scalingYfactor, 0);


            fired = true;
            IsVisible = true;


            // The signs of scaleX and the horizontal speed follow direction: false moves the ball
            // left with a flipped sprite and true moves it right. The box uses Math.Abs(scaleX),
            // so its width stays positive.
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
            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor - scaleY / 3, 0);
            bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) - scalingYfactor, 0);

            // Each shot creates a new looping sound instance, which DestroyProjectile or
            // ExplodeProjectile later stops and disposes.
            myFireBallSound = projectile_sound.CreateInstance();
            myFireBallSound.Volume = Game1.soundFXVolume;
            myFireBallSound.Pitch = Game1.soundFXPitch;
            myFireBallSound.Pan = Game1.soundFXPan;
            myFireBallSound.IsLooped = true;

            myFireBallSound.Play();
        }

        /// <summary>
        /// Clearing stickTimerON frees the ball from its target, so a later shot moves again. Size
        /// and damage return to the old_ values.
        /// </summary>
        public override void DestroyProjectile()
        {
            stickTimerON = false;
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
        /// Also stops the firer's superTimer, which OnCollision started on first contact. The
        /// exploding state lets Update destroy the ball once the animation reports done.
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
            Game1.gamers[playerNum].superTimer.StopTimer();
            projectile1.done = false;

        }

        public override void Draw(SpriteBatch drawBatch)
        {
            if (IsVisible)
            {
                Color tempcolor = new Color(red, green, blue, alpha);
                // The ball is drawn half a width ahead of spriteX: scaleX 80 at spriteX 200 draws
                // from 240 facing right, or from 160 facing left.
                int tempX;
                if (facing_left)
                    tempX = (int)(spriteX - Math.Abs(scaleX / 2));
                else
                    tempX = (int)(spriteX + scaleX / 2);
                projectile1.DrawFrame(drawBatch, new Rectangle(tempX, (int)spriteY, (int)Math.Abs(scaleX), (int)scaleY), facing, tempcolor, shadowsOn);
            }

        }

        public override void Update(ref GameTime gt)
        {
            projectile1.Update(ref hit, ref gt);

            // speedCounter gathers real milliseconds for the super-shot throttle, while v_Speed
            // gathers them only while the ball is live.
            speedCounter += gt.ElapsedRealTime.Milliseconds;

            if (projectile_state == paction.live)
                v_Speed += gt.ElapsedRealTime.Milliseconds;


            // Each time v_Speed reaches 32.66667 ms, a twentieth of GRAVITY is added to the
            // vertical speed and the count restarts. v_Speed stops growing outside the live state,
            // so no more gravity is added once the ball explodes.
            if (v_Speed >= 32.66667) //speed of gravity vs. speed of gametime elapsedtime
            {
                m_dSpriteVertSpeed += Game1.GRAVITY * 0.05f;
                v_Speed = 0;
            }

            // Motion scales with elapsed game milliseconds, so a speed of 0.3 over 16 ms moves 4.8
            // pixels.
            if (!stickTimerON)
            {
                spriteX += m_dSpriteHorizSpeed * gt.ElapsedGameTime.Milliseconds;
                spriteY += m_dSpriteVertSpeed * gt.ElapsedGameTime.Milliseconds;
            }
            int tempX;
            if (facing_left)
                tempX = (int)(spriteX - Math.Abs(scaleX / 2));
            else
                tempX = (int)(spriteX + scaleX / 2);

            // The box is centred on the drawn position, as in Draw, not on spriteX.
            bb.Min = new Vector3(tempX + scalingXfactor, spriteY - scalingYfactor/2, 0);
            // Size 80 gives insets of 8. Facing right at spriteX 200 and spriteY 100, the box
            // spans X 248 to 312 and Y 96 to 184, which is taller than the sprite by one inset.
            bb.Max = new Vector3(tempX + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) + scalingYfactor, 0);
            if (projectile1.done && projectile_state == paction.exploding)
                DestroyProjectile();
            // The side limits are xbound and left_xbound pushed out by the ball's width, and the
            // lower limit is ybound itself.
            if ((spriteX > Game1.xbound + Math.Abs(scaleX) || spriteX < Game1.left_xbound - Math.Abs(scaleX)
                || spriteY > Game1.ybound) && projectile_state == paction.live)
                DestroyProjectile();
        }

        public override void OnCollision(ref player ob1)
        {

            // A non-super ball is checked on every call. A super ball is checked only once
            // speedCounter has reached current_Object_speed × 50 ms.
            if ((projectile_state == paction.live) && (speedCounter >= (Game1.current_Object_speed * 50) || !SUPER_ON))
            {
                if (bb.Intersects(ob1.bb))
                {

                    // Only the first overlap starts the firer's superTimer, because later overlaps
                    // find stickTimerON already set.
                    if (!stickTimerON)
                    {
                        stickTimerON = true;
                        Game1.gamers[playerNum].superTimer.StartTimer();
                    }
                    // The ball moves onto its target: to the target's spriteX when facing left, or
                    // a third of the width behind it when facing right, so scaleX 90 places it 30
                    // pixels left.
                    int tempX;
                    if (facing_left)
                        tempX = (int)(ob1.spriteX);
                    else
                        tempX = (int)(ob1.spriteX - Math.Abs(scaleX / 3));

                    spriteX = tempX;
                    spriteY = ob1.spriteY;

                    ob1.spriteX = ob1.spriteX;
                    ob1.spriteY = ob1.spriteY;

                    // Every controller flag of the target is cleared and hold_done is set on each
                    // overlapping check, including checks made after the hits are used up.
                    for (int i = 0; i < ob1.controller_state.Length; i++)
                        ob1.controller_state[i] = false;

                    ob1.hold_done = true;

 
                    // Up to five hits pass the post-decrement test. A non-super ball is destroyed
                    // after its hit, which also clears stickTimerON. A super ball stays stuck and
                    // passes 300 instead of 50 as the last argument.
                    if (hitCounter-- > 0)
                    {
                        int k = 50;
                        float pd = projectile_damage;
                        if (!SUPER_ON)
                            DestroyProjectile();

                        else
                            k = 300;


                        ob1.TakeProjectileDamage(projectile_damage, facing_right, projectile_strength, playerNum, k);
                    }

                }
            }

        }
    }
}
