/*
 * Drives the bean maze through virtual pad 1 and checks the results in the game's own fields and
 * pixels, with worked cell maths taken from updateAllYourBeans, updateBlobWay and beanSpot. Each
 * test's constructor launches level one and waits for its state to change. The tests then clear
 * the blobs with NoBlobs where they would interfere, and place beans, blobs or the gas cloud by
 * hand inside fx.Do. Pad input goes in through Pads.Hold and Pads.Release around counted frames.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using _ellaVio;
using VirtualPad;
using Xunit;

namespace ellaVio.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so they can share the one game
    /// fixture without overlapping.
    /// </summary>
    [Collection("game")]
    public class AllYourBeansTests
    {
        readonly GameFixture fx;

        public AllYourBeansTests(GameFixture fx)
        {
            this.fx = fx;
            fx.ToSelect();
            fx.Launch(1);
            fx.Press("Start");
            Assert.Equal((106, 1, 1), fx.Read(() => (fx.Value<int>("gameState"), fx.Value<int>("wave"), fx.Value<int>("levelCycle"))));
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 101, 320));
        }

        GameObject Billy => fx.Get<GameObject>("player");
        GameObject Blob(int i) => fx.Value<GameObject[]>("enemies")[i];
        GameObject[] Beans => fx.Value<GameObject[]>("pBullet");

        // Blobs out of the way: dead until a test places one.
        void NoBlobs()
        {
            fx.Do(() => { foreach (GameObject b in fx.Value<GameObject[]>("enemies")) b.alive = false; });
        }

        /// <summary>
        /// D-pad input is read each frame, and the pad is held for a frame count. The four frames
        /// after release let a move of 8 px a frame finish on a cell.
        /// </summary>
        void Hold(string button, int frames)
        {
            Pads.Hold(1, button);
            fx.Frames(frames);
            Pads.Release(1, button);
            fx.Frames(4);
        }

        [Fact]
        public void BillyWalksOpenCellsNeverWallsEatsBeansAndZooms()
        {
            NoBlobs();
            GameObject billy = Billy;
            // (868,588) is cell (24,17): (868-128)/32+1 = 24 and (588-72)/32+1 = 17, and both
            // offsets from corner+4 divide by 32, so Billy is on a cell.
            Assert.Equal(new Vector2(868, 588), billy.position);
            // Cell (25,17) on his right is wall, (23,17) on his left is open.
            Hold("DPadRight", 10);
            // The look-ahead is (868,588)+(32,0) = (900,588), which is cell 25, a wall, so his
            // velocity stays zero.
            Assert.Equal(new Vector2(868, 588), billy.position);
            Hold("DPadLeft", 4);
            // Four frames at 8 px make one 32 px cell: 868 becomes 836.
            Assert.Equal(new Vector2(836, 588), billy.position);

            GameObject bean = null;
            int score = 0;
            fx.Do(() =>
            {
                // Only this bean on his row, so no bean placed at random is eaten with it.
                foreach (GameObject other in Beans.Where(b => b.position.Y == billy.position.Y + 7)) other.alive = false;
                bean = Beans.First(b => b.alive);
                // The bean sits one step left of Billy at (808,595), where his next move along the
                // row reaches it.
                bean.position = billy.position + new Vector2(-28, 7);
                score = fx.Value<int>("score");
            });
            Hold("DPadLeft", 4);
            Assert.False(bean.alive);
            Assert.Equal(score + 10, fx.Get<int>("score"));

            // Plain view: the wall at the top-left corner, the panel; Billy at his place.
            Vector2 at = fx.Read(() => billy.position);
            Assert.Equal(new Color(70, 70, 160), fx.Pixel(140, 80));
            Assert.Equal(new Color(70, 70, 90), fx.Pixel(1100, 600));
            Color man = fx.Pixel((int)at.X + 12, (int)at.Y + 12);
            // Either colour is accepted because counter5, which flips each time Billy stops on a
            // cell, picks between his two textures.
            Assert.True(man == new Color(120, 230, 120) || man == new Color(90, 200, 90));

            fx.Press("Y");
            Assert.Equal(2, fx.Get<int>("viewType"));
            // Zoomed: Billy, twice as big, sits at the centre of the maze area.
            man = fx.Pixel(528 + 20, 360 + 20);
            Assert.True(man == new Color(120, 230, 120) || man == new Color(90, 200, 90));
            fx.Press("Y");
            Assert.Equal(1, fx.Get<int>("viewType"));
        }

        [Fact]
        public void BeanGasBlowsABlobBackToItsStart()
        {
            NoBlobs();
            GameObject billy = Billy;
            fx.Press("A");
            GameObject cloud = fx.Value<GameObject[]>("collectables")[0];
            Assert.True(cloud.alive);
            // The cloud goes on the corner of Billy's cell, and Billy stands at corner+4.
            Assert.Equal(billy.position - new Vector2(4, 4), cloud.position);
            GameObject blob = Blob(1);
            fx.Do(() =>
            {
                blob.alive = true;
                blob.position = cloud.position - new Vector2(0, 32);
                blob.destination = cloud.position;
                blob.velocity = new Vector2(4, 4);
            });
            fx.Frames(2);
            // (160,104) is the corner of cell (2,2). On the frame after the reset, updateBlobWay
            // gives the blob a new destination, and it moves at most 4 px on each axis.
            Assert.True(Vector2.Distance(new Vector2(160, 104), blob.position) <= 8);
            Assert.True(billy.alive);
        }

        [Fact]
        public void CaughtBillyComesBackWithALifeLessThenTheGameEnds()
        {
            GameObject billy = Billy;
            fx.Do(() =>
            {
                Blob(1).position = billy.position;
                Blob(1).destination = billy.position;
            });
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 104, 3));
            Assert.Equal(3, fx.Get<int>("lives"));
            // 110 frames covers the deathCounter of 100 that the caught branch sets.
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 101, 110));
            Assert.Equal((2, new Vector2(868, 588)), fx.Read(() => (fx.Value<int>("lives"), billy.position)));
            Assert.True(billy.alive);

            fx.Do(() =>
            {
                fx.Set("lives", 1);
                Blob(1).position = billy.position;
                Blob(1).destination = billy.position;
            });
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 102, 110));
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 100, 210));
        }

        [Fact]
        public void LastBeanEatenGoesToLevelTwoWithTheSecondMapAndTwoBlobs()
        {
            NoBlobs();
            GameObject billy = Billy;
            fx.Do(() =>
            {
                foreach (GameObject b in Beans) b.alive = false;
                Beans[1].alive = true;
                Beans[1].position = billy.position + new Vector2(4, 7);
            });
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 106, 3));
            // wave and levelCycle change on the same frame the last bean goes, but the map in cell
            // changes later, as the next two checks show.
            Assert.Equal((2, 2), fx.Read(() => (fx.Value<int>("wave"), fx.Value<int>("levelCycle"))));
            // Cell (3,5) is wall on the first map and open on the second.
            Assert.Equal(1, fx.Get<int[,]>("cell")[3, 5]);
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 101, 320));
            Assert.Equal(0, fx.Get<int[,]>("cell")[3, 5]);
            // The blob loop runs over enemies[1..wave], so level two has two blobs.
            Assert.True(Blob(1).alive && Blob(2).alive && !Blob(3).alive);
            Assert.Equal(40, fx.Read(() => Beans.Count(b => b.alive)));
        }

        [Fact]
        public void BlobsTakeOpenCellsAndTurnBackOnlyAtADeadEnd()
        {
            NoBlobs();
            GameObject blob = Blob(1);
            int[,] cell = fx.Value<int[,]>("cell");
            // At (2,2) the open ways are right and down; coming from the right it must go down.
            fx.Do(() =>
            {
                blob.position = new Vector2(160, 104);
                // counter1 4 means the blob last moved left, so back = (4+1)%4+1 = 2, right. That
                // leaves down (3) as the only way, and both the random pick and the
                // nearest-to-Billy pick return it.
                blob.counter1 = 4;
                fx.Game.updateBlobWay(blob);
            });
            Assert.Equal(3, blob.counter1);
            Assert.Equal(new Vector2(160, 136), blob.destination);
            // Walls on three sides make a dead end: back is the only way.
            fx.Do(() =>
            {
                // Walling cell (3,2) with counter1 1 gives back = (1+1)%4+1 = 3. With no other way
                // open, count is 0 and the dead-end branch picks back.
                cell[3, 2] = 1;
                blob.counter1 = 1;
                fx.Game.updateBlobWay(blob);
            });
            Assert.Equal(3, blob.counter1);
        }

        [Fact]
        public void GasWaitsOutItsCooldownAndLastsATwoSecondCloud()
        {
            NoBlobs();
            GameObject cloud = fx.Value<GameObject[]>("collectables")[0];
            fx.Press("A");
            Assert.True(cloud.alive);
            Assert.True(fx.Until(() => !cloud.alive, 125));
            // The cloud lasts 120 frames but counter4 starts at 300, so this press falls inside
            // the cooldown.
            fx.Press("A");
            Assert.False(cloud.alive);
            Assert.True(fx.Until(() => Billy.counter4 == 0, 200));
            fx.Press("A");
            Assert.True(cloud.alive);
        }
    }
}
