/*
 * Tests slot 5, a grid game whose state is the cell array, scanned by the tests over 26 by 19
 * entries, with worms in enemies whose positions are grid coordinates. The constructor only
 * launches, so each test picks its mode: Start for single play, X for the join screen. Step waits
 * for worm 0 to move, which lines pad input and assertions up with grid steps rather than frames.
 */
using Microsoft.Xna.Framework;
using _ellaVio;
using VirtualPad;
using Xunit;

namespace ellaVio.Tests
{
    [Collection("game")]
    public class GreedyWormTests
    {
        readonly GameFixture fx;

        public GreedyWormTests(GameFixture fx)
        {
            this.fx = fx;
            fx.ToSelect();
            fx.Launch(5);
        }

        GameObject Worm(int i) => fx.Value<GameObject[]>("enemies")[i];

        // Runs until the grid steps (once every leftToKill frames).
        void Step()
        {
            // Up to 30 frames; the assertion fails if worm 0 has not moved in that time.
            Vector2 at = Worm(0).position;
            Assert.True(fx.Until(() => Worm(0).position != at, 30));
        }

        [Fact]
        public void SinglePlayerWormTurnsAndEatsACupcake()
        {
            fx.Press("Start");
            Assert.Equal(1, fx.Get<int>("matchType"));
            Assert.Equal(101, fx.Get<int>("gameState"));
            GameObject worm = Worm(0);
            Step();
            // Down is held across one grid step; counter1 must then be 3, and the next step must
            // move the head to Y + 1.
            Pads.Hold(1, "DPadDown");
            Step();
            Pads.Release(1, "DPadDown");
            Assert.Equal(3, worm.counter1);
            Vector2 at = worm.position;
            Step();
            Assert.Equal(at + new Vector2(0, 1), worm.position);

            int length = worm.counter5;
            int score = fx.Get<int>("score");
            fx.Do(() =>
            {
                // Every cell holding 2 is cleared and one 2 set directly below the head, with
                // bonusPresent true, so the next step eats exactly that cell: counter5 grows by 1
                // and score by at least 10.
                int[,] cell = fx.Value<int[,]>("cell");
                for (int x = 0; x < 26; x++)
                    for (int y = 0; y < 19; y++)
                        if (cell[x, y] == 2) cell[x, y] = 0;
                fx.Set("bonusPresent", true);
                cell[(int)worm.position.X, (int)worm.position.Y + 1] = 2;
            });
            Step();
            Assert.Equal(length + 1, worm.counter5);
            Assert.True(fx.Get<int>("score") >= score + 10);

            // The grid: a wall cell, the yellow head of worm 1, the score panel.
            Assert.Equal(new Color(150, 110, 70), fx.Pixel(140, 80));
            Assert.Equal(new Color(70, 70, 90), fx.Pixel(1100, 600));
            Vector2 head = fx.Read(() => worm.position);
            // Cells are 32 pixels wide from an origin at (128, 72), cell 1 sitting at that origin,
            // and 16 more reaches the centre; a head at (5, 3) is sampled at (272, 152).
            Color headColour = fx.Pixel(128 + ((int)head.X - 1) * 32 + 16, 72 + ((int)head.Y - 1) * 32 + 16);
            Assert.Equal(new Color(200, 200, 0), headColour);
        }

        [Fact]
        public void XOnTheTitleOpensTheJoinScreen()
        {
            // X on the title must set matchType 3 and gameState 107.
            fx.Press("X");
            Assert.Equal(3, fx.Get<int>("matchType"));
            Assert.Equal(107, fx.Get<int>("gameState"));
        }
    
        [Fact]
        public void JoinScreenSecondPadJoinsStartsOnYAndDrivesItsOwnWorm()
        {
            fx.Press("X");
            // A on pad 2 must count two players and set gNum[2] to 2; after Y, enemies[1] must be
            // driven by a pad and enemies[2] by the cpu.
            fx.Press("A", 2);
            Assert.Equal(2, fx.Get<int>("numPlayers"));
            Assert.Equal(2, fx.Get<int[]>("gNum")[2]);
            fx.Press("Y");
            Assert.Equal(101, fx.Get<int>("gameState"));
            Assert.False(Worm(1).cpu);
            Assert.True(Worm(2).cpu);

            // Worm 2 (enemies[1]) starts at (24,17) heading left; pad 2 turns it up.
            Pads.Hold(2, "DPadUp");
            // Two steps cover the turn, after which worm 1's counter1 and direction[1] must both
            // be 1.
            Step();
            Step();
            Pads.Release(2, "DPadUp");
            Assert.Equal(1, Worm(1).counter1);
            Assert.Equal(1, fx.Get<int[]>("direction")[1]);
        }

        [Fact]
        public void CrashingIntoAnotherWormsTrailScoresForItsOwnerInTimedPlay()
        {
            fx.Press("X");
            fx.Press("Y");
            GameObject worm = Worm(0);
            int[,] cell = fx.Value<int[,]>("cell");
            Vector2 at = worm.position;
            int owner = Worm(1).counter6;
            // A 20 one cell right of worm 0 must, within 30 frames, add 10 to worm 1's counter6
            // while worm 0 stays put with counter6 at 0.
            fx.Do(() => cell[(int)at.X + 1, (int)at.Y] = 20);
            Assert.True(fx.Until(() => Worm(1).counter6 == owner + 10, 30));
            Assert.Equal(at, worm.position);
            Assert.Equal(0, worm.counter6);
        }

        [Fact]
        public void TimedPlayEndsWhenTheClockRunsOut()
        {
            fx.Press("X");
            fx.Press("Y");
            // Zero seconds must reach 102 within 70 frames and then the title, 100, within 260.
            fx.Do(() => fx.Set("secondsLeft", 0));
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 102, 70));
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 100, 260));
        }
    }
}
