// Stand-in for XNA 3.1's video decoder and renderer (Video, VideoPlayer; MonoGame's DesktopGL has
// none). A Video is a placeholder .xnb read by VideoReader below: its length and frame size. Play runs
// for that length on the clock, and GetTexture gives a blank frame.
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public class Video
    {
        public TimeSpan Duration { get; internal set; }
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        internal GraphicsDevice Device;
    }

    /// <summary>Reads a placeholder video: i32 length in ms, i32 width, i32 height.</summary>
    public class VideoReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            IGraphicsDeviceService graphics = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            return new Video
            {
                Duration = TimeSpan.FromMilliseconds(input.ReadInt32()),
                Width = input.ReadInt32(),
                Height = input.ReadInt32(),
                Device = graphics == null ? null : graphics.GraphicsDevice
            };
        }
    }

    public class VideoPlayer : IDisposable
    {
        Video video;
        Texture2D frame;
        readonly Stopwatch clock = new Stopwatch();

        public bool IsLooped { get; set; }

        public TimeSpan PlayPosition
        {
            get
            {
                if (video == null) return TimeSpan.Zero;
                if (IsLooped && video.Duration > TimeSpan.Zero)
                    return TimeSpan.FromTicks(clock.Elapsed.Ticks % video.Duration.Ticks);
                return clock.Elapsed < video.Duration ? clock.Elapsed : video.Duration;
            }
        }

        public MediaState State
        {
            get
            {
                if (video == null || (!IsLooped && clock.Elapsed >= video.Duration)) return MediaState.Stopped;
                return clock.IsRunning ? MediaState.Playing : MediaState.Paused;
            }
        }

        public void Play(Video video)
        {
            this.video = video;
            clock.Restart();
        }

        public void Stop()
        {
            clock.Reset();
            video = null;
        }

        /// <summary>
        /// XNA's VideoPlayer gives the frame being decoded; this stub keeps one black texture of
        /// the video's size and hands back that same object on each call, building a new one only
        /// when a video of another width or height is playing.
        /// </summary>
        public Texture2D GetTexture()
        {
            if (video == null) return null;
            if (frame == null || frame.Width != video.Width || frame.Height != video.Height)
            {
                if (frame != null) frame.Dispose();
                frame = new Texture2D(video.Device, video.Width, video.Height);
                Color[] black = new Color[video.Width * video.Height];
                Array.Fill(black, Color.Black);
                frame.SetData(black);
            }
            return frame;
        }

        public void Dispose()
        {
            if (frame != null) frame.Dispose();
        }
    }
}
