/*
 * Counts game-time milliseconds while running and stops itself once the count reaches the limit,
 * which defaults to 1000. Update must run each frame to advance it. TimerDone is true whenever the
 * timer is not running, including before the first StartTimer. SetTimer changes the limit and
 * count without starting or stopping the timer.
 */
using System;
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
    public class gtimer
    {
        /// <summary>
        /// a simple timer class... 
        /// </summary>
        private double TimeOutLimit;
        private double timeoutCount = 0;
        private Boolean timeOut = false;
        private Boolean timeOn = false;
        public gtimer()
        {
            TimeOutLimit = 1000.000;
            timeoutCount = 0.000;
            timeOut = false;
            timeOn = false;
        }
        public gtimer(double limit)
        {
            TimeOutLimit = limit;
            timeoutCount = 0.000;
            timeOut = false;
            timeOn = false;
        }
        public void SetTimer(double limit)
        {
            TimeOutLimit = limit;
            timeoutCount = 0.000;
        }
        public int GetLimit()
        {
            // Both getters truncate toward zero, so 999.9 ms reads as 999.
            return (int)TimeOutLimit;
        }
        public int GetTimeCount()
        {
            return (int)timeoutCount;
        }
        public Boolean TimerDone()
        {
            return !timeOn;
        }
        public void Reset()
        {
            timeoutCount = 0.000;
            timeOn = false;
        }
        public void StopTimer()
        {
            timeoutCount = 0.000;
            timeOn = false;
        }
        public void StartTimer()
        {
            timeOn = true;
            timeoutCount = 0.000;
        }
        public void Update(ref GameTime gt)
        {
            if (timeOn)
            {
                // Example: a limit of 1000 with 16.67 ms frames reaches 1000.2 on the 60th update,
                // which clears timeOn; the next update then zeroes the count.
                timeoutCount += gt.ElapsedGameTime.TotalMilliseconds;
                if (timeoutCount >= TimeOutLimit)
                    timeOn = false;
            }
            else
                timeoutCount = 0.000;
        }
            
        
    }
}
