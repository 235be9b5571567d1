// XNA 3.1 members that MonoGame 3.8 lacks, as extension members handing on to MonoGame: real time
// (GameTime), Effect/EffectPass Begin and End, SpriteBlendMode, the device's RenderState and
// VertexDeclaration, VertexPositionNormalTexture.VertexElements, two PresentationParameters settings
// and DisplayMode.RefreshRate.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode
    {
        AlphaBlend
    }

    /// <summary>XNA 3.1's blend settings; each change builds the device's BlendState anew.</summary>
    public class RenderState
    {
        readonly GraphicsDevice device;

        internal RenderState(GraphicsDevice device) { this.device = device; }

        public bool AlphaBlendEnable
        {
            get { return device.BlendState != BlendState.Opaque; }
            set { Apply(value ? SourceBlend : Blend.One, value ? DestinationBlend : Blend.Zero); }
        }

        public Blend SourceBlend
        {
            get { return device.BlendState.ColorSourceBlend; }
            set { Apply(value, DestinationBlend); }
        }

        public Blend DestinationBlend
        {
            get { return device.BlendState.ColorDestinationBlend; }
            set { Apply(SourceBlend, value); }
        }

        void Apply(Blend source, Blend destination)
        {
            device.BlendState = new BlendState
            {
                ColorSourceBlend = source, AlphaSourceBlend = source,
                ColorDestinationBlend = destination, AlphaDestinationBlend = destination
            };
        }
    }

    public static class Xna31Graphics
    {
        extension(Effect effect)
        {
            public void Begin() { }
            public void End() { }
        }

        extension(EffectPass pass)
        {
            public void Begin() { pass.Apply(); }
            public void End() { }
        }

        extension(SpriteBatch batch)
        {
            /// <summary>XNA 3.1's alpha blending was not premultiplied.</summary>
            public void Begin(SpriteBlendMode mode) { batch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied); }
        }

        extension(GraphicsDevice device)
        {
            public RenderState RenderState { get { return new RenderState(device); } }
            /// <summary>MonoGame takes the declaration from the vertex type at each draw.</summary>
            public VertexDeclaration VertexDeclaration { set { } }
        }

        extension(VertexPositionNormalTexture)
        {
            public static VertexElement[] VertexElements { get { return VertexPositionNormalTexture.VertexDeclaration.GetVertexElements(); } }
        }

        extension(PresentationParameters parameters)
        {
            /// <summary>MonoGame's desktop window keeps the display's own rate.</summary>
            public int FullScreenRefreshRateInHz { set { } }
            public bool EnableAutoDepthStencil { set { parameters.DepthStencilFormat = value ? DepthFormat.Depth24 : DepthFormat.None; } }
        }

        extension(DisplayMode mode)
        {
            /// <summary>SDL reports no rate through MonoGame's DisplayMode; 60 Hz is the desktop's usual rate.</summary>
            public int RefreshRate { get { return 60; } }
        }
    }
}

namespace Microsoft.Xna.Framework
{
    public static class Xna31GameTime
    {
        extension(GameTime gameTime)
        {
            /// <summary>MonoGame keeps one clock; game time runs as real time while the game is not fixed-step.</summary>
            public TimeSpan ElapsedRealTime { get { return gameTime.ElapsedGameTime; } }
            public TimeSpan TotalRealTime { get { return gameTime.TotalGameTime; } }
        }
    }
}
