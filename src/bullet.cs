using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame1
{
    class bullet : projectile
    {
        AnimatedTexture projectile1 = new AnimatedTexture();

        /// <summary>
        /// default constructor
        /// </summary>
        public bullet()
            : base()
        {
            pname = "bullet";
            MaxSpeed = 20f;
            m_dSpriteVertSpeed = 0;
            // Height and the saved sizes copy scaleX, so the default bullet is square and Destroy
            // can restore its size from old_ScaleX.
            scaleY = old_ScaleX = old_ScaleY = scaleX;
            // The hitbox inset is a tenth of the size truncated to int, so sizes below 10 give no
            // inset at all; a size of 64 gives 6.
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
        }

        /// <summary>
        /// advance constructor initializes projectile stats based on source file
        /// </summary>
        /// <param name="name">name var assigned to object</param>
        /// <param name="speed">speed filled based on played projectile loaded</param>
        /// <param name="push">knockback on victim</param>
        /// <param name="damage">damage to the victim</param>
        /// <param name="consumption">energy consumed to fire projectile</param>
        /// <param name="size">scale of the projectile</param>
        /// <param name="type">effects of the projectile to the caster</param>
        public bullet(string name, float speed, int push, int damage, int consumption, int size, ProjectileType type, int pNum)
            : base()
        {
            pname = name;
            playerNum = pNum;
            MaxSpeed = speed;
            projectile_strength = push;
            projectile_damage = old_damage = damage;
            p_energy_consumption = consumption;
            // The old_ values let DestroyProjectile undo the super-mode tripling of size and
            // halving of damage, so each shot starts from these values.
            scaleY = scaleX = old_ScaleY = old_ScaleX = size;
            ptype = type;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
        }

        /// <summary>
        /// Loads Textures for projectile along with associated sounds from the effects directory.
        /// </summary>
        /// <param name="device">subject to be removed.</param>
        public override void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            projectile1.Load(device, ref content, fx_path + pname + "\\textures\\" + pname,
                6, 3, 3, 
                TextureType.Continuous, tint, new Vector2(1, 6), 0);
            // Wait of 100 between animation frames while the bullet flies; the explosion later
            // sets its own delay.
            projectile1.anim_timer.SetTimer(100.0);

            LoadSound();
        }

        public override void LoadSound()
        {
            // Both sounds must load before Fire or ExplodeProjectile runs, since those create
            // instances from them without checking for null.
            projectile_sound = Game1.content.Load<SoundEffect>(fx_path + pname + "\\sounds\\fireballsound");
            projectile_ExplodeSound = Game1.content.Load<SoundEffect>(fx_path + pname + "\\sounds\\explode");            
        }

        public override void UpdateSounds()
        {
                        
        }

        /// <summary>
        /// Draws projectile frames of animation with respect to the direction player is facing.
        /// </summary>
        /// <param name="drawBatch">sprite batch used for drawing</param>
        public override void Draw(SpriteBatch drawBatch)
        {
            if (IsVisible)
            {
                int drawX;
                // When facing left scaleX is negative, so Math.Abs keeps the draw point to the
                // left of spriteX rather than flipping the offset twice.
                if (facing_left) drawX = (int)(spriteX - Math.Abs(scaleX / 2f));
                else drawX = (int)(spriteX + scaleX / 2);

                // The box is rebuilt every draw from drawX, so collision follows the drawn
                // position rather than the one set in Fire.
                bb.Min = new Vector3(drawX + scalingXfactor, spriteY - scalingYfactor / 2f, 0);
                bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, (bb.Min.Y + Math.Abs(scaleY)) + scalingYfactor, 0);
                projectile1.DrawFrame(drawBatch, new Rectangle(drawX, (int)spriteY,
                                                                (int)Math.Abs(scaleX), (int)(scaleY)),
                                                                facing, tint, shadowsOn);
            }//end of if active if
        }//end of draw()

        /// <summary>
        /// Sets all values necessary to using a bullet class object:
        /// </summary>
        /// <param name="p1">bounds of the sprite which fired the bullet projectile</param>
        /// <param name="velocity">velocity are pased through this var</param>
        /// <param name="direction">false:left, true:right</param>
        /// <param name="shadows">false:no shadows, true:enable shadows for projectile</param>
        public override void Fire(Rectangle p1, float velocity, bool direction, bool shadows, bool superON)
        {
            
            SUPER_ON = superON;
            shadowsOn = shadows;
            if (shadowsOn) projectile1.ClearShadows();
            projectile_state = paction.live;
            projectile1.anim_type = TextureType.Continuous;
            projectile1.done = false;
            projectile1.FrameCount = 6;
            // The divider is one less than the frame count; it must be updated whenever FrameCount
            // changes.
            projectile1.frame_divider = projectile1.FrameCount - 1;
            projectile1.CurrentFrame = 0;
            projectile1.anim_delay = 0;

            if (SUPER_ON)
            {
                // Super mode halves the damage per hit but can hit up to five times instead of
                // exploding, so a 20 damage shot does 10 per hit.
                projectile_damage = (int)(projectile_damage * 0.5f);
                // Tripling happens before the direction check, so the sign flip below also applies
                // to the larger size.
                scaleY = scaleX = scaleY * 3;
                if (!direction) spriteX = p1.X - Math.Abs(scaleX / 3);
                else spriteX = p1.X - (scaleX / 2);
            }
            else spriteX = p1.X;
            // Launches a sixth of the shooter's height above its top edge; a 120 tall sprite at Y
            // 300 fires from 280.
            spriteY = p1.Y - (p1.Height / 6);
            fired = true;
            IsVisible = true;
            
            if (!direction)
            {
                // The sign of scaleX encodes direction; it is forced here because a reused bullet
                // may keep the sign of its last shot.
                if (scaleX > 0)
                    scaleX *= -1;

                m_dSpriteHorizSpeed = -velocity;
                facing = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally;
            }
            else
            {
                if (scaleX < 0)
                    scaleX *= -1;

                m_dSpriteHorizSpeed = velocity;
                facing = Microsoft.Xna.Framework.Graphics.SpriteEffects.None;
            }//end of if/else

            // Facing must run after the sign of scaleX is set, since facing_left and facing_right
            // are read in Draw and OnCollision.
            Facing();            

            bb.Min = new Vector3(spriteX+scalingXfactor, spriteY+scalingYfactor - (scaleY/3) , 0);
            bb.Max = new Vector3(bb.Min.X + (Math.Abs(scaleX)) - scalingXfactor, 
                                (bb.Min.Y )+ (Math.Abs(scaleY)) - scalingYfactor, 0);
            myFireBallSound = projectile_sound.CreateInstance();
            myFireBallSound.Volume = Game1.soundFXVolume;
            myFireBallSound.Pitch = Game1.soundFXPitch;
            myFireBallSound.Pan = Game1.soundFXPan;
            // The flight sound loops until ExplodeProjectile or DestroyProjectile stops it, so
            // every shot must end in one of those.
            myFireBallSound.IsLooped = true;
            myFireBallSound.Play();
        }//end of fire()

        /// <summary>
        /// Updates the frames of Animated textures
        /// </summary>
        /// <param name="gt">game time</param>
        public override void Update(ref GameTime gt)
        {            
            projectile1.Update(ref hit, ref gt);

            // Gravity only builds while live; an exploding bullet keeps its last vertical speed.
            if (projectile_state == paction.live) v_Speed+=gt.ElapsedRealTime.Milliseconds;
            // About 32.67 ms of real time between gravity steps, roughly two frames at 60 per
            // second, so the fall rate does not depend on update rate.
            if (v_Speed >= 32.66667)
            {
                m_dSpriteVertSpeed += Game1.GRAVITY*0.05f;
                v_Speed = 0;
            }
            
            // Speeds here are per millisecond of game time, unlike cube, which moves a fixed step
            // per update.
            spriteX += m_dSpriteHorizSpeed * gt.ElapsedGameTime.Milliseconds;
            spriteY += m_dSpriteVertSpeed * gt.ElapsedGameTime.Milliseconds;

            // An exploding bullet is only removed after its animation finishes; leaving the screen
            // only ends live bullets, so an explosion at the edge still plays.
            if (projectile1.done && projectile_state == paction.exploding) DestroyProjectile();
            else if ((spriteX > Game1.xbound + scaleX || spriteX < Game1.left_xbound - Math.Abs(scaleX)
                || spriteY > Game1.ybound) && projectile_state == paction.live) DestroyProjectile();
        }//end of update

        /// <summary>
        /// Represents the death animation of a bullet after it collides with an object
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
            // The explosion plays frames 6 to 8 of the same sheet the flight used, so the sheet
            // needs at least 9 frames.
            projectile1.CurrentFrame = 6;
            projectile1.anim_delay = 300;
            projectile1.done = false;
        }

        /// <summary>
        /// Returns all of the object variables to their original state. Allowing for another bullet animation
        /// to be fired again.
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
            // Resets the per-shot hit budget used by OnCollision; five hits are allowed before a
            // super shot stops dealing damage.
            hitCounter = 5;
            v_Speed = 0;
            scaleY = scaleX = old_ScaleX;
            projectile_damage = old_damage;
            // Stops and releases whichever instance is current, the loop or the explosion sound.
            myFireBallSound.Stop(true);
            myFireBallSound.Dispose();
        }

        /// <summary>
        /// Describes the action the bullet takes after it collides with a player
        /// </summary>
        /// <param name="ob1">player object that the bullet has encountered</param>
        public override void OnCollision(ref player ob1)
        {
            if (projectile_state == paction.live)
            {
                if (this.bb.Intersects(ob1.bb))
                {
                    int pain_value = 0;
                    // Post decrement: hits are allowed while the counter was above zero, so a
                    // counter of 5 allows five hits, then goes negative and blocks the rest.
                    if (hitCounter-- > 0)
                    {
                        pain_value = 50;
                        if (!SUPER_ON)
                        {
                            // A normal bullet explodes first so its state leaves live and it
                            // cannot damage again on the next update.
                            ExplodeProjectile();
                            ob1.TakeProjectileDamage(projectile_damage, facing_right, projectile_strength, playerNum, pain_value);
                            
                        }
                        else
                        {
                            // A super shot stays live and passes through, hitting on each
                            // overlapping update until hitCounter runs out.
                            pain_value = 300;
                            ob1.TakeProjectileDamage(projectile_damage, facing_right, projectile_strength, playerNum, pain_value);
                        }

                    }//end of hitCounter if
                }//end of intersect if
            }//end of state if
        }//end of onCollision method
    }
}
