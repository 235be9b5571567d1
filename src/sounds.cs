/*
 * Carries a public m_SoundPlayed flag that starts false, and two methods, OnStarting and
 * UpdateSounds, whose bodies are empty; neither reads or sets the flag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace WindowsGame1
{
    class sounds
    {
        public bool m_SoundPlayed = false;
        public void OnStarting()
        {
        }
        public void UpdateSounds()
        {
        }
    }
}
