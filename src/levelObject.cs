/*
 * Declares a gobjects subtype that holds a live, impact or dead state, fired, hit and visibility
 * flags, a sound cue, a sprite and an explosion animation, with an empty constructor that leaves
 * them at their field defaults.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame1
{
    class levelObject : gobjects
    {
        private string lobject_name;
        public paction lobject_state;
        public enum paction : int { live, impact, dead };
        private Cue lobject_sound;
        private bool IsVisible = false;
        public bool fired = false;
        public bool hit = false;
        private Texture2D lo_sprite;
        private AnimatedTexture exploding = new AnimatedTexture();
        public levelObject()
        {
        }
    }
}
