/*
 * Drives the desert race, slot 2 of the game select, through the shared fixture: each test returns
 * to the select screen, launches the race, presses Start and checks that gameState is 101 before
 * it acts. Tests then move cars, bullets and flags directly on the game thread with fx.Do, step
 * frames while pad axes are held, and assert on Game1 fields read back by reflection and on single
 * back-buffer pixels.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using _ellaVio;
using VirtualPad;
using Xunit;

namespace ellaVio.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so the constructor's ToSelect and Launch reset
    /// the one shared game before each test in this collection.
    /// </summary>
    [Collection("game")]
    public class DesertRaceTests
    {
        readonly GameFixture fx;

        public DesertRaceTests(GameFixture fx)
        {
            this.fx = fx;
            fx.ToSelect();
            fx.Launch(2);
            fx.Press("Start");
            Assert.Equal(101, fx.Get<int>("gameState"));
        }

        GameObject Player => fx.Get<GameObject>("player");
        GameObject[] Cars => fx.Value<GameObject[]>("enemies");
        /// <summary>
        /// Ammo is counter1 of collectables[6], read through Read so the value is taken on the game
        /// thread between frames.
        /// </summary>
        int Ammo => fx.Read(() => fx.Value<GameObject[]>("collectables")[6].counter1);

        [Fact]
        public void RaceStartsWithThreeCarsSpeedsUpFiresAndCountsDown()
        {
            Assert.Equal(3, fx.Read(() => Cars.Count(c => c.alive)));
            int time = fx.Get<int>("secondsLeft");
            // RightY held at -1 for 20 frames must raise theSpeed above 0.5; the axis goes back to
            // 0 so later steps don't keep accelerating.
            Pads.Axis(1, "RightY", -1);
            fx.Frames(20);
            Pads.Axis(1, "RightY", 0);
            Assert.True(fx.Get<float>("theSpeed") > 0.5f);

            int ammo = Ammo;
            // The trigger is held for three frames and released for three, and the assertion
            // expects exactly one unit of ammo spent, not one per held frame.
            Pads.Axis(1, "RightTrigger", 1);
            fx.Frames(3);
            Pads.Axis(1, "RightTrigger", 0);
            fx.Frames(3);
            Assert.Equal(ammo - 1, Ammo);
            Assert.Contains(fx.Value<GameObject[]>("pBullet"), b => b.alive);

            // With ammo at zero and every bullet cleared first, pulling the trigger again must
            // leave no live bullet at all.
            fx.Do(() => fx.Value<GameObject[]>("collectables")[6].counter1 = 0);
            fx.Do(() => { foreach (GameObject b in fx.Value<GameObject[]>("pBullet")) b.alive = false; });
            Pads.Axis(1, "RightTrigger", 1);
            fx.Frames(3);
            Pads.Axis(1, "RightTrigger", 0);
            Assert.DoesNotContain(fx.Value<GameObject[]>("pBullet"), b => b.alive);

            // Until checks once per frame, so the clock must drop below its earlier value within
            // at most 70 frames.
            Assert.True(fx.Until(() => fx.Value<int>("secondsLeft") < time, 70));

            // The scene: road, status panel, the player's white car.
            GameObject player = Player;
            // Pixel waits for the next Draw and reads one back-buffer texel, so each colour is
            // what that frame renders.
            Assert.Equal(new Color(90, 90, 90), fx.Pixel(400, 400));
            Assert.Equal(new Color(70, 70, 90), fx.Pixel(370, 130));
            // The player's white is sampled 18 pixels right of its position, at y 530.
            Assert.Equal(Color.White, fx.Pixel((int)player.position.X + 18, 530));
        }

        [Fact]
        public void CarsAreTintedByBrain()
        {
            fx.Do(() =>
            {
                // Zero speed and zero velocity keep the lone car where it is put, so (318, 230),
                // 18 and 30 pixels into a car at (300, 200), shows its tint for brain 2.
                fx.Set("theSpeed", 0f);
                foreach (GameObject c in Cars) c.alive = false;
                Cars[0].alive = true; Cars[0].brain = 2; Cars[0].position = new Vector2(300, 200); Cars[0].velocity = Vector2.Zero;
            });
            Assert.Equal(Color.Blue, fx.Pixel(318, 230));
        }

        [Fact]
        public void ExplosiveCarKillsOnContactAndBulletproofCarStopsShots()
        {
            GameObject player = Player;
            GameObject car = Cars[0];
            GameObject shot = fx.Value<GameObject[]>("pBullet")[0];
            fx.Do(() =>
            {
                car.brain = 2;
                // The car is set 200 above the player so only the shot, placed 10 and 20 into it
                // with no velocity, touches it; after two frames the shot must be gone and the
                // score unchanged.
                car.position = player.position - new Vector2(0, 200);
                shot.alive = true;
                shot.position = car.position + new Vector2(10, 20);
                shot.velocity = Vector2.Zero;
            });
            int score = fx.Get<int>("score");
            fx.Frames(2);
            Assert.False(shot.alive);
            Assert.Equal(score, fx.Get<int>("score"));

            fx.Do(() =>
            {
                // A brain 3 car on the player must bring gameState 104 within 3 frames with the
                // player dead, then 101 again within 70 with the player alive.
                car.brain = 3;
                car.position = player.position;
            });
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 104, 3));
            Assert.False(player.alive);
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 101, 70));
            Assert.True(player.alive);
        }

        [Fact]
        public void CheckpointFlagAddsTimeAndAWave()
        {
            GameObject player = Player;
            GameObject flag = fx.Value<GameObject[]>("collectables")[0];
            int time = fx.Get<int>("secondsLeft");
            // The flag on the player must, within two frames, raise wave to 2, add 29 or 30
            // seconds (the range allows one second to tick off), park the flag above Y -30000 and
            // bring cars[3] alive.
            fx.Do(() => flag.position = player.position);
            fx.Frames(2);
            Assert.Equal(2, fx.Get<int>("wave"));
            Assert.InRange(fx.Get<int>("secondsLeft"), time + 29, time + 30);
            Assert.True(flag.position.Y < -30000);
            Assert.True(Cars[3].alive);
        }

        [Fact]
        public void TimeUpEndsTheRace()
        {
            // With the clock at zero, gameState must reach 102 within 70 frames and the player
            // must be dead.
            fx.Do(() => fx.Set("secondsLeft", 0));
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 102, 70));
            Assert.False(Player.alive);
        }
    }
}
