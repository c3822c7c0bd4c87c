/*
 * Tests slot 7, where Start goes to gameState 106 and play in 101 follows within 220 frames.
 * AliensAway sends every alien to (176, 104), the point the shot test treats as their spawn, so a
 * test can act without contact. The tests drive Jack with stick and triggers, place crates, lasers
 * and aliens on the game thread, and check score, wave and lives.
 */
using Microsoft.Xna.Framework;
using _ellaVio;
using VirtualPad;
using Xunit;

namespace ellaVio.Tests
{
    [Collection("game")]
    public class JetPackJackTests
    {
        readonly GameFixture fx;

        public JetPackJackTests(GameFixture fx)
        {
            this.fx = fx;
            fx.ToSelect();
            fx.Launch(7);
            fx.Press("Start");
            Assert.Equal(106, fx.Get<int>("gameState"));
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 101, 220));
            fx.Frames(2);
        }

        GameObject Jack => fx.Get<GameObject>("player");
        GameObject[] Aliens => fx.Value<GameObject[]>("enemies");

        void AliensAway()
        {
            // Runs as one step, so every alien moves before the next frame updates.
            fx.Do(() => { foreach (GameObject a in Aliens) a.position = new Vector2(176, 104); });
        }

        [Fact]
        public void JackWalksFliesFiresAndDeliversTheCrate()
        {
            GameObject jack = Jack;
            AliensAway();
            // counter1 starts at 1 and must be 2 after walking right; LeftX at 1 for five frames
            // must raise X.
            Assert.Equal(1, jack.counter1);
            float x = jack.position.X;
            Pads.Axis(1, "LeftX", 1);
            fx.Frames(5);
            Pads.Axis(1, "LeftX", 0);
            Assert.True(jack.position.X > x);
            Assert.Equal(2, jack.counter1);

            float y = jack.position.Y;
            // LeftTrigger held for five frames must lift Jack more than 10.
            Pads.Axis(1, "LeftTrigger", 1);
            fx.Frames(5);
            Pads.Axis(1, "LeftTrigger", 0);
            Assert.True(jack.position.Y < y - 10);

            Pads.Axis(1, "RightTrigger", 1);
            fx.Frames(3);
            Pads.Axis(1, "RightTrigger", 0);
            // A laser fired while facing right must travel at X velocity 7.
            Assert.Contains(fx.Value<GameObject[]>("pBullet"), b => b.alive && b.velocity.X == 7);

            // The cave: the right wall, the teleporter, Jack facing right, the status strip.
            AliensAway();
            // Jack at rest at (600, 584) with the aliens away gives a fixed frame for the colour
            // checks; (616, 600) is 16 into him.
            fx.Do(() => { jack.position = new Vector2(600, 584); jack.velocity = Vector2.Zero; });
            Assert.Equal(new Color(140, 110, 90), fx.Pixel(1130, 300));
            Assert.Equal(new Color(70, 70, 90), fx.Pixel(370, 640));
            Assert.Equal(new Color(90, 190, 240), fx.Pixel(616, 600));

            GameObject crate = fx.Value<GameObject[]>("collectables")[1];
            // The crate on Jack must set counter3 to 2 within two frames; moving him to x 1060
            // must then bring 106 within 3 frames, a score of 50 and wave 2.
            fx.Do(() => crate.position = jack.position);
            fx.Frames(2);
            Assert.Equal(2, jack.counter3);
            fx.Do(() => jack.position = new Vector2(1060, 584));
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 106, 3));
            Assert.Equal(50, fx.Get<int>("score"));
            Assert.Equal(2, fx.Get<int>("wave"));
        }

        [Fact]
        public void AlienTouchingJackCostsALife()
        {
            GameObject jack = Jack;
            // Alien 1 on Jack must bring 104 within 3 frames and leave 2 lives, then 101 within
            // 110 with Jack alive two frames later.
            fx.Do(() => Aliens[1].position = jack.position);
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 104, 3));
            Assert.Equal(2, fx.Get<int>("lives"));
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 101, 110));
            fx.Frames(2);
            Assert.True(jack.alive);
        }

        [Fact]
        public void ShotAlienGoesBackToItsSpawnAndScores()
        {
            GameObject jack = Jack;
            GameObject alien = Aliens[1];
            GameObject laser = fx.Value<GameObject[]>("pBullet")[0];
            fx.Do(() =>
            {
                // Alien and laser overlap at rest, the laser 10 right of and 10 below the alien.
                alien.position = new Vector2(600, 300);
                alien.velocity = Vector2.Zero;
                laser.alive = true;
                laser.velocity = Vector2.Zero;
                laser.position = new Vector2(610, 310);
            });
            // One frame later: the laser is spent, the alien one step from its spawn point.
            Assert.True(fx.Read(() => !laser.alive && Vector2.Distance(new Vector2(176, 104), alien.position) < 8));
            // Killing the alien must leave the score at exactly 10.
            Assert.Equal(10, fx.Get<int>("score"));
        }

        [Fact]
        public void LastLifeEndsInGameOver()
        {
            GameObject jack = Jack;
            fx.Do(() =>
            {
                // With one life left, the same contact must reach 102 within 110 frames and the
                // title, 100, within 210.
                fx.Set("lives", 1);
                Aliens[1].position = jack.position;
            });
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 102, 110));
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 100, 210));
        }
    }
}
