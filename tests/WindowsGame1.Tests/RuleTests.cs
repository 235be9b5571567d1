/*
 * Rule tests for animation sheets, the fight camera, projectiles and quad geometry. The animation
 * tests load stickman's punch sheet through Sheet and step it through Play with fixed frame
 * lengths, recording the frame, done and hit after each update. The camera tests place two bare
 * fighters and let a new Camera settle over many 20 ms updates before reading its position and
 * zoom. The shot tests fire projectiles from a fixed rectangle and check what Draw leaves on
 * Game1.sFX. QuadRuleTests needs no running game and checks Quad's indexes with signed triangle
 * areas.
 */
extern alias Game;
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using Game::WindowsGame1;

namespace WindowsGame1.Tests
{
    [Collection("game")]
    public class AnimationRuleTests
    {
        readonly GameFixture fixture;
        public AnimationRuleTests(GameFixture fixture) { this.fixture = fixture; }

        // A fighter's 3x3 sheet as player.LoadTextures loads it.
        static AnimatedTexture Sheet(TextureType type, int frames, Vector2 hit, float frameMs, int rows = 3)
        {
            AnimatedTexture a = new AnimatedTexture();
            ContentManager content = Game1.content;
            // The arguments after the path are the frame count, 3 columns, the row count, the
            // texture type, the colour, the hit pair and the frame time in milliseconds.
            a.Load(Game1.graphics.GraphicsDevice, ref content, "Content\\characters\\stickman\\textures\\punch", frames, 3, rows, type, Color.White, hit, frameMs);
            return a;
        }

        // The frame, done and hit after each of n updates of the given length.
        static List<(int frame, bool done, bool hit)> Play(AnimatedTexture a, int n, double ms = 10)
        {
            var seen = new List<(int, bool, bool)>();
            // Every update gets the same elapsed time, so a sheet with a 10 ms frame time moves
            // one frame per 10 ms update.
            GameTime time = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(ms));
            bool hit = false;
            for (int i = 0; i < n; i++)
            {
                // hit is set to false only once, before the loop. Update writes it on each call,
                // which is why a hit on one update does not carry over to the next.
                a.Update(ref hit, ref time);
                seen.Add((a.CurrentFrame, a.done, hit));
            }
            return seen;
        }

        [Fact]
        public void ContinuousLoopsAndMarksEachWrap()
        {
            fixture.Run(game =>
            {
                AnimatedTexture run = Sheet(TextureType.Continuous, 4, new Vector2(1, 0), 10);
                run.done = false;
                var seen = Play(run, 6);
                // Four frames at one frame per update wrap from 3 back to 0 on the fourth update.
                Assert.Equal(new[] { 1, 2, 3, 0, 1, 2 }, seen.ConvertAll(s => s.frame));
                Assert.False(seen[2].done);
                // done turns true on the update that wraps to frame 0, and not on any update
                // before it.
                Assert.True(seen[3].done);
                Assert.DoesNotContain(seen, s => s.hit);
            });
        }

