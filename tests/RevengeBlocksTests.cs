/*
 * Plays the brick game launched as number 10, with a bat, balls taken from pBullet and bricks
 * whose colour and counter5 decide what a hit does. The constructor waits through the level screen
 * (state 106) into play (state 101). BallAt and GreenBrickUnderFire set up a hit on the lowest
 * live brick, which tests use to break a red brick, end a level with a green one and count down a
 * blue one. Other tests check lives lost to lasers and falling bricks, play past wave 20 with
 * trial mode off, and the extra-life threshold.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using _ellaVio;
using VirtualPad;
using Xunit;

namespace ellaVio.Tests
{
    [Collection("game")]
    public class RevengeBlocksTests
    {
        readonly GameFixture fx;

        public RevengeBlocksTests(GameFixture fx)
        {
            this.fx = fx;
            fx.ToSelect();
            fx.Launch(10);
            fx.Press("Start");
            // After Start the level screen (state 106) is shown; play must begin within 220, and 5
            // more frames pass before a test runs.
            Assert.Equal(106, fx.Get<int>("gameState"));
            // The level screen lists the brick types over the banner.
            Assert.Equal(Color.Red, fx.Pixel(200, 370));
            Assert.Equal(Color.Green, fx.Pixel(200, 400));
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 101, 220));
            fx.Frames(5);
        }

        GameObject Bat => fx.Get<GameObject>("player");
        GameObject[] Bricks => fx.Value<GameObject[]>("bricks");

        // A ball just below the given brick, moving up into it.
        void BallAt(GameObject brick)
        {
            // pBullet[50] is the ball slot these tests use; it is placed 24 right of the brick's
            // position and 30 below, moving up 4 per frame, and callers allow 5 for it to hit.
            GameObject ball = fx.Value<GameObject[]>("pBullet")[50];
            ball.alive = true;
            ball.position = brick.position + new Vector2(24, 30);
            ball.velocity = new Vector2(0, -4);
        }

        // The lowest live brick turned green, with a ball about to hit it.
        void GreenBrickUnderFire()
        {
            // The live brick with the greatest Y is lowest on screen, so a ball coming up from
            // below meets it before any other; counter5 of 1 leaves it one hit.
            GameObject brick = Bricks.Where(b => b.alive).OrderByDescending(b => b.position.Y).First();
            brick.col = Color.Green;
            brick.counter5 = 1;
            BallAt(brick);
        }

        [Fact]
        public void BatMovesBallsBreakBricksAndHitsCostLives()
        {
            GameObject bat = Bat;
            Assert.Contains(fx.Value<GameObject[]>("pBullet"), b => b.alive);
            // At least 56 bricks are expected at the start, and 5 frames of the stick at -1 must
            // move the bat more than 30 pixels left.
            Assert.True(fx.Read(() => Bricks.Count(b => b.alive)) >= 56);
            float x = bat.position.X;
            Pads.Axis(1, "LeftX", -1);
            fx.Frames(5);
            Pads.Axis(1, "LeftX", 0);
            Assert.True(bat.position.X < x - 30);

            GameObject brick = null;
            int score = 0, target = 0;
            fx.Do(() =>
            {
                // Score and leftToKill are read in the same Do as the setup, so the later checks
                // compare with values taken just before the hit.
                brick = Bricks.Where(b => b.alive).OrderByDescending(b => b.position.Y).First();
                brick.col = Color.Red;
                brick.counter5 = 1;
                BallAt(brick);
                score = fx.Value<int>("score");
                target = fx.Value<int>("leftToKill");
            });
            // A broken brick's slot is refilled into the top row in the same frame.
            Assert.True(fx.Until(() => fx.Value<int>("leftToKill") == target - 1, 5));
            // The score check is at least 10, not exactly 10, because the ball already in play can
            // score as well.
            Assert.True(fx.Get<int>("score") >= score + 10);

            // The scene: the side wall, the status bar, a red brick, the yellow bat.
            Assert.Equal(new Color(150, 110, 70), fx.Pixel(140, 400));
            Assert.Equal(new Color(70, 70, 90), fx.Pixel(1100, 90));
            // A red brick with velocity.Y of 0 is chosen, so its position, read once, still
            // matches what is drawn when the pixel is taken.
            GameObject red = fx.Read(() => Bricks.First(b => b.alive && b.col == Color.Red && b.velocity.Y == 0));
            Vector2 at = fx.Read(() => red.position);
            Assert.Equal(Color.Red, fx.Pixel((int)at.X + 32, (int)at.Y + 16));
            Assert.Equal(Color.Yellow, fx.Pixel((int)bat.position.X + 48, 640));

            int lives = fx.Get<int>("lives");
            fx.Do(() =>
            {
                // A still enemy bullet in eBullet[99], placed on the bat, must cost a life within
                // 3, and play must resume within 40.
                GameObject laser = fx.Value<GameObject[]>("eBullet")[99];
                laser.alive = true;
                laser.velocity = Vector2.Zero;
                laser.position = bat.position + new Vector2(40, 0);
            });
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 104, 3));
            Assert.Equal(lives - 1, fx.Get<int>("lives"));
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 101, 40));

            fx.Frames(5);
            fx.Do(() =>
            {
                // A live brick with its velocity cleared and placed on the bat must cost a second
                // life the same way.
                GameObject diver = Bricks.First(b => b.alive);
                diver.velocity = Vector2.Zero;
                diver.position = bat.position + new Vector2(10, 0);
            });
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 104, 3));
            Assert.Equal(lives - 2, fx.Get<int>("lives"));
        }

        [Fact]
        public void GreenBrickEndsTheLevel()
        {
            // Breaking a green brick must lead back to the level screen (state 106) within 5 and
            // to wave 2.
            fx.Do(GreenBrickUnderFire);
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 106, 5));
            Assert.Equal(2, fx.Get<int>("wave"));
        }

        [Fact]
        public void BoughtGamePlaysOnPastWaveTwenty()
        {
            // Trial mode is turned off only for this test and set back in finally, because other
            // tests, such as the poker trial test, need it on.
            Guide.IsTrialMode = false;
            try
            {
                fx.Do(() =>
                {
                    // From wave 20, a green brick still leads through the level screen back to
                    // play, and after 60 frames of play the wave must be 21.
                    fx.Set("wave", 20);
                    GreenBrickUnderFire();
                });
                Assert.True(fx.Until(() => fx.Value<int>("gameState") == 106, 5));
                Assert.True(fx.Until(() => fx.Value<int>("gameState") == 101, 260));
                fx.Frames(60);
                Assert.Equal(21, fx.Get<int>("wave"));
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        [Fact]
        public void BlueBrickTakesFiveHits()
        {
            GameObject brick = null;
            int target = 0;
            fx.Do(() =>
            {
                brick = Bricks.Where(b => b.alive).OrderByDescending(b => b.position.Y).First();
                // A blue brick is given 5 hits and leftToCome is set to 1000; every ball is
                // removed, so only the ball BallAt places can hit the brick.
                brick.col = Color.Blue;
                brick.counter5 = 5;
                fx.Set("leftToCome", 1000);
                foreach (GameObject ball in fx.Value<GameObject[]>("pBullet")) ball.alive = false;
                target = fx.Value<int>("leftToKill");
            });
            // Hits 1 to 4 must take counter5 from 5 down to 1 without changing leftToKill; the
            // fifth hit must remove the brick and drop leftToKill by one.
            for (int hit = 1; hit < 5; hit++)
            {
                fx.Do(() => BallAt(brick));
                Assert.True(fx.Until(() => brick.counter5 == 5 - hit, 5));
                Assert.Equal(target, fx.Get<int>("leftToKill"));
            }
            fx.Do(() => BallAt(brick));
            Assert.True(fx.Until(() => fx.Value<int>("leftToKill") == target - 1, 5));
        }

        [Fact]
        public void ExtraLifeAtTheThresholdWhichThenDoubles()
        {
            int lives = fx.Get<int>("lives");
            // A score of 10000 must give one more life and raise counter[4] to 20000, double the
            // first threshold.
            fx.Do(() => fx.Set("score", 10000));
            Assert.Equal(lives + 1, fx.Get<int>("lives"));
            Assert.Equal(20000, fx.Get<int[]>("counter")[4]);
        }
    }
}
