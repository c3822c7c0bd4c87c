/*
 * Tests slot 6: Start opens the join screen in gameState 107 and Y starts play in 101, with toilet
 * 1 on pad 1 and toilet 2 under cpu control. The tests move toilets in mPlayer directly on the
 * game thread, hold stick or buttons for a few frames, then check positions and counters.
 */
using Microsoft.Xna.Framework;
using _ellaVio;
using VirtualPad;
using Xunit;

namespace ellaVio.Tests
{
    [Collection("game")]
    public class HungryToiletTests
    {
        readonly GameFixture fx;

        public HungryToiletTests(GameFixture fx)
        {
            this.fx = fx;
            fx.ToSelect();
            fx.Launch(6);
            fx.Press("Start");
            Assert.Equal(107, fx.Get<int>("gameState"));
            fx.Press("Y");
            Assert.Equal(101, fx.Get<int>("gameState"));
        }

        GameObject Toilet(int i) => fx.Value<GameObject[]>("mPlayer")[i];

        [Fact]
        public void ToiletMovesJumpsDashesCatchesAndTimeRunsOut()
        {
            GameObject toilet = Toilet(1);
            Assert.False(toilet.cpu);
            Assert.True(Toilet(2).cpu);
            float x = toilet.position.X;
            Pads.Axis(1, "LeftX", 1);
            fx.Frames(5);
            Pads.Axis(1, "LeftX", 0);
            // Stick right for five frames must gain more than 20 in X; a press of A must then lift
            // the toilet above y 580.
            Assert.True(toilet.position.X > x + 20);

            fx.Press("A");
            Assert.True(toilet.position.Y < 580);

            // counter4 is set to -120 before X; after the press it must lie between 1 and 12.
            fx.Do(() => toilet.counter4 = -120);
            fx.Press("X");
            Assert.InRange(toilet.counter4, 1, 12);

            GameObject orange = fx.Value<GameObject[]>("eBullet")[99];
            int oranges = toilet.counter5;
            fx.Do(() =>
            {
                orange.alive = true;
                orange.velocity = Vector2.Zero;
                // eBullet[99], at rest 20 right of and 40 below the toilet's position, must add
                // one to counter5 within two frames.
                orange.position = toilet.position + new Vector2(20, 40);
            });
            fx.Frames(2);
            Assert.Equal(oranges + 1, toilet.counter5);

            // The scene: floor tiles, the status panel, toilet 1 in yellow.
            Assert.Equal(new Color(40, 60, 40), fx.Pixel(640, 300));
            Assert.Equal(new Color(70, 70, 90), fx.Pixel(370, 130));
            fx.Do(() =>
            {
                // Every other toilet goes to x 1000 so only toilet 1 can cover (160, 640), 32 and
                // 60 into it at (128, 580).
                for (int i = 1; i < 5; i++)
                    Toilet(i).position = new Vector2(1000, 580);
                toilet.position = new Vector2(128, 580);
                toilet.velocity = Vector2.Zero;
            });
            Assert.Equal(Color.Yellow, fx.Pixel(160, 640));

            // lives at 0 must end play in 102 within 60 frames, then reach 100 within 210.
            fx.Do(() => fx.Set("lives", 0));
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 102, 60));
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 100, 210));
        }

        [Fact]
        public void StompStunsTheToiletBelowAndBouncesTheOneAbove()
        {
            GameObject top = Toilet(1);
            GameObject below = Toilet(2);
            fx.Do(() =>
            {
                // Toilet 1 sits 20 above toilet 2 and falls at 5; one frame later the lower one's
                // counter6 must exceed 100 and the upper must be moving up.
                below.position = new Vector2(600, 580);
                top.position = new Vector2(600, 560);
                top.velocity = new Vector2(0, 5);
            });
            fx.Frames(1);
            Assert.True(below.counter6 > 100);
            Assert.True(top.velocity.Y < 0);
            float x = below.position.X;
            // Five more frames must leave the stunned toilet's X unchanged.
            fx.Frames(5);
            Assert.Equal(x, below.position.X);
        }
    }
}
