using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame1
{
    /// <summary>
    /// The fight's follow camera over the stage. myCamera and cameraCenter are world points (y up, the
    /// sprite's y negated) whose Z is the eye distance: at distance z the view shows z screens of the
    /// stage, from closest_zoom up to the whole stage. Every zoom tick the camera moves a tenth of the way
    /// to its target and the zoom one step, then publishes Game1.viewMatrix.
    /// </summary>
    public class Camera
    {
        private const float DEFAULT_ZOOM_STEP = .01f;
        private const int DEFAULT_ZOOM_TICK = 16;

        public Vector3 myCamera;
        public Vector3 cameraCenter;
        public bool look_at_object = false;

        private Rectangle totalArea, screen;
        private float farthest_zoom;
        private float zoomStep;
        private gtimer zoomTimer = new gtimer();
        private player lookAtTarget;

        public Camera(Viewport viewport, Rectangle totalArea, Rectangle screen)
        {
            this.totalArea = totalArea;
            this.screen = screen;
            // The rest view is centred on the stage's background and shows all of it.
            farthest_zoom = (float)totalArea.Width / screen.Width;
            cameraCenter = new Vector3(totalArea.Width / 2 - 150, -300, farthest_zoom);
            Reset();
        }

        public void Reset()
        {
            myCamera = cameraCenter;
            look_at_object = false;
            lookAtTarget = null;
            SetZoomSpeed(DEFAULT_ZOOM_STEP, DEFAULT_ZOOM_TICK);
            Publish();
        }

        /// <summary>
        /// The zoom moves step eye-distance units every tickMs milliseconds.
        /// </summary>
        public void SetZoomSpeed(float step, int tickMs)
        {
            zoomStep = step;
            zoomTimer.SetTimer(tickMs);
        }

        public void LookAt(ref player target)
        {
            lookAtTarget = target;
            look_at_object = true;
        }

        public void LookAtSet(bool on)
        {
            look_at_object = on;
        }

        public void Update(ref player[] players)
        {
            Vector3 target = cameraCenter;
            if (look_at_object && lookAtTarget != null)
            {
                target = Centre(lookAtTarget);
                target.Z = Game1.closest_zoom;
            }
            else
            {
                float minX = float.MaxValue, maxX = float.MinValue, minY = float.MaxValue, maxY = float.MinValue;
                foreach (player p in players)
                    if (p.active)
                    {
                        Vector3 c = Centre(p);
                        minX = Math.Min(minX, c.X); maxX = Math.Max(maxX, c.X);
                        minY = Math.Min(minY, c.Y); maxY = Math.Max(maxY, c.Y);
                    }
                if (minX <= maxX)
                {
                    // Half a screen of margin around the fighters, the spread capped at biggestPlayerDist.
                    float spread = Math.Min(maxX - minX, Game1.biggestPlayerDist);
                    float zoom = Math.Max((spread + screen.Width / 2) / screen.Width, (maxY - minY + screen.Height / 2) / screen.Height);
                    target = new Vector3((minX + maxX) / 2, (minY + maxY) / 2, MathHelper.Clamp(zoom, Game1.closest_zoom, farthest_zoom));
                }
            }

            // The view stays on the stage: at eye distance z it shows z screens.
            float halfW = (farthest_zoom - target.Z) * screen.Width / 2, halfH = (farthest_zoom - target.Z) * screen.Height / 2;
            target.X = MathHelper.Clamp(target.X, cameraCenter.X - halfW, cameraCenter.X + halfW);
            target.Y = MathHelper.Clamp(target.Y, cameraCenter.Y - halfH, cameraCenter.Y + halfH);

            zoomTimer.Update(ref Game1.gt);
            if (zoomTimer.TimerDone())
            {
                myCamera.X += (target.X - myCamera.X) * .1f;
                myCamera.Y += (target.Y - myCamera.Y) * .1f;
                if (Math.Abs(target.Z - myCamera.Z) <= zoomStep) myCamera.Z = target.Z;
                else myCamera.Z += Math.Sign(target.Z - myCamera.Z) * zoomStep;
                zoomTimer.StartTimer();
            }
            Publish();
        }

        private static Vector3 Centre(player p)
        {
            return new Vector3(p.spriteX + Math.Abs(p.scaleX) / 2, -p.spriteY, 0);
        }

        private void Publish()
        {
            Game1.viewMatrix = Matrix.CreateLookAt(myCamera, new Vector3(myCamera.X, myCamera.Y, 0), Vector3.Up);
        }
    }
}
