extern alias Game;
using Microsoft.Xna.Framework;
using Xunit;
using Game::WindowsGame1;

namespace WindowsGame1.Tests
{
    [Collection("game")]
    public class StartTests
    {
        readonly GameFixture fixture;
        public StartTests(GameFixture fixture) { this.fixture = fixture; }

        // Jobs 1-3: boot, disclaimer, logo card, intro video, title screen.
        [Fact]
        public void StartReachesTheTitleScreen()
        {
            fixture.Run(game =>
            {
                Assert.True(game.Until(() => Game1.Gstate == GameState.StartScreen, 120000), Game1.Gstate.ToString() + Game1.myThread.ThreadState);
                Assert.Contains("fiction", game.endingText + "");
            });
        }
    }
}
