/*
 * Drives the game launched as number 8 through a GameFixture and checks its rules from outside:
 * ship movement under pad input, shooting and scoring, collisions that cost a life, pause and
 * exit, orb pickups and the end of a wave. The constructor brings every test to the same start:
 * the select screen, game 8 launched, Start pressed and state 101. It then empties the field, so
 * each test places its own enemies, bullets or orbs inside fx.Do. After that it steps frames with
 * Frames or Until and reads fields back by name.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using _ellaVio;
using VirtualPad;
using Xunit;

namespace ellaVio.Tests
{
    /// <summary>
    /// Sharing the "game" collection with the other test classes keeps xUnit from running them in
    /// parallel, which matters because they all drive the game through a GameFixture.
    /// </summary>
    [Collection("game")]
    public class LameInvadersTests
    {
        readonly GameFixture fx;

        public LameInvadersTests(GameFixture fx)
        {
            this.fx = fx;
            fx.ToSelect();
            fx.Launch(8);
            fx.Press("Start");
            // State 101 and gamePlaying 1 are checked here, so a failed start shows up in the
            // constructor rather than as an unclear failure inside a test.
            Assert.Equal(101, fx.Get<int>("gameState"));
            Assert.Equal(1, fx.Get<int>("gamePlaying"));
            // No new enemies, so each test places its own.
            fx.Do(() =>
            {
                fx.Set("leftToCome", 0);
                // Every enemy and enemy bullet is cleared as well, so the only live ones are those
                // a test sets up itself.
                foreach (GameObject e in fx.Value<GameObject[]>("enemies")) e.alive = false;
                foreach (GameObject b in fx.Value<GameObject[]>("eBullet")) b.alive = false;
            });
        }

        GameObject Player => fx.Get<GameObject>("player");

        [Fact]
        public void ShipMovesFiresScoresAndLosesALife()
        {
            // The ship is moved left with the pad and then up with the stick for 5 frames each;
            // only the direction is checked, and a LeftY of -1 is expected to make Y smaller.
            GameObject player = Player;
            Vector2 start = player.position;
            Pads.Hold(1, "DPadLeft");
            fx.Frames(5);
            Pads.Release(1, "DPadLeft");
            Assert.True(player.position.X < start.X);
            Pads.Axis(1, "LeftY", -1);
            fx.Frames(5);
            Pads.Axis(1, "LeftY", 0);
            Assert.True(player.position.Y < start.Y);

            // The first enemy slot is reused: counter4 is zeroed and the enemy is put 300 pixels
            // right of the ship and 10 down, in the path of a shot that moves right.
            GameObject enemy = fx.Value<GameObject[]>("enemies")[0];
            fx.Do(() =>
            {
                enemy.alive = true;
                enemy.counter4 = 0;
                enemy.position = player.position + new Vector2(300, 10);
            });
            fx.Press("A");
            Assert.Contains(fx.Value<GameObject[]>("pBullet"), b => b.alive && b.velocity.X > 0);
            // Until gets up to 60 for the shot to reach the enemy, and one kill is expected to
            // give exactly 10 points.
            Assert.True(fx.Until(() => !enemy.alive, 60));
            Assert.Equal(10, fx.Get<int>("score"));

            // The scene: starfield, status band and the ship.
            Assert.Equal(new Color(20, 20, 50), fx.Pixel(1140, 640));
            Assert.Equal(new Color(70, 70, 90), fx.Pixel(1100, 100));
            Assert.Equal(new Color(120, 200, 255), fx.Pixel((int)player.position.X + 36, (int)player.position.Y + 21));

            // Putting the enemy on the ship should give state 104 within 5 and then 101 again
            // within 60, with one life fewer.
            int lives = fx.Get<int>("lives");
            fx.Do(() =>
            {
                enemy.alive = true;
                enemy.position = player.position;
            });
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 104, 5));
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 101, 60));
            Assert.Equal(lives - 1, fx.Get<int>("lives"));
        }
    
        [Fact]
        public void TwoShotsOnOneEnemyKillItOnce()
        {
            GameObject enemy = fx.Value<GameObject[]>("enemies")[0];
            GameObject[] shots = fx.Value<GameObject[]>("pBullet");
            int left = fx.Get<int>("leftToKill");
            fx.Do(() =>
            {
                enemy.alive = true;
                enemy.position = new Vector2(800, 300);
                // Both shots sit still on the same enemy, so the check is that the second one adds
                // neither a second kill nor a second 10 points: leftToKill drops by 1 and the
                // score is 10, not 20.
                for (int i = 0; i < 2; i++)
                {
                    shots[i].alive = true;
                    shots[i].velocity = Vector2.Zero;
                    shots[i].position = enemy.position;
                }
            });
            fx.Frames(2);
            Assert.Equal(left - 1, fx.Get<int>("leftToKill"));
            Assert.Equal(10, fx.Get<int>("score"));
        }

        [Fact]
        public void PauseFreezesTheGameAndBackLeavesWithTheMusicStopped()
        {
            GameObject player = Player;
            // Music must be playing during play, so the Stopped check at the end shows that
            // leaving with Back stops it.
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            fx.Press("Start");
            Assert.True(fx.Get<bool>("paused"));
            Vector2 frozen = player.position;
            // While paused, 5 frames of DPadRight must leave the position exactly as it was.
            Pads.Hold(1, "DPadRight");
            fx.Frames(5);
            Pads.Release(1, "DPadRight");
            Assert.Equal(frozen, player.position);
            Assert.Equal(new Color(90, 90, 140), fx.Pixel(640, 360));

            fx.Press("Start");
            Assert.False(fx.Get<bool>("paused"));
            // Pausing a second time and then pressing Back must return to section 4 with paused
            // cleared.
            fx.Press("Start");
            fx.Press("Back");
            Assert.Equal(4, fx.Get<int>("theSection"));
            Assert.False(fx.Get<bool>("paused"));
            Assert.Equal(MediaState.Stopped, MediaPlayer.State);
        }

        [Fact]
        public void OrbPickupScoresAndShortensTheFireCooldown()
        {
            GameObject player = Player;
            GameObject orb = fx.Value<GameObject[]>("collectables")[0];
            fx.Do(() =>
            {
                orb.alive = true;
                orb.position = player.position;
            });
            // Two frames are enough for the pickup: the orb is gone, 50 points are added and
            // counter[4] reads 2.
            fx.Frames(2);
            Assert.False(orb.alive);
            Assert.Equal(50, fx.Get<int>("score"));
            Assert.Equal(2, fx.Get<int[]>("counter")[4]);
            // With counter[4] at 2 the cooldown is 27 - 2 * 2 = 23 frames, so after 3 frames
            // holding A one shot has gone and shootCount lies between 20 and 23.
            Pads.Hold(1, "A");
            fx.Frames(3);
            Pads.Release(1, "A");
            // 27 - 2 * counter[4] frames until the next shot.
            Assert.InRange(fx.Get<int>("shootCount"), 20, 23);
        }

        [Fact]
        public void LastLifeLostGoesToTheTitle()
        {
            GameObject player = Player;
            fx.Do(() =>
            {
                // With one life left, a still enemy bullet placed 20 pixels right of and below the
                // ship must end the game: state 100 within 60, with lives at 0.
                fx.Set("lives", 1);
                GameObject shot = fx.Value<GameObject[]>("eBullet")[0];
                shot.alive = true;
                shot.velocity = Vector2.Zero;
                shot.position = player.position + new Vector2(20, 20);
            });
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 100, 60));
            Assert.Equal(0, fx.Get<int>("lives"));
        }

        [Fact]
        public void WaveEndsWhenNothingIsLeftToComeOrKill()
        {
            // leftToCome is already 0 from the constructor, so zeroing leftToKill leaves nothing
            // to come or kill; two frames later wave 2 has begun with both counts reset to 20.
            fx.Do(() => fx.Set("leftToKill", 0));
            fx.Frames(2);
            Assert.Equal(2, fx.Get<int>("wave"));
            Assert.Equal(20, fx.Get<int>("leftToKill"));
            Assert.Equal(20, fx.Get<int>("leftToCome"));
        }
    }
}
