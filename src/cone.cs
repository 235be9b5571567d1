/*
 * A projectile that enters at the top-left corner of the arena, moves diagonally down, reverses
 * horizontally at the side bounds and is removed once it passes below the floor or above the top.
 * Fire resets the animation and starts a looping sound; Update advances the animation, moves the
 * cone while live and recomputes its bounding box; OnCollision damages a player at most once per
 * throttle interval. ExplodeProjectile swaps in the one-shot explosion sound and frames, and
 * DestroyProjectile stops and disposes the sound and restores speed, scale, damage and hit count.
 * Both of those dispose the sound instance, so one must follow a Fire.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WindowsGame1
{
    // Projectile that drops in from the top and bounces between the side walls
    class cone : projectile
    {
        /// <summary>
        /// Each cone has its own animation, so switching it to explosion frames affects no other.
        /// </summary>
        private AnimatedTexture projectile1 = new AnimatedTexture();
        /// <summary>
        /// Tint channels passed to DrawFrame in Draw; both constructors set them to 1 and nothing
        /// else in this class changes them.
        /// </summary>
        private float red;
        private float green;
        private float blue;
        private float alpha;
        bool IsWhite = true;
        // default constructor
        public cone() : base()
        {
            pname = "cone";
            MaxSpeed = 1.0f;
            projectile_strength = 4;
            m_dSpriteVertSpeed = 0;
            // scaleX is read before this line assigns it, so all the scales take whatever scaleX
            // holds after base().
            old_ScaleX = old_ScaleY = scaleY = scaleX;
            // The scaling factors are a tenth of the size, truncated to int, and inset the
            // bounding box; for example a size of 64 gives 6.
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
            red = green = blue = alpha = 1;
            // Ten touches are allowed per shot; DestroyProjectile restores them.
            hitCounter = 10;
        }
        // arguments version of constructor
        public cone(string name, float speed, int push, int damage, int consumption, int size, ProjectileType type, int pNum)
        {
            pname = name;
            playerNum = pNum;
            MaxSpeed = speed;
            projectile_strength = push;
            // old_damage and the old scales are kept so DestroyProjectile can restore them after a
            // shot.
            old_damage = projectile_damage = damage;
            p_energy_consumption = consumption;
            old_ScaleX = old_ScaleY = scaleY = scaleX = size;
            ptype = type;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
            red = green = blue = alpha = 1;
            hitCounter = 10;
        }


        // these parameters can be defined separately if desired
        public override void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            // The texture path repeats pname around a textures folder, so the name given to the
            // constructor must match the content folder.
            projectile1.Load(device, ref content, fx_path + pname + "\\textures\\" + pname, 1, 1, 1, TextureType.Continuous, tint, new Vector2(1, 6), 0f);
            LoadSound();
        }

        #region Unique Methods
        // Fire projectile
        public override void Fire(Rectangle p1, float velocity, bool direction, bool shadows, bool superON)
        {
            // The start position and speed come from the arena bounds and MaxSpeed, not from p1,
            // velocity or direction.
            SUPER_ON = superON;
            shadowsOn = shadows;
            if (shadowsOn) projectile1.ClearShadows();
            projectile_state = paction.live;
            projectile1.anim_type = TextureType.Continuous;
            projectile1.done = false;
            // Restores a single looping frame, undoing the explosion settings ExplodeProjectile
            // put on the same animation; frame_divider becomes 0.
            projectile1.FrameCount = 1;
            projectile1.frame_divider = projectile1.FrameCount - 1;
            projectile1.CurrentFrame = 0;
            projectile1.anim_delay = 0;
            ptype = ProjectileType.headfire;
            fired = true;
            IsVisible = true;//default projectiles are always visible, change if otherwise
            // The cone moves MaxSpeed right and 1.9 down on each Update; with the default MaxSpeed
            // of 1.0 that is 1 across and 1.9 down.
            m_dSpriteHorizSpeed = MaxSpeed;//default easy difficulty
            m_dSpriteVertSpeed = 1.9f;

            spriteY = Game1.top_ybound;
            spriteX = Game1.left_xbound;

            // This first box starts a third of the height above the sprite; Update replaces it
            // with its own formula on the next call.
            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor - scaleY / 3, 0);
            bb.Max = new Vector3(bb.Min.X + (Math.Abs(scaleX) - scalingXfactor), bb.Min.Y + (Math.Abs(scaleY) - scalingYfactor), 0);

            // Stops an instance from an earlier shot that is still playing before a new one
            // replaces it.
            if (myFireBallSound != null)
                if (myFireBallSound.State == SoundState.Playing)
                    myFireBallSound.Stop();

            // Each shot gets a new instance using the global volume, pitch and pan, looping until
            // DestroyProjectile or ExplodeProjectile stops it.
            myFireBallSound = projectile_sound.CreateInstance();
            myFireBallSound.Volume = Game1.soundFXVolume;
            myFireBallSound.Pitch = Game1.soundFXPitch;
            myFireBallSound.Pan = Game1.soundFXPan;
            myFireBallSound.IsLooped = true;
            myFireBallSound.Play();
        }

        // Reset projectile to original values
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
            // Both axes come back from old_ScaleX, so the cone stays square.
            scaleY = scaleX = old_ScaleX;
            projectile_damage = old_damage;
            // Stop(true) halts the sound at once; the instance must have come from an earlier Fire
            // or ExplodeProjectile.
            myFireBallSound.Stop(true);
            myFireBallSound.Dispose();
        }

        // Projectile Explosion
        public override void ExplodeProjectile()
        {
            // The looping flight sound is stopped and disposed, then replaced by a non-looping
            // explosion instance that DestroyProjectile later disposes.
            myFireBallSound.Stop(true);
            myFireBallSound.Dispose();

            myFireBallSound = projectile_ExplodeSound.CreateInstance();
            myFireBallSound.Volume = Game1.soundFXVolume;
            myFireBallSound.Pitch = Game1.soundFXPitch;
            myFireBallSound.Pan = Game1.soundFXPan;
            myFireBallSound.IsLooped = false;
            myFireBallSound.Play();

            // Leaving the live state stops movement in Update and damage in OnCollision, since
            // both check for live.
            projectile_state = paction.impact;//exploding removes damge and triggers explosion animation
            projectile1.anim_type = TextureType.Projectile;
            // The explosion plays from frame 6 of 9 with a 300 delay, giving a frame_divider of 8.
            projectile1.FrameCount = 9;
            projectile1.frame_divider = projectile1.FrameCount - 1;
            projectile1.CurrentFrame = 6;
            projectile1.anim_delay = 300;
            projectile1.done = false;
        }
        #endregion



        // drawing the projectile
        public override void Draw(SpriteBatch drawBatch)
        {
            if (IsVisible)
            {
                // The width uses the absolute value of scaleX, so a negative scale still yields a
                // positive rectangle, while facing chooses the flip.
                Color tempcol = new Color(red, green, blue, alpha);

                //flip the sprite based on direction. Generic (see future engine specs)
                projectile1.DrawFrame(drawBatch, new Rectangle((int)(this.spriteX), (int)this.spriteY, (int)Math.Abs(scaleX), (int)scaleY), facing, tempcol, shadowsOn);
            }
        }

        //updating and moving this thing
        public override void Update(ref GameTime gt)
        {
            // The animation advances on every call, even after impact, so explosion frames play
            // while the position stays fixed.
            projectile1.Update(ref hit, ref gt);
            // speedCounter gathers elapsed milliseconds and is the throttle OnCollision checks.
            speedCounter += gt.ElapsedRealTime.Milliseconds;

            if (projectile_state == paction.live)
            {
                spriteX += m_dSpriteHorizSpeed;
                spriteY += m_dSpriteVertSpeed;
            }

            // The box is inset by scalingXfactor at each side and 1.5 times scalingYfactor at top
            // and bottom; for a size of 60 it spans spriteX+6 to spriteX+54 and spriteY+9 to
            // spriteY+51.
            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + (scalingYfactor * 1.5f), 0);
            bb.Max = new Vector3(spriteX + scaleX - scalingXfactor, spriteY + scaleY - (scalingYfactor * 1.5f), 0);


            // The horizontal direction flips once the cone passes 1.5 widths short of the right
            // bound or goes left of the left bound; with xbound 800 and size 60 it turns past 710.
            if (spriteX > Game1.xbound - (scaleX * 1.5f) || spriteX < Game1.left_xbound)
                m_dSpriteHorizSpeed *= -1;

            // The cone is removed after falling one height below the floor, or after rising above
            // the top while still live, which is how it leaves once its vertical direction is
            // reversed.
            if (spriteY > Game1.level_floor + scaleY || (spriteY < Game1.top_ybound - scaleY && projectile_state == paction.live))
                DestroyProjectile();
        }

        public override void OnCollision(ref player ob1)
        {
            // Contact is checked only while live and once speedCounter reaches
            // current_Object_speed times 50; for example a speed of 2 allows one check per 100 ms.
            // The counter resets whether or not the boxes meet.
            if (projectile_state == paction.live && speedCounter >= Game1.current_Object_speed * 50)
            {
                speedCounter = 0;

                if (bb.Intersects(ob1.bb))
                {
                    hitCounter--;
                    if (hitCounter >= 0)
                    {
                        // Damage is copied before DestroyProjectile restores projectile_damage;
                        // outside super mode the cone is destroyed on its first hit with a 50
                        // freeze, while in super mode it stays live, freezes for 300 and keeps
                        // counting down.
                        int freezeTime = 50;

                        //add a temp variable to hold projectile strength
                        float temp_damage = projectile_damage;

                        //destroy projectile
                        if (!SUPER_ON) DestroyProjectile();
                        else freezeTime = 300;

                        //make player take damage
                        ob1.TakeProjectileDamage((int)temp_damage, facing_right, projectile_strength, playerNum, freezeTime);

                        //reverse vertical direction
                        if (hitCounter == 0)
                        {
                            // Reached only in super mode, on the tenth damaging contact, turning
                            // the cone upward so it leaves above the top and is destroyed.
                            m_dSpriteVertSpeed *= -1;
                        }
                    }
                }
            }
        }
    }
}
