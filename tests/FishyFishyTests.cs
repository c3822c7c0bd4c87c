/*
 * Tests slot 4, where Start goes straight to play in gameState 101 and the constructor then kills
 * every enemy so no big fish interferes. Health lives in the lives field and drains as frames
 * pass; the tests pin fish with zero velocity on the player to trigger eating and bites, then read
 * lives, score and alive flags a frame later through Read.
 */
using Microsoft.Xna.Framework;
using _ellaVio;
using VirtualPad;
using Xunit;

namespace ellaVio.Tests
{
    [Collection("game")]
    public class FishyFishyTests
    {
        readonly GameFixture fx;

        public FishyFishyTests(GameFixture fx)
        {
            this.fx = fx;
            fx.ToSelect();
            fx.Launch(4);
            fx.Press("Start");
            Assert.Equal(101, fx.Get<int>("gameState"));
            // Runs on the game thread before any test frame, so each test starts with no enemy
            // alive.
            fx.Do(() => { foreach (GameObject f in fx.Value<GameObject[]>("enemies")) f.alive = false; });
        }

        GameObject Fish => fx.Get<GameObject>("player");

        [Fact]
        public void FishMovesEatsDrainsAndDiesWhenHealthRunsOut()
        {
            GameObject fish = Fish;
            Vector2 start = fish.position;
            // Both left-stick axes at 1 for five frames must move the fish right and down; they
            // return to 0 so the fish stops.
            Pads.Axis(1, "LeftX", 1);
            Pads.Axis(1, "LeftY", 1);
            fx.Frames(5);
            Pads.Axis(1, "LeftX", 0);
            Pads.Axis(1, "LeftY", 0);
            Assert.True(fish.position.X > start.X && fish.position.Y > start.Y);

            int health = fx.Get<int>("lives");
            // Ten idle frames must bring lives below the value read before them.
            fx.Frames(10);
            Assert.True(fx.Get<int>("lives") < health);

            GameObject small = fx.Value<GameObject[]>("collectables")[19];
            int score = 0;
            fx.Do(() =>
            {
                fx.Set("lives", 500);
                small.alive = true;
                small.velocity = Vector2.Zero;
                // The small fish goes 10 right and 10 below the player with no velocity, so they
                // overlap in the next frame; score is captured in the same step, so no frame
                // passes between capture and eating.
                small.position = fish.position + new Vector2(10, 10);
                score = fx.Value<int>("score");
            });
            // One frame: a point of health drained, 120 eaten; wave + 2 points, 100 a wave eaten.
            Assert.Equal((619, false, score + 3 + 100), fx.Read(() => (fx.Value<int>("lives"), small.alive, fx.Value<int>("score"))));

            // The scene: the sea, the status bar, the health bar, the yellow fish.
            fx.Do(() => fish.position = new Vector2(400, 400));
            // The fish was moved to (400, 400), so (430, 420) falls 30 and 20 into it.
            Assert.Equal(new Color(10, 40, 90), fx.Pixel(700, 300));
            Assert.Equal(new Color(70, 70, 90), fx.Pixel(700, 80));
            Assert.Equal(new Color(230, 60, 60), fx.Pixel(890, 100));
            Assert.Equal(new Color(255, 220, 60), fx.Pixel(430, 420));

            // Two points of health must end in gameState 104 within 5 frames with the fish dead,
            // then 100 within 70.
            fx.Do(() => fx.Set("lives", 2));
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 104, 5));
            Assert.False(fish.alive);
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 100, 70));
        }

        [Fact]
        public void BigFishBiteTakesFiftyAndHealthStopsAtAThousand()
        {
            GameObject fish = Fish;
            GameObject big = fx.Value<GameObject[]>("enemies")[0];
            GameObject small = fx.Value<GameObject[]>("collectables")[19];
            fx.Do(() =>
            {
                // 990 plus an eaten small fish must read as exactly 1000, so the gain stops at
                // that cap.
                fx.Set("lives", 990);
                small.alive = true;
                small.velocity = Vector2.Zero;
                small.position = fish.position;
            });
            Assert.Equal(1000, fx.Get<int>("lives"));
            fx.Do(() =>
            {
                big.alive = true;
                big.velocity = Vector2.Zero;
                // The big fish at rest on the player bites in the frame after this step.
                big.position = fish.position;
            });
            // Two frames of drain since the cap, and the bite.
            Assert.Equal(1000 - 2 - 50, fx.Get<int>("lives"));
        }

        [Fact]
        public void EveryThousandFramesAWaveAddsABigFish()
        {
            // counter[2] at 999 must, by the frame the Get reads in, raise wave to 2 and bring
            // enemies[3] alive.
            fx.Do(() => fx.Value<int[]>("counter")[2] = 999);
            Assert.Equal(2, fx.Get<int>("wave"));
            Assert.True(fx.Value<GameObject[]>("enemies")[3].alive);
        }
    }
}
