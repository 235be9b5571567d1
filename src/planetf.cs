/*
 * Drives one projectile that enters just off the left edge at the top bound, moves right and down
 * on each update, plays a looping sound while alive and pulses its tint between white and red as
 * it draws. LoadTextures must run before Fire, because Fire builds its sound instance from the
 * loaded sound. Fire must run before DestroyProjectile or ExplodeProjectile, which stop and
 * dispose that instance. OnCollision damages a player at throttled intervals: a normal hit ends
 * the projectile, and a super one keeps hitting until its hit count runs out.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;


using System.Runtime.CompilerServices;

namespace WindowsGame1
{
    class planetf : projectile
    {
        private AnimatedTexture projectile1 = new AnimatedTexture();

        private float red = 1f, green = 1f, blue = 1f, alpha = 1f;
        private bool IsWhite = true;
        public planetf()
        {
            pname = "planetf";
            MaxSpeed = 1f;
            projectile_strength = 4;
            m_dSpriteVertSpeed = 0;
            old_ScaleX = old_ScaleY = scaleX;
            scaleY = scaleX;
            // The bounding-box inset is a tenth of the scale truncated to an int, e.g. scale 64
            // gives 6.
            scalingXfactor = (int)((scaleX * 0.1));
            scalingYfactor = (int)((scaleY * 0.1));
            red = green = blue = alpha = 1f;
            alpha = 0.8f;
            

            hitCounter = 300;
        }

        public planetf(string name, float speed, int push, int damage, int consumption, int size, ProjectileType type,int pNum)
        {
            pname = name;
            playerNum = pNum;
            MaxSpeed = speed;
            projectile_strength = push;
            // old_damage and old_ScaleX keep the starting values that DestroyProjectile restores.
            old_damage = projectile_damage = damage;
            p_energy_consumption = consumption;
            scaleX = scaleY = old_ScaleX = old_ScaleY = size;
            ptype = type;
            scalingXfactor = (int)((scaleX * 0.1));
            scalingYfactor = (int)((scaleY * 0.1));
            red = green = blue = alpha = 1f;
            alpha = 0.8f;


            hitCounter = 300;
        }
        public override void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            projectile1.Load(device, ref content, fx_path + pname + @"\textures\" + pname, 1, 1, 1, TextureType.Continuous,tint,new Vector2(1f,6f),0f);
            LoadSound();

        }
        public override void Fire(Rectangle p1, float velocity, bool direction, bool shadows, bool superON)
        {

            SUPER_ON = superON;


            shadowsOn = shadows;
            if (shadowsOn)
                projectile1.ClearShadows();
            projectile_state = paction.live;
            // The type is set to headfire whatever the constructor was given.
            ptype = ProjectileType.headfire;
            fired = true;
            IsVisible = true;

            m_dSpriteVertSpeed = 1.5f;

            spriteY = Game1.top_ybound;

            // Starts one full width left of the left bound, so the sprite enters from off-screen.
            spriteX = Game1.left_xbound - scaleX;

            // The box is inset by the scaling factors and raised by a third of the height;
            // Math.Abs keeps the width and height positive when the scale is negative.
            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor - scaleY / 3, 0);
            bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) - scalingYfactor, 0);

            // A previous sound that is still playing is stopped before the new looped instance
            // replaces it.
            if (myFireBallSound != null)
                if (myFireBallSound.State == SoundState.Playing)
                    myFireBallSound.Stop();

            myFireBallSound = projectile_sound.CreateInstance();
            myFireBallSound.Volume = Game1.soundFXVolume;
            myFireBallSound.Pitch = Game1.soundFXPitch;
            myFireBallSound.Pan = Game1.soundFXPan;
            myFireBallSound.IsLooped = true;

            myFireBallSound.Play();


        }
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
            // Restores the 300 hits the constructors set for the next launch.
            hitCounter = 300;
            scaleX = scaleY = old_ScaleX;
            projectile_damage = old_damage;

            myFireBallSound.Stop(true);
            myFireBallSound.Dispose();



        }
        public override void ExplodeProjectile()
        {
            myFireBallSound.Stop(true);
            myFireBallSound.Dispose();

            // The looping flight sound gives way to a one-shot explosion sound.
            myFireBallSound = projectile_ExplodeSound.CreateInstance();

            myFireBallSound.Volume = Game1.soundFXVolume;
            myFireBallSound.Pitch = Game1.soundFXPitch;
            myFireBallSound.Pan = Game1.soundFXPan;
            myFireBallSound.IsLooped = false;

            myFireBallSound.Play();

            projectile_state = paction.exploding;
            projectile1.anim_type = TextureType.Projectile;
            // Switches the animation to nine frames, starting at frame 6, with a delay of 300 and
            // a frame_divider of 8.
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
                if (IsWhite)
                {
                    
                    // Green and blue drop by 0.01 per draw until blue reaches 0, then rise until
                    // it reaches 1, while red stays at 1. Starting from white, this takes about
                    // 100 draws each way and fades white to red and back.
                    green -= 0.01f;
                    blue -= 0.01f;

                    if (blue <= 0)
                        IsWhite = false;
                }
                else
                {
                    green += 0.01f;
                    blue += 0.01f;
                    if (blue >= 1f)
                        IsWhite = true;

                }

                Color temp_Tint = new Color(red, green, blue, alpha);



            projectile1.DrawFrame(drawBatch,new Rectangle((int)spriteX,(int)spriteY,(int)Math.Abs(scaleX),(int)scaleY),facing,temp_Tint,shadowsOn);
            }
        }
        public override void Update(ref GameTime gt)
        {
            // The animation advances and speedCounter gathers real elapsed milliseconds in every
            // state, but the position changes only while the projectile is live.
            projectile1.Update(ref hit, ref gt);
            speedCounter += gt.ElapsedRealTime.Milliseconds;

            if (projectile_state == paction.live)
            {
                spriteX = spriteX + MaxSpeed;
                spriteY = spriteY + m_dSpriteVertSpeed;
            }



            // The box is recomputed on each frame with a vertical inset of 1.5 times the scaling
            // factor. E.g. scale 64 with factor 6 gives a box from (x+6, y+9) to (x+58, y+55).
            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor * 1.5f, 0);
            bb.Max = new Vector3(spriteX + scaleX - scalingXfactor, spriteY + scaleY - scalingYfactor * 1.5f, 0);

            // Passing the floor or the right bound by a full size ends the projectile in any
            // state; passing above the top bound ends it only while it is live.
            if ((spriteY > Game1.level_floor + scaleY) 
                || (spriteX > Game1.xbound + scaleX) 
                || ((spriteY < Game1.top_ybound - scaleY) && projectile_state == paction.live))
                DestroyProjectile();
            return;


        }
        public override void OnCollision(ref player ob1)
        {
            // Collision is tested only once speedCounter reaches Game1.current_Object_speed times
            // 100, and the counter resets whether or not the boxes overlap.
            if (projectile_state == paction.live && speedCounter >= Game1.current_Object_speed * 100)
            {
                speedCounter = 0;
                if (bb.Intersects(ob1.bb) == true)
                {
                    // The post-decrement tests the old count: with hitCounter at 1 the hit lands
                    // and leaves the count at 0.
                    if (hitCounter-- > 0)
                    {
                        int points = 50;
                        // Damage is read first because DestroyProjectile restores
                        // projectile_damage to old_damage.
                        float tempDamage = projectile_damage;
                        if (SUPER_ON == false)
                        {
                            DestroyProjectile();
                        }
                        else
                        {
                            // A super projectile is not destroyed and scores 300 points instead of
                            // 50.
                            points = 300;
                        }
                        ob1.TakeProjectileDamage((int)tempDamage, facing_right, projectile_strength, playerNum, points);
                        // When a super projectile's count reaches 0, its vertical direction flips
                        // and sends it back up until Update ends it above the top bound. A
                        // destroyed projectile has its count reset to 300, so it skips this step.
                        if (hitCounter == 0)
                            m_dSpriteVertSpeed *= -1;
                        return;
                    }

                }

            }
            return;
        }




    }
}
