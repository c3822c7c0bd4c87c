/*
 * Tests slot 3 of the game select, where Start leads to gameState 107 and Y starts play in 101
 * with the ships that joined. Ships come from mPlayer, indexed from 1, and aliens from enemies;
 * StillAlien pins an alien so a collision comes only from where a test puts it. Each test edits
 * the game on its own thread with fx.Do, holds pad buttons for some frames and checks score,
 * counters and pixels.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using _ellaVio;
using VirtualPad;
using Xunit;

namespace ellaVio.Tests
{
    [Collection("game")]
    public class ETMDTests
    {
        readonly GameFixture fx;

        public ETMDTests(GameFixture fx)
        {
            this.fx = fx;
            fx.ToSelect();
            fx.Launch(3);
            fx.Press("Start");
            Assert.Equal(107, fx.Get<int>("gameState"));
        }

        GameObject Ship(int i) => fx.Value<GameObject[]>("mPlayer")[i];
        GameObject[] Aliens => fx.Value<GameObject[]>("enemies");

        // An alien that falls no further, so only the test's own moves count.
        void StillAlien(GameObject alien, Vector2 at)
        {
            // Sets all five fields on every call, so it also revives an alien that was shot
            // earlier in the same test.
            alien.alive = true;
            alien.brain = 1;
            alien.counter1 = 1;
            alien.velocity = Vector2.Zero;
            alien.position = at;
        }

        [Fact]
        public void TwoShipsFireShootAliensAndEarthFallsWhenAliensGetPast()
        {
            // Pad 2 presses A twice on the join screen; after Y, ships 1 and 2 must be alive and
            // ship 3 not.
            fx.Press("A", 2);
            fx.Press("Y");
            Assert.Equal(101, fx.Get<int>("gameState"));
            Assert.True(Ship(1).alive && Ship(2).alive && !Ship(3).alive);
            // Every alien dies and bankCount goes to -100000 before the test places its own alien.
            fx.Do(() => { foreach (GameObject a in Aliens) a.alive = false; fx.Set("bankCount", -100000); });

            // Holding DPadRight on pad 2 for five frames must move ship 2 more than 20 to the
            // right.
            float x = Ship(2).position.X;
            Pads.Hold(2, "DPadRight");
            fx.Frames(5);
            Pads.Release(2, "DPadRight");
            Assert.True(Ship(2).position.X > x + 20);

            GameObject alien = Aliens[0];
            // The alien sits 10 right of and 150 above ship 1; holding A for up to 30 frames must
            // kill it, add exactly 10 to the score and leave some bang alive.
            fx.Do(() => StillAlien(alien, Ship(1).position + new Vector2(10, -150)));
            int score = fx.Get<int>("score");
            Pads.Hold(1, "A");
            Assert.True(fx.Until(() => !alien.alive, 30));
            Pads.Release(1, "A");
            Assert.Equal(score + 10, fx.Get<int>("score"));
            Assert.Contains(fx.Value<GameObject[]>("bang"), b => b.alive);

            // The scene: the background, the side panel, ship 1 in yellow and ship 2 in blue.
            fx.Do(() =>
            {
                Ship(1).position = new Vector2(300, 500);
                Ship(2).position = new Vector2(600, 500);
            });
            Assert.Equal(new Color(15, 15, 35), fx.Pixel(700, 300));
            Assert.Equal(new Color(70, 70, 90), fx.Pixel(1100, 600));
            Assert.Equal(Color.Yellow, fx.Pixel(324, 524));
            Assert.Equal(Color.Blue, fx.Pixel(624, 524));

            fx.Do(() => StillAlien(alien, new Vector2(700, 659)));
            // The alien placed at y 659 must leave counter[1] and counter[2] at 99 and 5.
            Assert.Equal((99, 5), fx.Read(() => (fx.Value<int[]>("counter")[1], fx.Value<int[]>("counter")[2])));

            fx.Do(() =>
            {
                // With both counters zeroed and the alien placed again, gameState must reach 102
                // within 3 frames and then 100, the title screen, within 130.
                fx.Value<int[]>("counter")[1] = 0;
                fx.Value<int[]>("counter")[2] = 0;
                StillAlien(alien, new Vector2(700, 659));
            });
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 102, 3));
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 100, 130));
        }

        [Fact]
        public void PowerUpColourSetsTheWeaponAndAHitResetsIt()
        {
            fx.Press("Y");
            GameObject ship = Ship(1);
            GameObject powerUp = fx.Value<GameObject[]>("collectables")[0];
            fx.Do(() =>
            {
                powerUp.alive = true;
                // A green power-up on the ship must set counter2 and counter3 to 2 and 12; with A
                // then held three frames, at least two bullets must be live.
                powerUp.col = Color.Green;
                powerUp.position = ship.position;
            });
            Assert.Equal((2, 12), fx.Read(() => (ship.counter2, ship.counter3)));
            Pads.Hold(1, "A");
            fx.Frames(3);
            Pads.Release(1, "A");
            Assert.True(fx.Read(() => fx.Value<GameObject[]>("pBullet").Count(b => b.alive)) >= 2);

            // The last alien, pinned on the ship, must put counter2 and counter3 back to 1 and 15
            // and raise counter1 above 90.
            fx.Do(() => StillAlien(Aliens[199], ship.position));
            Assert.Equal((1, 15), fx.Read(() => (ship.counter2, ship.counter3)));
            Assert.True(ship.counter1 > 90);
        }
    }
}