        [Fact]
        public void OnceHitsInItsWindowAndIsDoneOnceAtTheEnd()
        {
            fixture.Run(game =>
            {
                AnimatedTexture punch = Sheet(TextureType.Once, 6, new Vector2(3, 3), 10);
                punch.Start_Animation();
                var seen = Play(punch, 7);
                // A Once sheet of six frames stops on frame 5 and stays there.
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 5, 5 }, seen.ConvertAll(s => s.frame));
                // The hit pair (3,3) gives a hit only on the update that reaches frame 3.
                Assert.Equal(new[] { false, false, true, false, false, false, false }, seen.ConvertAll(s => s.hit));
                // done first turns true at index 5, one update after frame 5 is reached at index
                // 4.
                Assert.Equal(4, seen.FindIndex(s => s.done) - 1);
                punch.done = false;
                // Once clears done and is not marked done again by further updates, so the end is
                // reported only once.
                Assert.DoesNotContain(Play(punch, 3), s => s.done);
                punch.Start_Animation();
                // Start_Animation rewinds the sheet to frame 0.
                Assert.Equal(0, punch.CurrentFrame);
            });
        }

        [Fact]
        public void HoldStaysOnItsLastFrame()
        {
            fixture.Run(game =>
            {
                AnimatedTexture block = Sheet(TextureType.Hold, 5, new Vector2(1, 0), 10);
                block.Start_Animation();
                var seen = Play(block, 8);
                // After eight updates, five frames sit on the last frame, 4.
                Assert.Equal(4, seen[7].frame);
                block.done = false;
                // Unlike Once, a Hold sheet whose done flag is cleared sets it again on the very
                // next update.
                Assert.True(Play(block, 1)[0].done);
            });
        }

        [Fact]
        public void ComboShowsEachPositionForOnePeriod()
        {
            fixture.Run(game =>
            {
                // One row with a 400 ms frame time. Each combo position should then last 400 ms,
                // which is four 100 ms updates.
                AnimatedTexture combo = Sheet(TextureType.Combo, 4, new Vector2(0, 2), 400, 1);
                combo.combo_pos = 1;
                combo.done = false;
                var seen = Play(combo, 4, 100);
                Assert.All(seen, s => Assert.Equal(1, s.frame));
                Assert.False(seen[2].done);
                // done turns true on the fourth update, when 400 ms have passed, and stays false
                // on the three before it.
                Assert.True(seen[3].done);
                combo.combo_pos = 7;
                combo.done = false;
                seen = Play(combo, 1, 100);
                // After one 100 ms update at position 7, the frame shown is 2 and done is still
                // false.
                Assert.Equal(2, seen[0].frame);
                Assert.False(seen[0].done);
            });
        }

        [Fact]
        public void ExplosionPlaysItsLastFramesOnItsDelayThenStops()
        {
            fixture.Run(game =>
            {
                // The sheet is loaded as Continuous with no frame time, then its fields are
                // switched to Projectile. It starts on frame 6 of nine, with a 300 ms delay.
                AnimatedTexture shot = Sheet(TextureType.Continuous, 6, new Vector2(1, 6), 0);
                shot.anim_type = TextureType.Projectile;
                shot.FrameCount = 9; shot.frame_divider = 8; shot.CurrentFrame = 6; shot.anim_delay = 300; shot.done = false;
                var seen = Play(shot, 10, 100);
                // One frame a delay at most: 100 ms updates step every third update.
                Assert.Equal(seen[0].frame, seen[1].frame);
                Assert.Equal(seen[0].frame + 1, seen[3].frame);
                Assert.False(seen[3].done);
                // Ten 100 ms updates make 1000 ms, enough for at most three steps at one per 300
                // ms. The sheet stops on frame 8, the last of nine, and reports done.
                Assert.Equal(8, seen[9].frame);
                Assert.True(seen[9].done);
            });
        }

        [Fact]
        public void StartKeepsTheTimersLimitAndResetRestoresIt()
        {
            fixture.Run(game =>
            {
                AnimatedTexture hurt = Sheet(TextureType.Once, 5, new Vector2(1, 0), 40);
                hurt.anim_timer.SetTimer(200);
                hurt.Start_Animation();
                // Start_Animation keeps a limit set earlier through SetTimer instead of the
                // sheet's own 40 ms.
                Assert.Equal(200, hurt.anim_timer.GetLimit());
                hurt.Reset_Timer();
                // Reset_Timer brings back the 40 ms frame time given when the sheet was loaded.
                Assert.Equal(40, hurt.anim_timer.GetLimit());
            });
        }
    }

    [Collection("game")]
    public class CameraRuleTests
    {
        readonly GameFixture fixture;
        public CameraRuleTests(GameFixture fixture) { this.fixture = fixture; }

        static player[] Fighters(float x1, float x2)
        {
            // Two active players on the same height, y = 1000, so only their x positions differ.
            player[] p = { new player(PlayerIndex.One), new player(PlayerIndex.Two) };
            p[0].active = p[1].active = true;
            p[0].spriteX = x1; p[1].spriteX = x2;
            p[0].spriteY = p[1].spriteY = 1000;
            return p;
        }

        static Camera Settled(ref player[] p, int frames = 400)
        {
            Camera camera = new Camera(Game1.mainViewport, Game1.totalview, new Rectangle(0, 0, 1280, 720));
            // The camera updates run on a 20 ms frame time set in Game1.gt. The default 400
            // updates cover 8 s of game time, long enough for position and zoom to settle.
            Game1.gt = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(20));
            for (int i = 0; i < frames; i++) camera.Update(ref p);
            return camera;
        }

        [Fact]
        public void FollowsTheFightersMidpointAndZoomsToKeepThemInView()
        {
            fixture.Run(game =>
            {
                player[] near = Fighters(1500, 1900);
                Camera camera = Settled(ref near);
                // Fighters at 1500 and 1900 have their midpoint at 1700. Adding half the sprite
                // width, |scaleX| / 2, centres the camera on the sprites rather than on their left
                // edges.
                float middle = 1700 + Math.Abs(near[0].scaleX) / 2;
                Assert.InRange(camera.myCamera.X, middle - 10, middle + 10);
                // The camera's Y is the negated fighter height, -1000.
                Assert.Equal(-1000, camera.myCamera.Y, 1);
                Assert.InRange(camera.myCamera.Z, Game1.closest_zoom, 1.01f);
                // The view matrix looks straight at z = 0 from the camera's own x and y, so it has
                // no tilt.
                Assert.Equal(Matrix.CreateLookAt(camera.myCamera, new Vector3(camera.myCamera.X, camera.myCamera.Y, 0), Vector3.Up), Game1.viewMatrix);

                player[] far = Fighters(0, 3700);
                camera = Settled(ref far);
                // Fighters 3700 apart push the zoom out to between 2.9 and 3.
                Assert.InRange(camera.myCamera.Z, 2.9f, 3f);
                Assert.InRange(camera.myCamera.X, camera.cameraCenter.X - 100, camera.cameraCenter.X + 100);
            });
        }

        [Fact]
        public void LookAtHoldsOneFighterAndZoomsInUntilReleased()
        {
            fixture.Run(game =>
            {
                player[] p = Fighters(500, 3000);
                Camera camera = Settled(ref p);
                float wide = camera.myCamera.Z;
                camera.SetZoomSpeed(.02f, 16);
                camera.LookAt(ref p[1]);
                camera.LookAt(ref p[1]);
                camera.Update(ref p);
                // Two LookAt calls followed by one update still lower the zoom by exactly one .02
                // step.
                Assert.Equal(wide - .02f, camera.myCamera.Z, 3);
                for (int i = 0; i < 400; i++) camera.Update(ref p);
                Assert.Equal(Game1.closest_zoom, camera.myCamera.Z, 3);
                // After 400 more updates the zoom has reached closest_zoom and the camera holds
                // near the second fighter, between x 3000 and 3400.
                Assert.InRange(camera.myCamera.X, 3000, 3400);
                camera.LookAtSet(false);
                Assert.False(camera.look_at_object);
                for (int i = 0; i < 400; i++) camera.Update(ref p);
                // Once released, the camera returns to the wide zoom it had settled on.
                Assert.Equal(wide, camera.myCamera.Z, 2);
                camera.Reset();
                Assert.Equal(camera.cameraCenter, camera.myCamera);
            });
        }
    }

    [Collection("game")]
    public class ShotRuleTests
    {
        readonly GameFixture fixture;
        public ShotRuleTests(GameFixture fixture) { this.fixture = fixture; }

        /// <summary>
        /// A 400 by 400 rectangle at the origin serves as the shooter every shot is fired from.
        /// </summary>
        static readonly Rectangle Shooter = new Rectangle(0, 0, 400, 400);

        // The loading constructor loads the sheet and sounds of the shot it names, ready to fire.
        [Fact]
        public void LoadingConstructorLoadsTheNamedShot()
        {
            fixture.Run(game =>
            {
                ContentManager content = Game1.content;
                // This constructor loads the shot named "fireball", so Fire can make it live
                // without a separate LoadTextures call.
                projectile shot = new projectile(Game1.graphics.GraphicsDevice, ref content, 2, "fireball");
                shot.Fire(Shooter, 2, true, false, false);
                Assert.Equal(projectile.paction.live, shot.projectile_state);
                shot.DestroyProjectile();
            });
        }

        // Two beams each draw their own sheet, whichever loaded last.
        [Fact]
        public void EachBeamDrawsItsOwnSheet()
        {
            fixture.Run(game =>
            {
                game.Title();
                ContentManager content = Game1.content;
                beam first = new beam("beam", 2, 4, 15, 0, 100, ProjectileType.fireball, 0);
                beam second = new beam("cone", 2, 4, 15, 0, 100, ProjectileType.fireball, 1);
                first.LoadTextures(Game1.graphics.GraphicsDevice, ref content);
                // "cone" loads after "beam", so the check shows that the first beam does not draw
                // with the sheet loaded last.
                second.LoadTextures(Game1.graphics.GraphicsDevice, ref content);
                first.Fire(Shooter, 2, true, false, false);
                first.Draw(null);
                Assert.Same(content.Load<Texture2D>(gobjects.fx_path + "beam\\textures\\beam"), Game1.sFX.Texture);
            });
        }

        // A stickball is drawn on its hit box, flying either way.
        [Fact]
        public void StickballIsDrawnOnItsHitBox()
        {
            fixture.Run(game =>
            {
                game.Title();
                ContentManager content = Game1.content;
                GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));
                foreach (bool right in new[] { true, false })
                {
                    stickball ball = new stickball("stickball", 2, 0, 2, 0, 800, ProjectileType.fireball, 0);
                    ball.LoadTextures(Game1.graphics.GraphicsDevice, ref content);
                    // Each direction gets a new ball, which is updated once over 16 ms before it
                    // is drawn.
                    ball.Fire(Shooter, .1f, right, false, false);
                    ball.Update(ref frame);
                    ball.Draw(null);
                    float middle = (ball.bb.Min.X + ball.bb.Max.X) / 2;
                    // Draw places the effect's world translation within 1 unit of the x centre of
                    // the ball's hit box.
                    Assert.InRange(Game1.sFX.World.Translation.X, middle - 1, middle + 1);
                    ball.DestroyProjectile();
                }
            });
        }
    }

    public class QuadRuleTests
    {
        // The signed area of a triangle seen from the quad's normal (+Z).
        static float Area(Vector3 a, Vector3 b, Vector3 c)
        {
            // Half the z part of the cross product of two edges. It is positive when a, b, c turn
            // counterclockwise seen from +Z. For example, (0,0), (1,0), (0,1) gives (1·1 − 0·0) /
            // 2 = 0.5.
            return ((b.X - a.X) * (c.Y - a.Y) - (c.X - a.X) * (b.Y - a.Y)) / 2;
        }

        static bool Inside(Vector3 p, Vector3 a, Vector3 b, Vector3 c)
        {
            float parts = Math.Abs(Area(p, a, b)) + Math.Abs(Area(p, b, c)) + Math.Abs(Area(p, c, a));
            // p is inside, or on an edge, when the three triangles it forms with the corners add
            // up to the whole area, allowing 1e-4 for rounding.
            return Math.Abs(parts - Math.Abs(Area(a, b, c))) < 1e-4f;
        }

        [Fact]
        public void IndexesCoverTheWholeQuadAsAListAndAsAStrip()
        {
            // A quad centred on the origin, facing +Z, 4 wide and 2 high, so it spans x −2 to 2
            // and y −1 to 1.
            Quad q = new Quad(Vector3.Zero, Vector3.Backward, Vector3.Up, 4, 2);
            Vector3[] v = Array.ConvertAll(q.Vertices, x => x.Position);
            int[] i = q.Indexes;
            // The list's two triangles, then the strip's two (its second is wound the other way round).
            int[][] list = { new[] { i[0], i[1], i[2] }, new[] { i[3], i[4], i[5] } };
            int[][] strip = { new[] { i[0], i[1], i[2] }, new[] { i[2], i[1], i[3] } };
            // Both triangles of each reading must share the first triangle's winding, or one of
            // them would face away.
            float winding = Math.Sign(Area(v[i[0]], v[i[1]], v[i[2]]));
            foreach (int[][] draw in new[] { list, strip })
            {
                foreach (int[] t in draw)
                    Assert.Equal(winding, Math.Sign(Area(v[t[0]], v[t[1]], v[t[2]])));
                // A grid of points just inside the quad's edges must each fall in some triangle,
                // so neither reading leaves a gap.
                for (float x = -1.9f; x < 2; x += .25f)
                    for (float y = -.9f; y < 1; y += .25f)
                        Assert.Contains(draw, t => Inside(new Vector3(x, y, 0), v[t[0]], v[t[1]], v[t[2]]));
            }
        }
    }
}
