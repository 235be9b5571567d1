/*
 * Adds a switch that filters a list of candidate graphics devices in place. When the switch is on,
 * full-screen modes narrower than a 1.6 width-to-height ratio are removed and windowed modes are
 * kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame1
{
    public class CustomGraphicsDeviceManager : GraphicsDeviceManager
    {
        /// <summary>
        /// Minimum full-screen aspect ratio: 1920x1200 gives exactly 1.6 and is kept, 1920x1080
        /// gives about 1.78 and is kept, and 1024x768 gives about 1.33 and is removed.
        /// </summary>
        private static float WideScreenRatio = 1.6f; 
        private bool wideScreenOnly;

        public CustomGraphicsDeviceManager(Game game) : base(game) { }

        public bool WideScreenOnly
        {
            set { wideScreenOnly = value; }
            get { return wideScreenOnly; }
        }

        /// <summary>
        /// Removals keep the order of the remaining devices.
        /// </summary>
        protected void RankDevices(List<GraphicsDeviceInformation> foundDevices)
        {

            if (wideScreenOnly)
            {
                int i = 0;

                // The index moves on only when nothing was removed, because RemoveAt shifts the
                // next device into slot i.
                while (i < foundDevices.Count)
                {
                    PresentationParameters pp = foundDevices[i].PresentationParameters;

                    if (pp.IsFullScreen )
                    {
                        // Casting the height to float keeps the division from being an integer
                        // division, which would turn 1.78 into 1.
                        float aspect = pp.BackBufferWidth / (float)pp.BackBufferHeight;

                        if (aspect < WideScreenRatio)
                        {

                            foundDevices.RemoveAt(i);

                        }
                        else
                        {
                            i++;

                        }
                    }
                    else
                        i++;

                }
            }
        }
    }
}
