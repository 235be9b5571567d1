using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame1
{
    class cube : projectile
    {
        AnimatedTexture projectile1 = new AnimatedTexture();

        /// <summary>
        /// default constructor
        /// </summary>
        public cube()
            : base()
        {
            pname = "cube";
            // Default cube is slower than a bullet and has its own knockback.
            MaxSpeed = 5.8f;
            projectile_strength = 4;
            m_dSpriteVertSpeed = 0;
            scaleY = old_ScaleX = old_ScaleY = scaleX;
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
        public cube(string name, float speed, int push, int damage, int consumption, int size, ProjectileType type, int pNum)            
            : base()
        {
            pname = name;
            playerNum = pNum;
            MaxSpeed = speed;
            projectile_strength = push;
            projectile_damage =old_damage = damage;
            p_energy_consumption = consumption;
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
                6, 3, 3, TextureType.Continuous, tint,  new Vector2(1, 6), 0f);
            LoadSound();
        }

        /// <summary>
        /// Sets all values necessary to using a cube class object:
        /// </summary>
        /// <param name="p1">bounds of the sprite which fired the cube projectile</param>
        /// <param name="velocity">velocity are pased through this var</param>
        /// <param name="direction">false:left, true:right</param>
        /// <param name="shadows">false:no shadows, true:enable shadows for projectile</param>
        public override void Fire(Rectangle p1, float velocity, bool direction, bool shadows, bool superON)
        {
            SUPER_ON = superON;
            shadowsOn = shadows;
            if (shadowsOn) projectile1.ClearShadows();
            projectile_state = paction.live;
            // Every cube fired is set to headfire whatever type the constructor gave it.
            ptype = ProjectileType.headfire;

            projectile1.anim_type = TextureType.Continuous;
            projectile1.done = false;
            projectile1.FrameCount = 6;
            projectile1.frame_divider = projectile1.FrameCount - 1;
            projectile1.CurrentFrame = 0;
            // Unlike bullet, the cube starts its animation here with a delay of 100.
            projectile1.anim_delay = 100;
            projectile1.Start_Animation();

            fired = true;
            IsVisible = true;

            if (!SUPER_ON)
            {
                if (!direction)
                {
                    if (scaleX > 0)
                        scaleX *= -1;
                    facing = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally;
                    // A normal cube appears two and a half widths in front of the shooter; size 40
                    // gives 100 pixels.
                    spriteX = p1.X - Math.Abs(scaleX * 2.5f);
                }
                else
                {
                    if (scaleX < 0)
                        scaleX *= -1;
                    
                    facing = Microsoft.Xna.Framework.Graphics.SpriteEffects.None;

                    spriteX = p1.X + Math.Abs(scaleX * 2.5f);

                }//end of if/else
            }
            else
            {
                if (SUPER_ON)
                {
                    projectile_damage = (int)(projectile_damage * 0.5f);
                    // Tripled size and halved damage are undone by DestroyProjectile from
                    // old_ScaleX and old_damage.
                    scaleY = scaleX = scaleY * 3;
                    if (!direction)
                    {
                        if (scaleX > 0)
                            scaleX *= -1;
                        spriteX = p1.X - Math.Abs(scaleX * 1.3f);
                    }
                    else
                    {
                        if (scaleX < 0)
                            scaleX *= -1;

                        // The larger super cube spawns only half a width to the right but 1.3
                        // widths to the left.
                        spriteX = p1.X + Math.Abs(scaleX / 2);
                    }//end of if/else
                }
                                

            }
            
            Facing();            
            // Cubes always start just below the top bound, one height down, and drop from there.
            spriteY = Game1.top_ybound + scaleY;
            
            bb.Min = new Vector3(spriteX+scalingXfactor, spriteY+scalingYfactor - (scaleY/3) , 0);
            bb.Max = new Vector3(bb.Min.X + (Math.Abs(scaleX)) - scalingXfactor, 
                                (bb.Min.Y )+ (Math.Abs(scaleY)) - scalingYfactor, 0);
            myFireBallSound = projectile_sound.CreateInstance();
            myFireBallSound.Volume = Game1.soundFXVolume;
            myFireBallSound.Pitch = Game1.soundFXPitch;
            myFireBallSound.Pan = Game1.soundFXPan;
            myFireBallSound.IsLooped = true;
            myFireBallSound.Play();
        }//end of fire()

        /// <summary>
        /// Returns all of the object variables to their original state. Allowing for another cube animation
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
            v_Speed = 0;
            hitCounter = 5;
            scaleY = scaleX = old_ScaleX ;
            projectile_damage = old_damage;
            myFireBallSound.Stop(true);
            myFireBallSound.Dispose();
        }

        /// <summary>
        /// Represents the explosion animation the cube projectile when it collides with a player:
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
            projectile1.anim_delay = 100;
            // Cuts the falling speed to a third so the explosion drifts instead of dropping off
            // fast.
            m_dSpriteVertSpeed *= 0.33f;
            projectile1.done = false;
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
                if (facing_left) drawX = (int)(spriteX - Math.Abs(scaleX / 2f));
                else drawX = (int)(spriteX + scaleX / 2);

                bb.Min = new Vector3(drawX + scalingXfactor, spriteY + scalingYfactor, 0);
                bb.Max = new Vector3(drawX + (Math.Abs(scaleX)) - scalingXfactor,
                                (spriteY + (scaleY)) - scalingYfactor, 0);
                projectile1.DrawFrame(drawBatch, new Rectangle(drawX, (int)spriteY,
                                                                (int)Math.Abs(scaleX), (int)(scaleY)),
                                                                facing, tint, shadowsOn);
            }//end of if active if
        }//end of draw method

        /// <summary>
        /// Updates the frames of Animated textures
        /// </summary>
        /// <param name="gt">game time</param>
        public override void Update(ref GameTime gt)
        {            
            projectile1.Update(ref hit, ref gt);

            if (projectile_state == paction.live) v_Speed+=gt.ElapsedRealTime.Milliseconds;
            // Same gravity timer as bullet, but adds the full GRAVITY each step rather than five
            // hundredths of it.
            if (v_Speed >= 32.66667)
            {
                m_dSpriteVertSpeed += Game1.GRAVITY;
                v_Speed = 0;
            }
            
            // Moves a fixed step per update; horizontal speed is never set in Fire, so it stays at
            // the last value, 0 after DestroyProjectile.
            spriteX += m_dSpriteHorizSpeed;
            spriteY += m_dSpriteVertSpeed;

            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor - (scaleY / 3), 0);
            bb.Max = new Vector3(bb.Min.X + (Math.Abs(scaleX)) - scalingXfactor,
                                (bb.Min.Y) + (Math.Abs(scaleY)) - scalingYfactor, 0);
            if (projectile1.done && projectile_state == paction.exploding) DestroyProjectile();            
            else if (spriteY > Game1.ybound
                && projectile_state == paction.live) DestroyProjectile();
        }//end of update method

        /// <summary>
        /// Describes the action the cube takes after it collides with a player
        /// </summary>
        /// <param name="ob1">player object that the cube has encountered</param>
        public override void OnCollision(ref player ob1)
        {
            if (projectile_state == paction.live)
            {
                if (this.bb.Intersects(ob1.bb))
                {
                    int pain_value = 0;
                    float damage;
                    // Post decrement allows five hits per shot, then blocks the rest until
                    // DestroyProjectile resets the counter.
                    if (hitCounter-- > 0)
                    {
                        pain_value = 50;
                        damage = projectile_damage;
                        // A normal cube explodes before dealing damage so it leaves live and hits
                        // only once; a super cube keeps hitting.
                        if (!SUPER_ON) ExplodeProjectile();
                        else pain_value = 300;
                        ob1.TakeProjectileDamage((int)damage, facing_right, projectile_strength, playerNum, pain_value);

                    }//end of hitCounter if
                }//end of intersect if
            }//end of state if
        }//end of onCollision method
    }
}
