/*
 * Four projectile kinds share one lifecycle. Fire places the sprite, builds its bounding box and
 * starts a looping sound, and most kinds also start a flight animation. Update moves the sprite,
 * rebuilds the box and calls DestroyProjectile when the sprite leaves the play area or its
 * explosion animation finishes. OnCollision tests the box against a player, switches to the
 * exploding state through ExplodeProjectile and applies damage. State runs live, then exploding,
 * then dead, and DestroyProjectile restores the size and damage saved at construction so the same
 * object can be fired again. The sound instance is created in Fire and stopped and disposed in
 * ExplodeProjectile and DestroyProjectile, so those calls must come after a Fire.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace WindowsGame1
{
    /// <summary>
    /// Flame ball that travels horizontally at a speed given per millisecond and explodes on the
    /// first player it touches.
    /// </summary>
    class flameball : projectile
    {
        /// <summary>
        /// Animation state for this instance; Fire sets it to a six-frame loop for flight, and
        /// ExplodeProjectile switches it to the explosion frames.
        /// </summary>
        AnimatedTexture projectile1 = new AnimatedTexture();

        public flameball()
        {
            pname = "flameball";
            // Each inset is a tenth of the size, truncated to an int; for example, a size of 60
            // gives 6 pixels trimmed from each side of the bounding box.
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
        }

        /// <summary>
        /// The size sets both axes and is saved in old_ScaleX and old_ScaleY, and the damage is
        /// saved in old_damage, so DestroyProjectile can undo any changes made during a flight.
        /// </summary>
        public flameball(string name, float speed, int push, int damage, int consumption, int size, ProjectileType type, int pNum)
        {
            pname = name;
            playerNum = pNum;
            MaxSpeed = speed;
            projectile_strength = push;
            projectile_damage = old_damage = damage;
            p_energy_consumption = consumption;
            scaleY = scaleX = old_ScaleX = old_ScaleY = size;
            ptype = type;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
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
            // frame_divider holds the last frame index, so six frames give 5.
            projectile1.frame_divider = projectile1.FrameCount - 1;
            projectile1.CurrentFrame = 0;
            projectile1.anim_delay = 30;
            projectile1.Start_Animation();

            // In super mode the flame ball is not positioned, boxed, made visible or given a sound
            // here; only the flags and the animation are set.
            if (!SUPER_ON)
            {
                spriteX = p1.X;
                // Star and other types start at the rectangle's top edge; headfire is raised by a
                // third of the height, so a height of 90 lifts it 30 pixels.
                if (ptype == ProjectileType.star)
                    spriteY = p1.Y;
                else if (ptype == ProjectileType.headfire)
                    spriteY = p1.Y - p1.Height / 3;
                else
                    spriteY = p1.Y;
                
                // Min is inset by the X factor and lifted by a third of the size. Max adds the
                // absolute size minus the inset, so a negative scaleX still gives a positive
                // width; with size 60 and spriteX 100, X spans 106 to 160.
                bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor - scaleY / 3, 0);
                bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) - scalingYfactor, 0);
                fired = true;
                IsVisible = true;
                // A false direction fires left: scaleX is made negative, the speed is negated and
                // the sprite is flipped. A true direction forces both positive.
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
                // Facing runs only after scaleX and facing have been settled for this shot.
                Facing();
                
                // Each shot gets a new looping instance that uses the global volume, pitch and
                // pan; ExplodeProjectile or DestroyProjectile stops and disposes it.
                myFireBallSound = projectile_sound.CreateInstance();
                myFireBallSound.Volume = Game1.soundFXVolume;
                myFireBallSound.Pitch = Game1.soundFXPitch;
                myFireBallSound.Pan = Game1.soundFXPan;
                myFireBallSound.IsLooped = true;
                myFireBallSound.Play();
            }
        }

        public override void DestroyProjectile()
        {
            // Returns the projectile to the dead state and clears motion and flags so the next
            // Fire starts clean; hitCounter goes back to 5.
            projectile_state = paction.dead;
            IsVisible = false;
            fired = false;
            shadowsOn = false;
            SUPER_ON = false;
            m_dSpriteVertSpeed = 0;
            m_dSpriteHorizSpeed = 0;
            hitCounter = 5;
            v_Speed = 0;
            // Both axes are reset from old_ScaleX, which matches old_ScaleY because the
            // constructors set them equal; this also undoes the negative scaleX left by a leftward
            // shot.
            scaleY = scaleX = old_ScaleX;
            projectile_damage = old_damage;
            // Stop(true) ends the loop at once, then the instance is disposed.
            myFireBallSound.Stop(true);
            myFireBallSound.Dispose();
        }

        public override void ExplodeProjectile()
        {
            // Replaces the looping flight sound with a one-shot explosion sound, using the same
            // global volume, pitch and pan.
            myFireBallSound.Stop(true);
            myFireBallSound.Dispose();
            myFireBallSound = projectile_ExplodeSound.CreateInstance();
            myFireBallSound.Volume = Game1.soundFXVolume;
            myFireBallSound.Pitch = Game1.soundFXPitch;
            myFireBallSound.Pan = Game1.soundFXPan;
            myFireBallSound.IsLooped = false;
            myFireBallSound.Play();

            projectile_state = paction.exploding;
            // The explosion plays frames 6 to 8 of the nine-frame strip; done is cleared so that
            // Update waits for the animation to finish before calling DestroyProjectile.
            projectile1.anim_type = TextureType.Projectile;
            projectile1.FrameCount = 9;
            projectile1.frame_divider = projectile1.FrameCount - 1;
            projectile1.CurrentFrame = 6;
            projectile1.anim_delay = 200;
            projectile1.done = false;
        }

        public override void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            // With pname "flameball" the texture is read from fx_path +
            // "flameball\textures\flameball"; LoadSound runs here so textures and sounds load
            // together.
            projectile1.Load(device, ref content, fx_path + pname + "\\textures\\" + pname, 6, 3, 3, TextureType.Continuous, tint, new Vector2(1, 6), 0);
            projectile1.anim_timer.SetTimer(100);
            LoadSound();
        }

        public override void LoadSound()
        {
            // Sounds come from the projectile's own "sounds" folder and are loaded through
            // Game1.content rather than the content parameter.
            projectile_sound = Game1.content.Load<SoundEffect>(fx_path + pname + "\\sounds\\fireballsound");
            projectile_ExplodeSound = Game1.content.Load<SoundEffect>(fx_path + pname + "\\sounds\\explode");
        }

        public override void Draw(SpriteBatch drawBatch)
        {
            if (IsVisible)
            {
                int fliphoriz;
                // The draw rectangle is offset by half the size from spriteX: with size 60 and
                // spriteX 200, it starts at 170 when facing left and at 230 when facing right. The
                // width uses the absolute scale because scaleX is negative when flipped.
                if (facing_left)
                    fliphoriz = (int)(spriteX - Math.Abs(scaleX / 2));
                else
                    fliphoriz = (int)(spriteX + scaleX / 2);

                projectile1.DrawFrame(drawBatch,
                                     new Rectangle(
                                         fliphoriz,
                                         (int)(spriteY),
                                         (int)Math.Abs(scaleX),
                                         (int)(scaleY)),
                                     facing, tint, shadowsOn);
            }
        }

        public override void Update(ref GameTime gt)
        {
            // The animation advances first, so the done flag tested below reflects this frame.
            projectile1.Update(ref hit, ref gt);

            // speedCounter adds up real elapsed milliseconds; OnCollision compares it with
            // Game1.current_Object_speed * 50 and resets it.
            speedCounter += gt.ElapsedRealTime.Milliseconds;
            // Speeds are pixels per game millisecond; a speed of 0.5 over a 16 ms frame moves 8
            // pixels.
            spriteX += m_dSpriteHorizSpeed * gt.ElapsedGameTime.Milliseconds;
            spriteY += m_dSpriteVertSpeed * gt.ElapsedGameTime.Milliseconds;

            // For headfire the top of the box is inset by the full Y factor; other types use a
            // third of it. With size 60, Min.Y is spriteY + 6 or spriteY + 2.
            if (ptype == ProjectileType.headfire)
                bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor, 0);
            else
                bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor / 3, 0);
            bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) - scalingYfactor, 0);

            // A finished explosion ends first. Otherwise, a live shot is destroyed once it passes
            // the right or left bound by more than its width, or drops below ybound; the live test
            // lets an explosion near the edge finish playing.
            if (projectile1.done && projectile_state == paction.exploding)
                DestroyProjectile();
            else if ((spriteX > Game1.xbound + Math.Abs(scaleX) || spriteX < Game1.left_xbound - Math.Abs(scaleX) || spriteY > Game1.ybound) && projectile_state == paction.live)
                DestroyProjectile();
        }

        public override void OnCollision(ref player ob1)
        {
            // In super mode the check runs only once speedCounter reaches current_Object_speed *
            // 50 ms; otherwise it runs on every call. The counter resets whenever this gate
            // passes, whether or not there is a hit.
            if (projectile_state == paction.live && (speedCounter >= Game1.current_Object_speed * 50 || !SUPER_ON))
            {
                speedCounter = 0;
                if (bb.Intersects(ob1.bb))
                {
                    // hitCounter is compared before it is decremented. Because ExplodeProjectile
                    // makes the shot leave the live state, a normal flight lands at most one hit.
                    if (hitCounter-- > 0)
                    {
                        int vertforce = 50;
                        ExplodeProjectile();
                        // facing_right sets the knockback direction, and the vertical force of 50
                        // is much weaker than the fire's 300.
                        ob1.TakeProjectileDamage(projectile_damage, facing_right, projectile_strength, playerNum, vertforce);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fire column that starts at the top of the level at the shooter's x and moves vertically by a
    /// fixed amount on each Update.
    /// </summary>
    class fire : projectile
    {
        AnimatedTexture projectile1 = new AnimatedTexture();
        /// <summary>
        /// Because it is static, one sound is shared by every fire instance and is replaced for all
        /// of them whenever any instance calls LoadSound; inside this class the name refers to this
        /// field.
        /// </summary>
        public static SoundEffect projectile_sound;

        /// <summary>
        /// Tint components for the pulsing colour in Draw; IsWhite records whether green and blue
        /// are currently falling or rising.
        /// </summary>
        private float red;
        private float green;
        private float blue;
        private float alpha;
        private bool IsWhite = true;

        public fire()
        {
            pname = "fire";
            MaxSpeed = 1;
            projectile_strength = 4;
            m_dSpriteVertSpeed = 0;
            // The default constructor copies the existing scaleX into the other size fields and
            // leaves the damage as inherited.
            scaleY = old_ScaleX = old_ScaleY = scaleX;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
            red = 1;
            green = 1;
            blue = 1;
            alpha = 1;
            hitCounter = 10;
        }

        public fire(string name, float speed, int push, int damage, int consumption, int size, ProjectileType type, int pNum)
        {
            pname = name;
            playerNum = pNum;
            MaxSpeed = speed;
            projectile_strength = push;
            projectile_damage = old_damage = damage;
            p_energy_consumption = consumption;
            scaleY = scaleX = old_ScaleX = old_ScaleY = size;
            ptype = type;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
            red = 1;
            green = 1;
            blue = 1;
            alpha = 1;
            hitCounter = 10;
        }

        public override void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            projectile1.Load(device, ref content, fx_path + pname + "\\textures\\" + pname, 6, 3, 3, TextureType.Continuous, tint, new Vector2(1, 6), 0);
            projectile1.anim_timer.SetTimer(100);
            LoadSound();
        }

        public override void LoadSound()
        {
            projectile_sound = Game1.content.Load<SoundEffect>(fx_path + pname + "\\sounds\\fireballsound");
            projectile_ExplodeSound = Game1.content.Load<SoundEffect>(fx_path + pname + "\\sounds\\explode");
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
            // The flight animation here is slower than the flame ball's (100 against 30).
            projectile1.anim_delay = 100;
            projectile1.Start_Animation();
            
            projectile_state = paction.live;
            // The type is forced to headfire whatever the constructor received; the direction
            // parameter is ignored.
            ptype = ProjectileType.headfire;
            fired = true;
            IsVisible = true;
            // velocity drives only the vertical speed, and Update adds it once per call without
            // scaling it by elapsed time.
            m_dSpriteVertSpeed = velocity;
            spriteY = Game1.top_ybound;
            spriteX = p1.X;
            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor - scaleY / 3, 0);
            bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) - scalingYfactor, 0);

            // A sound from an earlier shot that is still playing is stopped before the reference
            // is replaced.
            if (myFireBallSound != null)
                if (myFireBallSound.State == SoundState.Playing)
                    myFireBallSound.Stop();
            myFireBallSound = projectile_sound.CreateInstance();
            // The fire's loop plays at a tenth of the global effects volume.
            myFireBallSound.Volume = Game1.soundFXVolume * 0.1f;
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
            hitCounter = 5;
            v_Speed = 0;
            // Size and damage are restored from the saved values, as in the other projectiles.
            scaleY = scaleX = old_ScaleX;
            projectile_damage = old_damage;
            myFireBallSound.Stop(true);
            myFireBallSound.Dispose();
        }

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
            // The explosion uses the same frames 6 to 8 and the same 200 ms delay as the flame
            // ball.
            projectile1.FrameCount = 9;
            projectile1.frame_divider = projectile1.FrameCount - 1;
            projectile1.CurrentFrame = 6;
            projectile1.anim_delay = 200;
            projectile1.done = false;
        }

        public override void Draw(SpriteBatch drawBatch)
        {
            if (IsVisible)
            {
                // Green and blue change by 0.01 on each visible Draw while red stays at 1. They
                // fall from 1 to 0 and climb back over about 100 draws each way, so after 50 draws
                // from white the tint is (1, 0.5, 0.5).
                if (IsWhite)
                {
                    green -= 0.01f;
                    blue -= 0.01f;
                    if (blue <= 0)
                        IsWhite = false;
                }
                else
                {
                    green += 0.01f;
                    blue += 0.01f;
                    if (blue >= 1)
                        IsWhite = true;
                }
                Color color = new Color(new Vector4(red, green, blue, alpha));
                // A dead fire is skipped even if it is still marked visible.
                if (!(projectile_state == paction.dead))
                    projectile1.DrawFrame(drawBatch,
                        new Rectangle((int)spriteX,
                            (int)spriteY,
                            (int)Math.Abs(scaleX),
                            (int)scaleY),
                        facing,
                        color
                        , shadowsOn);
            }
        }

        public override void Update(ref GameTime gt)
        {
            projectile1.Update(ref hit, ref gt);

            // Movement happens only while live, so an explosion stays where the hit happened.
            if (projectile_state == paction.live)
            {
                spriteX += m_dSpriteHorizSpeed;
                spriteY += m_dSpriteVertSpeed;
            }

            // The box is inset by 1.5 times the factor at the top and bottom; with size 60, it
            // spans spriteY + 9 to spriteY + 51.
            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor * 1.5f, 0);
            bb.Max = new Vector3(spriteX + scaleX - scalingXfactor, spriteY + scaleY - scalingYfactor * 1.5f, 0);

            // A live fire ends once it passes level_floor by its size, goes right of xbound by its
            // size, or rises more than its size above top_ybound, which only a negative velocity
            // can reach.
            if (projectile1.done && projectile_state == paction.exploding)
                DestroyProjectile();
            else if ((spriteY > Game1.level_floor + scaleY || spriteX > Game1.xbound + scaleX || spriteY < Game1.top_ybound - scaleY)
                        && projectile_state == paction.live)
                DestroyProjectile();
        }

        public override void OnCollision(ref player ob1)
        {
            // Unlike the flame ball, there is no hit counter or timing gate; any overlap while
            // live explodes the fire and applies a vertical force of 300.
            if (projectile_state == paction.live)
            {
                if (bb.Intersects(ob1.bb))
                {
                    ExplodeProjectile();
                    int vertforce = 300;
                    ob1.TakeProjectileDamage(projectile_damage, facing_right, projectile_strength, playerNum, vertforce);
                }
            }
        }
    }

    /// <summary>
    /// Force field that is redrawn on its owner each frame with a half-transparent pulsing tint.
    /// </summary>
    class forcefield : projectile
    {
        /// <summary>
        /// Each force field has its own texture and animation state.
        /// </summary>
        AnimatedTexture projectile1 = new AnimatedTexture();
        PlayerIndex owner;
        private float red;
        private float green;
        private float blue;
        private float alpha;
        private bool IsWhite = true;

        public forcefield()
        {
            pname = "forcefield";
            MaxSpeed = 1;
            projectile_strength = 4;
            m_dSpriteVertSpeed = 0;
            scaleY = old_ScaleX = old_ScaleY = scaleX;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
            red = 1;
            green = 1;
            blue = 1;
            // The alpha of 0.5 draws the field half transparent.
            alpha = 0.5f;
            hitCounter = 10;
        }

        public forcefield(string name, float speed, int push, int damage, int consumption, int size, ProjectileType type, int pNum)
        {
            pname = name;
            playerNum = pNum;
            MaxSpeed = speed;
            projectile_strength = push;
            projectile_damage = old_damage = damage;
            p_energy_consumption = consumption;
            scaleY = scaleX = old_ScaleX = old_ScaleY = size;
            ptype = type;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
            red = 1;
            green = 1;
            blue = 1;
            alpha = 0.5f;
            hitCounter = 10;
        }

        public override void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            // A single frame is loaded and no animation timer is set, unlike the other
            // projectiles.
            projectile1.Load(device, ref content, fx_path + pname + "\\textures\\" + pname, 1, 1, 1, TextureType.Continuous, tint, new Vector2(1, 6), 0);
            LoadSound();
        }

        public override void Fire(Rectangle p1, float velocity, bool direction, bool shadows, bool superON)
        {
            SUPER_ON = superON;
            shadowsOn = shadows;
            if (shadowsOn)
                projectile1.ClearShadows();
            projectile_state = paction.live;
            ptype = ProjectileType.headfire;
            fired = true;
            IsVisible = true;
            // The start position and vertical speed set here are overwritten by Update, which
            // places the field on its player every frame; velocity and direction are ignored.
            m_dSpriteVertSpeed = 1.5f;
            spriteY = Game1.top_ybound;
            spriteX = Game1.left_xbound - scaleX;
            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor - scaleY / 3, 0);
            bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) - scalingYfactor, 0);

            if (myFireBallSound != null)
                if (myFireBallSound.State == SoundState.Playing)
                    myFireBallSound.Stop();
            // This uses the inherited projectile_sound that LoadSound filled, not the static field
            // declared in fire.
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
            hitCounter = 5;
            scaleY = scaleX = old_ScaleX;
            projectile_damage = old_damage;
            myFireBallSound.Stop(true);
            myFireBallSound.Dispose();
        }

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
            // The explosion frames play with a 300 ms delay.
            projectile1.anim_delay = 300;
            projectile1.done = false;
        }

        public override void Draw(SpriteBatch drawBatch)
        {
            if (IsVisible)
            {
                // The pulse runs only between 1 and 0.7, about 30 draws each way, so the field
                // stays pale compared with the fire's full pulse.
                if (IsWhite)
                {
                    green -= 0.01f;
                    blue -= 0.01f;
                    if (blue <= 0.7)
                        IsWhite = false;
                }
                else
                {
                    green += 0.01f;
                    blue += 0.01f;
                    if (blue >= 1)
                        IsWhite = true;
                }
                Color color = new Color(new Vector4(red, green, blue, alpha));
                projectile1.DrawFrame(drawBatch,
                    new Rectangle((int)spriteX,
                        (int)spriteY,
                        (int)Math.Abs(scaleX),
                        (int)scaleY),
                    facing,
                    color
                    , shadowsOn);
            }
        }

        public override void Update(ref GameTime gt)
        {
            // Follows the player at index playerNum in Game1.gamers, shifted left by a sixth of
            // its size (20 pixels for size 120). Update never moves it any other way and never
            // calls DestroyProjectile.
            spriteX = Game1.gamers[playerNum].spriteX - scaleX / 6;
            spriteY = Game1.gamers[playerNum].spriteY;
            projectile1.Update(ref hit, ref gt);

            // Insets of 3.5 times the factor make the box a narrow band; with size 120 the factor
            // is 12, giving spriteY + 42 to spriteY + 78.
            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor * 3.5f, 0);
            bb.Max = new Vector3(spriteX + scaleX - scalingXfactor, spriteY + scaleY - scalingYfactor * 3.5f, 0);
        }

        public override void OnCollision(ref player ob1)
        {
            if (projectile_state == paction.live)
            {
            }
        }
    }

    /// <summary>
    /// Star that travels horizontally like the flame ball; in super mode it grows, deals half
    /// damage and passes through players instead of exploding.
    /// </summary>
    class star : projectile
    {
        AnimatedTexture projectile1 = new AnimatedTexture();

        public star()
        {
            pname = "star";
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
        }

        public star(string name, float speed, int push, int damage, int consumption, int size, ProjectileType type, int pNum)
        {
            pname = name;
            playerNum = pNum;
            MaxSpeed = speed;
            projectile_strength = push;
            projectile_damage = old_damage = damage;
            p_energy_consumption = consumption;
            scaleY = scaleX = old_ScaleX = old_ScaleY = size;
            ptype = type;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
        }

        public override void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            projectile1.Load(device, ref content, fx_path + pname + "\\textures\\" + pname, 6, 3, 3, TextureType.Continuous, tint, new Vector2(1, 6), 0);
            projectile1.anim_timer.SetTimer(100);
            LoadSound();
        }

        public override void Update(ref GameTime gt)
        {
            projectile1.Update(ref hit, ref gt);
            // Movement is per game millisecond, and unlike the flame ball no speedCounter is kept.
            spriteX += m_dSpriteHorizSpeed * gt.ElapsedGameTime.Milliseconds;
            spriteY += m_dSpriteVertSpeed * gt.ElapsedGameTime.Milliseconds;
            // The box starts a third of the size below spriteY and its bottom adds the Y factor,
            // so with size 60 it spans spriteY + 20 to spriteY + 86.
            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scaleY / 3, 0);
            bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) + scalingYfactor, 0);

            // The explosion and off-screen rules match the flame ball's; a live star past either
            // side or below ybound is destroyed.
            if (projectile1.done && projectile_state == paction.exploding)
                DestroyProjectile();
            else if ((spriteX > Game1.xbound + scaleX || spriteX < Game1.left_xbound - Math.Abs(scaleX) || spriteY > Game1.ybound) && projectile_state == paction.live)
                DestroyProjectile();
        }

        public override void Draw(SpriteBatch drawBatch)
        {
            if (IsVisible)
            {
                int fliphoriz;
                // The draw offset works as in the flame ball, so the enlarged super star is also
                // centred by half its size.
                if (facing_left)
                    fliphoriz = (int)(spriteX - Math.Abs(scaleX / 2));
                else
                    fliphoriz = (int)(spriteX + scaleX / 2);

                projectile1.DrawFrame(drawBatch,
                                     new Rectangle(
                                         fliphoriz,
                                         (int)(spriteY),
                                         (int)Math.Abs(scaleX),
                                         (int)(scaleY)),
                                     facing, tint, shadowsOn);
            }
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
            // A delay of 0 is set for the flight frames.
            projectile1.anim_delay = 0;

            // Super mode halves the damage with truncation (15 becomes 7) and triples both axes
            // (60 becomes 180). It moves the start left by half the new size (90) when firing
            // right, or by a third (60) when firing left; DestroyProjectile restores both values.
            if (SUPER_ON)
            {
                projectile_damage = (int)(projectile_damage * 0.5f);
                scaleX = scaleY = scaleY * 3;
                if (!direction)
                    spriteX = p1.X - Math.Abs(scaleX / 3);
                else
                    spriteX = p1.X - scaleX / 2;
            }
            else
                spriteX = p1.X;

            // Unlike the flame ball, the star is placed, boxed and given a sound in both modes.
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
            // A new looping sound instance is created for each shot.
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
            hitCounter = 5;
            v_Speed = 0;
            scaleY = scaleX = old_ScaleX;
            // This restores the damage halved by a super shot.
            projectile_damage = old_damage;
            myFireBallSound.Stop(true);
            myFireBallSound.Dispose();
        }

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
            // The star's explosion uses the slower 300 ms delay.
            projectile1.anim_delay = 300;
            projectile1.done = false;
        }

        public override void OnCollision(ref player ob1)
        {
            if (projectile_state == paction.live)
            {
                if (bb.Intersects(ob1.bb))
                {
                    // Each overlap while live uses up one count of hitCounter, checked before the
                    // decrement, so after DestroyProjectile has reset it to 5 the star can land up
                    // to five hits.
                    if (hitCounter-- > 0)
                    {
                        int vertforce = 50;
                        // A normal star explodes and so hits once. A super star stays live and
                        // keeps hitting with a vertical force of 300 on each overlapping call
                        // until hitCounter runs out.
                        if (!SUPER_ON)
                        {
                            ExplodeProjectile();
                            ob1.TakeProjectileDamage(projectile_damage, facing_right, projectile_strength, playerNum, vertforce);
                        }
                        else
                        {
                            vertforce = 300;
                            ob1.TakeProjectileDamage(projectile_damage, facing_right, projectile_strength, playerNum, vertforce);
                        }
                    }
                }
            }
        }
    }
}
