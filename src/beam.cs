/*
 * A projectile that grows down from the arena top instead of travelling sideways. Fire places a
 * 200 by 100 sprite, centred, at the top, and each live Update makes it 10% taller until it passes
 * 1.5 times the view height. ExplodeProjectile then swaps in the explosion sound, and Update
 * widens the sprite by 3% per call, still centred, until it passes 1.1 times the view width and
 * DestroyProjectile resets it. OnCollision, throttled by a millisecond counter, damages and stuns
 * an overlapping player and ends the beam unless the super flag is on.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace WindowsGame1 {
    class beam : projectile {
        private float red;
        private float green;
        private float blue;
        private float alpha;
        private bool IsWhite = true;

        /// <summary>
        /// Each beam has its own texture and animation state.
        /// </summary>
        private AnimatedTexture projectile1 = new AnimatedTexture();

        public beam() {
            pname = "beam";
            MaxSpeed = 1;
            projectile_strength = 4;
            m_dSpriteVertSpeed = 0;

            // Whatever scaleX already holds becomes the saved and current size on both axes, so
            // DestroyProjectile can restore it later.
            old_ScaleY = scaleY = old_ScaleX = scaleX;
            // Insets are 10% of the size, truncated: a size of 40 gives 4, and a size under 10
            // gives 0.
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);

            red = green = blue = alpha = 1.0f;
            hitCounter = 30;
        }

        public beam(string name, float speed, int push, int damage,int consumption,  int size, ProjectileType type, int pNum) {
            pname = name;
            playerNum = pNum;
            MaxSpeed = speed;
            projectile_strength = push;
            projectile_damage = old_damage = damage;
            p_energy_consumption = consumption;
            // The single size sets both axes, and old_ScaleX is the value DestroyProjectile
            // restores to both.
            old_ScaleY = scaleY = old_ScaleX = scaleX = size;
            ptype = type;

            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);

            red = green = blue = alpha = 1.0f;
            hitCounter = 30;
        }

        public override void LoadTextures(GraphicsDevice device, ref ContentManager content) {
            projectile1.Load(device, ref content, fx_path + pname + "\\textures\\" + pname, 1, 1, 1, TextureType.Continuous, tint, new Vector2(1.0f, 6.0f), 0.0f);
            LoadSound();
        }

        public override void Fire(Rectangle p1, float velocity, bool direction, bool shadows, bool superON) {
            SUPER_ON = superON;
            shadowsOn = shadows;
            if (shadowsOn) projectile1.ClearShadows();

            projectile_state = paction.live;
            ptype = ProjectileType.headfire;
            fired = true;
            IsVisible = true;

            // The sprite is centred horizontally whatever its width: an 800-wide view and a 200
            // width give spriteX 300.
            m_dSpriteVertSpeed = 1.5f;
            scaleX = 200;
            scaleY = 100;
            spriteY = Game1.top_ybound;
            spriteX = Game1.totalview.Width / 2 - scaleX / 2;

            // This first box is inset by the scaling factors and raised by a third of the height,
            // and the next Update replaces it.
            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor - scaleY / 3, 0f);
            bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) - scalingYfactor, 0f);

            // Only one instance plays at a time; a beam still sounding from the last shot is cut
            // off and released first.
            if (myFireBallSound != null) if (myFireBallSound.State == SoundState.Playing) myFireBallSound.Stop();
            if (myFireBallSound != null) myFireBallSound.Dispose();
            myFireBallSound = projectile_sound.CreateInstance();
            myFireBallSound.Volume = Game1.soundFXVolume;
            myFireBallSound.Pitch = Game1.soundFXPitch;
            myFireBallSound.Pan = Game1.soundFXPan;
            myFireBallSound.IsLooped = false;
            myFireBallSound.Play();
        }



        public override void DestroyProjectile() {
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

        }

        public override void ExplodeProjectile() {
            // Assumes Fire has already run, since Fire creates the sound instance that is stopped
            // here.
            myFireBallSound.Stop(true);
            myFireBallSound.Dispose();

            myFireBallSound = projectile_ExplodeSound.CreateInstance();
            myFireBallSound.Volume = Game1.soundFXVolume;
            myFireBallSound.Pitch = Game1.soundFXPitch;
            myFireBallSound.Pan = Game1.soundFXPan;
            myFireBallSound.IsLooped = false;
            myFireBallSound.Play();


            projectile_state = paction.exploding;
            projectile1.done = false;
        }


        public override void Draw(SpriteBatch drawBatch) {
            if (IsVisible)
                projectile1.DrawFrame(drawBatch, new Rectangle((int)spriteX, (int)spriteY, (int)Math.Abs(scaleX), (int)scaleY), facing, new Color(red, green, blue, alpha), shadowsOn);
        }

        public override void Update(ref GameTime gt) {
            // The animation receives hit by reference, so it can read or change it.
            projectile1.Update(ref hit, ref gt);

            // Milliseconds is only the millisecond component of the elapsed time, from 0 to 999,
            // and adds up here for the collision throttle.
            speedCounter += gt.ElapsedRealTime.Milliseconds;

            if (projectile_state == paction.live) {
                // The top is set from the height before it grows, so the sprite drifts down as it
                // lengthens: a height of 100 gives top_ybound plus about 66.7, and the height then
                // becomes 110.
                spriteY = Game1.top_ybound + scaleY / 1.5f;
                scaleY *= 1.1f;
            }

            // With a 600-high view the beam explodes once its height passes 900, which from 100
            // takes 24 live updates.
            if (scaleY > Game1.totalview.Height * 1.5 && projectile_state == paction.live)
                ExplodeProjectile();
            else if (projectile_state == paction.exploding) {
                // With an 800-wide view the beam is destroyed once its width passes 880, which
                // from 200 takes 51 exploding updates.
                scaleX *= 1.03f;
                spriteX = Game1.totalview.Width / 2 - scaleX / 2;
                if (scaleX > Game1.totalview.Width * 1.1) DestroyProjectile();
            }

            // The box is rebuilt on every Update from the current horizontal extent, so it follows
            // the widening explosion.
            bb.Min = new Vector3(spriteX, Game1.top_ybound, 0f);
            bb.Max = new Vector3(spriteX + scaleX, Game1.ybound, 0f);
        }

        public override void OnCollision(ref player ob1) {

            // Collision box spans the full height of the arena

            if (IsVisible && speedCounter >= Game1.current_Object_speed * 70) {
                speedCounter = 0;
                if (bb.Intersects(ob1.bb)) {

                    // A normal hit stuns for 50 and ends the beam; a super beam stays alive, stuns
                    // for 300 and can hit again after the next interval.
                    int stunT = 50;
                    float d = projectile_damage;   // grab this here because we don't want it to change once destroyed.

                    if (!SUPER_ON) DestroyProjectile();
                    else stunT = 300;

                    ob1.TakeProjectileDamage((int)d, facing_right, projectile_strength, playerNum, stunT);
                }
            }
        }
    }
}
