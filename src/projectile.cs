/*
 * A fired shot that moves through the states dead, live and exploding. Fire makes it live and sets
 * its position, direction and looping flight sound. Update moves it by speed times elapsed
 * milliseconds and rebuilds its bounding box, and OnCollision hits a player, making a normal shot
 * explode. Update calls DestroyProjectile once the explosion animation is done or a live shot
 * leaves the screen. A super shot grows and loses damage in Fire, and DestroyProjectile restores
 * both from old_ScaleX and old_damage.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;

namespace WindowsGame1
{
    public class projectile : gobjects
    {
        public string pname;
        public int playerNum;
        public SoundEffect projectile_sound;
        public SoundEffect projectile_ExplodeSound;
        public SoundEffectInstance myFireBallSound;
        public bool IsVisible = false;
        public ProjectileType ptype = ProjectileType.fireball;
        public bool fired = false, hit = false, shadowsOn = false, SUPER_ON = false;
        public int projectile_strength = 15, projectile_damage = 13, p_energy_consumption = 50;
        public int hitCounter = 5;
        /// <summary>
        /// Baseline size and damage that DestroyProjectile restores after a super shot has changed
        /// them.
        /// </summary>
        public float old_ScaleX = 0, old_ScaleY = 0;
        public int old_damage = 13;
        /// <summary>
        /// Real milliseconds since the last collision check; OnCollision uses it to space out
        /// checks for super shots.
        /// </summary>
        public int speedCounter = 0;
        public enum paction { live, impact, exploding, dead }
        public paction projectile_state = paction.dead;

        /// <summary>
        /// Per-instance animation; Update reads its done flag to end the exploding state.
        /// </summary>
        AnimatedTexture projectile1 = new AnimatedTexture();

        public projectile()
        {
            pname = "fireball";
            MaxSpeed = 1.4f;
            projectile_strength = 3;
            this.old_ScaleY = scaleX;
            // Chained assignment: scaleY takes scaleX, then old_ScaleX takes that value, so with
            // the default 400 both sizes and both baselines are 400.
            this.old_ScaleX = scaleY = scaleX; 
            projectile_damage = old_damage = 15;
            this.scalingXfactor = (int)(this.scaleX * .1);
            this.scalingYfactor = (int)(this.scaleY * .1);
            // Built here because the effect needs Game1's graphics device, so a projectile can
            // only be constructed once that device exists.
            InitializeQuads();
        }

        /// <summary>
        /// Damage keeps the field defaults of 13 for both current and baseline values.
        /// </summary>
        public projectile(string name)
        {
            this.pname = name;
            this.MaxSpeed = .8f;
            this.old_ScaleY = scaleX;
            this.old_ScaleX = scaleY = scaleX;
            this.scalingXfactor = (int)(this.scaleX * .1);
            this.scalingYfactor = (int)(this.scaleY * .1);
            InitializeQuads();
        }

        public projectile(string name, float speed, int push, int damage, int size, ProjectileType type, int pNum)
        {
            pname = name;
            playerNum = pNum;
            this.MaxSpeed = speed;
            this.projectile_strength = push;
            old_damage = this.projectile_damage = damage;
            // One size sets both axes and both baselines; size 200 gives hitbox insets of 20.
            this.scaleX = this.scaleY = this.old_ScaleY = this.old_ScaleX = size;
            this.ptype = type;
            this.scalingXfactor = (int)(this.scaleX * .1);
            this.scalingYfactor = (int)(this.scaleY * .1);

            InitializeQuads();
        }

        public projectile(string name, float speed, int push, int damage, int consumption, int size, ProjectileType type, int pNum)
        {
            this.pname = name;
            this.playerNum = pNum;
            this.MaxSpeed = speed;
            this.projectile_strength = push;
            this.projectile_damage = this.old_damage = damage;
            // Only this constructor sets a custom energy cost; the others keep 50.
            this.p_energy_consumption = consumption;
            this.scaleX = this.scaleY = this.old_ScaleY = this.old_ScaleX = size;
            this.ptype = type;
            this.scalingXfactor = (int)(this.scaleX * .1);
            this.scalingYfactor = (int)(this.scaleY * .1);

            InitializeQuads();
        }

        /// <summary>
        /// This is the only constructor that loads textures and sounds, those of the shot named by
        /// location. The other constructors leave loading to the caller.
        /// </summary>
        public projectile(GraphicsDevice device, ref ContentManager content, int speed, string location)
        {
            // pname must be set before LoadTextures, which builds the asset paths from it.
            this.pname = location;
            this.MaxSpeed = speed;
            LoadTextures(device, ref content);
            this.scalingXfactor = (int)(this.scaleX * .1);
            this.scalingYfactor = (int)(this.scaleY * .1);

            InitializeQuads();
        }

        public float GetMaxSpeed()
        {
            return MaxSpeed;
        }

        public virtual void Update(ref GameTime gt)
        {
            this.projectile1.Update(ref hit, ref gt);
            // Real time drives the collision spacing while game time drives movement; a speed of
            // 0.8 over 16 ms moves 12.8 pixels.
            this.speedCounter += gt.ElapsedRealTime.Milliseconds;
            spriteX += m_dSpriteHorizSpeed * gt.ElapsedGameTime.Milliseconds;
            spriteY += m_dSpriteVertSpeed * gt.ElapsedGameTime.Milliseconds;

            // A headfire shot insets its box top by the full factor, others by a third: with
            // scaleY 400 that is 40 versus about 13.3.
            if (ptype == ProjectileType.headfire)
                bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor, 0);
            else
                bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor/3, 0);
            // Abs keeps the box width positive when scaleX is negative for a left-moving shot.
            bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) - scalingYfactor, 0);

            // Only a live shot is culled off screen: beyond the right bound plus its width, the
            // left bound minus its width, or below ybound. An exploding shot ends only when its
            // animation finishes.
            if (this.projectile1.done && projectile_state == paction.exploding)
            {
                DestroyProjectile();
            }
            else if ((spriteX > Game1.xbound + Math.Abs(scaleX) || spriteX < Game1.left_xbound - Math.Abs(scaleX) || spriteY > Game1.ybound) && projectile_state == paction.live)
                DestroyProjectile();
        }

        public virtual void UpdateSounds()
        {
            
        }

        public virtual void Draw(SpriteBatch drawBatch)
        {
            if (IsVisible)
            {
                int xVal;

                // The frame is offset half a width from spriteX: with spriteX 500 and size 400 it
                // starts at 700 facing right and 300 facing left.
                if (facing_left)
                    xVal = (int)(spriteX - Math.Abs(scaleX / 2));
                else
                    xVal = (int)(spriteX + scaleX / 2);

                projectile1.DrawFrame(drawBatch, new Rectangle(xVal, (int)spriteY, (int)Math.Abs(scaleX), (int)scaleY), facing, tint, shadowsOn);
            }
                
        }

        public virtual void Fire(Rectangle p1, float velocity, bool direction, bool shadows, bool superON)
        {
            SUPER_ON = superON;
            shadowsOn = shadows;
            if (shadowsOn)
                projectile1.ClearShadows();
            this.projectile_state = paction.live;
            // Restarts the looping six-frame flight animation, since ExplodeProjectile left it on
            // the explosion frames.
            projectile1.anim_type = TextureType.Continuous;
            projectile1.done = false;
            projectile1.FrameCount = 6;
            projectile1.frame_divider = projectile1.FrameCount - 1;
            projectile1.CurrentFrame = 0;
            projectile1.anim_delay = 0;
            if (SUPER_ON)
            {
                // Cast truncates, so damage 15 becomes 7.
                this.projectile_damage = (int)(this.projectile_damage * .5);
                // Uses scaleY so the tripled size is positive even if scaleX was negative; 400
                // becomes 1200, and the sign is set again below.
                scaleX = scaleY = scaleY * 3;
                // A super shot spawns behind the rectangle's X: by a third of its size (400) going
                // left, by half (600) going right.
                if (!direction)
                    spriteX = p1.X - Math.Abs(scaleX/3);
                else
                    spriteX = p1.X - scaleX / 2;
            }
            else
                spriteX = p1.X;
            
            if(ptype == ProjectileType.star)
                spriteY = p1.Y;
            else if(ptype == ProjectileType.headfire)
                spriteY = p1.Y-p1.Height/3;
            else
                spriteY = p1.Y;

            // This first box is lifted by a third of scaleY; Update rebuilds it with its own
            // insets on the next frame.
            this.bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor- scaleY/3 , 0);
            this.bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) - scalingYfactor, 0);
            fired = true;
            IsVisible = true;

            // The sign of scaleX is set to match direction before Facing reads it; direction true
            // means right.
            if (!direction)
            {
                if (this.scaleX > 0)
                    this.scaleX *= -1;
                m_dSpriteHorizSpeed = -velocity;
                facing = SpriteEffects.FlipHorizontally;
            }
            else
            {
                if (this.scaleX < 0)
                    this.scaleX *= -1;
                m_dSpriteHorizSpeed = velocity;
                facing = SpriteEffects.None;
            }
            Facing();

            // The flight sound is a fresh looping instance; the explode and destroy paths stop and
            // release it.
            // projectile_sound must be loaded before Fire runs.
            myFireBallSound = projectile_sound.CreateInstance();
            // Volume, pitch and pan are copied from Game1's settings at fire time, so later
            // changes do not reach a shot already in flight.
            myFireBallSound.Volume = Game1.soundFXVolume;
            myFireBallSound.Pitch = Game1.soundFXPitch;
            myFireBallSound.Pan = Game1.soundFXPan;
            myFireBallSound.IsLooped = true;
            myFireBallSound.Play();
        }

        /// <summary>
        /// Returns the shot to dead with its flight values cleared; both axes take old_ScaleX. It
        /// stops and disposes the current sound instance, so Fire must have created one first.
        /// </summary>
        public virtual void DestroyProjectile()
        {
            this.projectile_state = paction.dead;
            this.IsVisible = false;
            fired = false;
            shadowsOn = false;
            SUPER_ON = false;
            m_dSpriteVertSpeed = 0;
            m_dSpriteHorizSpeed = 0;
            // Refills the five hits a super shot can land.
            hitCounter = 5;
            v_Speed = 0.0;
            scaleX = scaleY = this.old_ScaleX;
            projectile_damage = old_damage;
            this.myFireBallSound.Stop(true);
            this.myFireBallSound.Dispose();
        }

        public virtual void ExplodeProjectile()
        {
            this.myFireBallSound.Stop(true);
            this.myFireBallSound.Dispose();
            // The looping flight sound is replaced by a one-shot explode sound.
            myFireBallSound = projectile_ExplodeSound.CreateInstance();
            myFireBallSound.Volume = Game1.soundFXVolume;
            myFireBallSound.Pitch = Game1.soundFXPitch;
            myFireBallSound.Pan = Game1.soundFXPan;
            myFireBallSound.IsLooped = false;
            myFireBallSound.Play();

            this.projectile_state = paction.exploding;
            // The explosion starts at frame 6 of 9 with a 300 delay; Update destroys the shot once
            // the animation reports done.
            projectile1.anim_type = TextureType.Projectile;
            projectile1.FrameCount = 9;
            projectile1.frame_divider = projectile1.FrameCount - 1;
            projectile1.CurrentFrame = 6;
            projectile1.anim_delay = 300;
            projectile1.done = false;
        }

        public virtual void OnCollision(ref player ob1)
        {
            // Only a live shot collides. A normal shot is checked on every call, while a super
            // shot is checked only after current_Object_speed * 50 ms of real time. The counter
            // resets at each check, hit or not.
            if (this.projectile_state == paction.live && (this.speedCounter >= Game1.current_Object_speed*50 || !SUPER_ON))
            {
                    this.speedCounter = 0;
                    if (this.bb.Intersects(ob1.bb))
                    {
                        // Post-decrement lets counts 5 down to 1 pass, so five hits land before
                        // the check fails; DestroyProjectile refills it.
                        if (this.hitCounter-- > 0)
                        {
                            int offset = 50;
                            // A normal shot explodes and stops colliding, while a super shot keeps
                            // flying and passes the larger offset of 300.
                            if (!this.SUPER_ON)
                            {
                                this.ExplodeProjectile();
                            }
                            else
                                offset = 300;
                            ob1.TakeProjectileDamage(this.projectile_damage, this.facing_right, this.projectile_strength, this.playerNum, offset);
                        }
                    }
            }
        }

        public virtual void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            // Textures load from fx_path, then pname\textures\pname; for redfireball that is
            // Content\graphics\fx\redfireball\textures\redfireball.
            this.projectile1.Load(device, ref content, fx_path + pname+"\\textures\\"+pname, 6, 3, 3, TextureType.Continuous, this.tint, new Vector2(1, 6), 0);
            projectile1.anim_timer.SetTimer(100);
            LoadSound();
        }

        public virtual void LoadSound() {
            // Loads through Game1.content, not the manager passed to LoadTextures, from the shot's
            // sounds folder.
            projectile_sound = Game1.content.Load<SoundEffect>(fx_path + pname + "\\sounds\\fireballsound");
            projectile_ExplodeSound = Game1.content.Load<SoundEffect>(fx_path + pname + "\\sounds\\explode");
        }

        public void PauseSounds(bool pauseIt)
        {
            // Only a live shot is paused or resumed, so an explosion sound plays on.
            if (myFireBallSound != null && projectile_state == paction.live)
            {
                if (pauseIt)
                    myFireBallSound.Pause();
                else
                    myFireBallSound.Resume();
            }
        }

        /// <summary>
        /// Gets the energy cost of the projectile
        /// </summary>
        /// <returns>The integer representing the energy cost</returns>
        public int GetConsumption()
        {
            // 50 unless the eight-argument constructor set it.
            return p_energy_consumption;
        }

        public void Dispose()
        {
            // Releases the current sound instance, whether it is the flight sound or the explode
            // sound.
            if (myFireBallSound != null)
                myFireBallSound.Dispose();
        }
    }
}
