using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _ellaVio
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Per-frame update for the bean maze. The maze is cell[1..25, 1..18] (1 wall, 0 open) and
        /// cell (i,k) has its top-left corner at (128 + 32(i-1), 72 + 32(k-1)). Billy moves 8 px a
        /// frame from cell to cell, the blobs 4 px; beans are pBullet, blobs enemies[1..wave] and
        /// the bean gas collectables[0]. The lost life itself is taken in updateLostLife.
        /// </summary>
        public void updateAllYourBeans()
        {
            oldGp = nowGp;
            nowGp = GamePad.GetState(up1);
            if (nowGp.Buttons.Start == ButtonState.Pressed && oldGp.Buttons.Start == ButtonState.Released)
            {
                paused = true;
            }
            // Y switches between the plain view (1) and the zoomed view (2).
            if (nowGp.Buttons.Y == ButtonState.Pressed && oldGp.Buttons.Y == ButtonState.Released)
            {
                viewType = 3 - viewType;
            }

            // aCounter runs 0..9 and picks the blobs' animation frame.
            aCounter++;
            if (aCounter > 9)
            {
                aCounter = 0;
            }

            // Wanted direction: 1 up, 2 right, 3 down, 4 left, 0 none.
            int wanted = 0;
            if (nowGp.DPad.Up == ButtonState.Pressed || nowGp.ThumbSticks.Left.Y > 0.3f) { wanted = 1; }
            if (nowGp.DPad.Down == ButtonState.Pressed || nowGp.ThumbSticks.Left.Y < -0.3f) { wanted = 3; }
            if (nowGp.DPad.Right == ButtonState.Pressed || nowGp.ThumbSticks.Left.X > 0.3f) { wanted = 2; }
            if (nowGp.DPad.Left == ButtonState.Pressed || nowGp.ThumbSticks.Left.X < -0.3f) { wanted = 4; }

            // On a cell (position = corner + 4) Billy turns toward an open cell or stops; between
            // cells he can only turn back.
            Vector2 step = beanStep(wanted) * 8;
            if ((player.position.X - 132) % 32 == 0 && (player.position.Y - 76) % 32 == 0)
            {
                if (player.velocity != Vector2.Zero)
                {
                    player.counter5 = 3 - player.counter5;
                }
                player.velocity = Vector2.Zero;
                Vector2 next = player.position + step * 4;
                if (wanted > 0 && cell[beanCellX(next.X), beanCellY(next.Y)] == 0)
                {
                    player.velocity = step;
                }
            }
            else if (wanted > 0 && step == -player.velocity)
            {
                player.velocity = step;
            }
            player.position += player.velocity;

            bool beansLeft = false;
            foreach (GameObject bean in pBullet)
            {
                if (bean.alive && bean.hitBox().Intersects(player.hitBox()))
                {
                    bean.alive = false;
                    score += 10;
                    PlaySFX(0);
                }
                if (bean.alive)
                {
                    beansLeft = true;
                }
            }

            // Bean gas: A lets one cloud out on Billy's cell, 300 frames apart; it lasts 120.
            if (player.counter4 > 0)
            {
                player.counter4--;
            }
            if (nowGp.Buttons.A == ButtonState.Pressed && oldGp.Buttons.A == ButtonState.Released && player.counter4 <= 0 && !collectables[0].alive)
            {
                collectables[0].alive = true;
                collectables[0].position = beanCorner(beanCellX(player.position.X), beanCellY(player.position.Y));
                collectables[0].counter1 = 0;
                player.counter4 = 300;
                PlaySFX(1);
            }
            if (collectables[0].alive)
            {
                collectables[0].counter1++;
                if (collectables[0].counter1 >= 120)
                {
                    collectables[0].alive = false;
                }
            }

            for (int i = 1; i <= wave; i++)
            {
                GameObject blob = enemies[i];
                if (!blob.alive)
                {
                    continue;
                }
                if (blob.destination == Vector2.Zero || blob.position == blob.destination)
                {
                    updateBlobWay(blob);
                }
                blob.position.X += MathHelper.Clamp(blob.destination.X - blob.position.X, -blob.velocity.X, blob.velocity.X);
                blob.position.Y += MathHelper.Clamp(blob.destination.Y - blob.position.Y, -blob.velocity.Y, blob.velocity.Y);

                // The gas blows a blob back to its start.
                if (collectables[0].alive && blob.hitBox().Intersects(collectables[0].hitBox()))
                {
                    blob.position = new Vector2(160, 104);
                    blob.velocity = new Vector2(4, 4);
                    blob.destination = new Vector2(0, 0);
                }
                if (player.alive && blob.hitBox().Intersects(player.hitBox()))
                {
                    player.alive = false;
                    deathCounter = 100;
                    PlaySFX(2);
                    vibrate(up1, 20, 1.0f);
                    gameState = GameRunning.GS_LOSTLIFE;
                }
            }

            if (!beansLeft)
            {
                wave++;
                levelCycle++;
                if (levelCycle > 6)
                {
                    levelCycle = 1;
                }
                NLcounter = 300;
                player.velocity = Vector2.Zero;
                gameState = GameRunning.GS_NEXTLEVEL;
            }
        }

        /// <summary>
        /// Picks a blob's next cell among the open neighbours, not straight back unless that is
        /// the only way: half the time the one nearest Billy, else any. counter1 keeps the way.
        /// </summary>
        public void updateBlobWay(GameObject blob)
        {
            int x = beanCellX(blob.position.X);
            int y = beanCellY(blob.position.Y);
            int back = 0;
            if (blob.counter1 >= 1 && blob.counter1 <= 4)
            {
                back = (blob.counter1 + 1) % 4 + 1;
            }
            int[] ways = new int[4];
            int count = 0;
            for (int way = 1; way < 5; way++)
            {
                Vector2 to = beanStep(way);
                if (cell[x + (int)to.X, y + (int)to.Y] == 0 && way != back)
                {
                    ways[count] = way;
                    count++;
                }
            }
            if (count == 0)
            {
                // A dead end: the only way is back.
                ways[0] = back;
                count = 1;
            }
            int pick = ways[random.Next(count)];
            if (random.Next(2) == 0)
            {
                Vector2 billy = new Vector2(beanCellX(player.position.X), beanCellY(player.position.Y));
                float best = float.MaxValue;
                for (int n = 0; n < count; n++)
                {
                    float dist = Vector2.DistanceSquared(new Vector2(x, y) + beanStep(ways[n]), billy);
                    if (dist < best)
                    {
                        best = dist;
                        pick = ways[n];
                    }
                }
            }
            blob.counter1 = pick;
            blob.destination = beanCorner(x, y) + beanStep(pick) * 32;
        }

        /// <summary>One cell's step in a direction: 1 up, 2 right, 3 down, 4 left; zero for none.</summary>
        public Vector2 beanStep(int way)
        {
            if (way == 1) { return new Vector2(0, -1); }
            if (way == 2) { return new Vector2(1, 0); }
            if (way == 3) { return new Vector2(0, 1); }
            if (way == 4) { return new Vector2(-1, 0); }
            return Vector2.Zero;
        }

        /// <summary>The top-left corner of maze cell (i,k).</summary>
        public Vector2 beanCorner(int i, int k)
        {
            return new Vector2(128 + (i - 1) * 32, 72 + (k - 1) * 32);
        }

        public int beanCellX(float x)
        {
            return (int)(x - 128) / 32 + 1;
        }

        public int beanCellY(float y)
        {
            return (int)(y - 72) / 32 + 1;
        }

        /// <summary>
        /// The maze, beans, gas, blobs and Billy, in the plain view or, with viewType 2, twice the
        /// size with the '_M' textures and centred on Billy; the side panel goes on top.
        /// </summary>
        public void drawAllYourBeans()
        {
            bool zoom = viewType == 2;
            Vector2 centre = player.position + new Vector2(12, 12);
            for (int i = 1; i < 26; i++)
            {
                for (int k = 1; k < 19; k++)
                {
                    Texture2D look = zoom ? tBank[6] : tile;
                    if (cell[i, k] == 1)
                    {
                        look = zoom ? tBank[3] : eBullet[1].sprite;
                    }
                    spriteBatch.Draw(look, beanSpot(beanCorner(i, k), zoom, centre), Color.White);
                }
            }
            int beansLeft = 0;
            foreach (GameObject bean in pBullet)
            {
                if (bean.alive)
                {
                    beansLeft++;
                    spriteBatch.Draw(zoom ? tBank[0] : bean.sprite, beanSpot(bean.position, zoom, centre), Color.White);
                }
            }
            if (collectables[0].alive)
            {
                spriteBatch.Draw(zoom ? tBank[7] : collectables[0].sprite, beanSpot(collectables[0].position, zoom, centre), Color.White);
            }
            for (int i = 1; i <= wave; i++)
            {
                if (enemies[i].alive)
                {
                    Texture2D look = zoom ? tBank[1] : enemies[i].sprite;
                    if (aCounter >= 5)
                    {
                        look = zoom ? tBank[2] : extraTex2;
                    }
                    spriteBatch.Draw(look, beanSpot(enemies[i].position, zoom, centre), Color.White);
                }
            }
            if (player.alive)
            {
                Texture2D look = zoom ? tBank[4] : player.sprite;
                if (player.counter5 == 2)
                {
                    look = zoom ? tBank[5] : extraTex1;
                }
                spriteBatch.Draw(look, beanSpot(player.position, zoom, centre), Color.White);
            }
            spriteBatch.Draw(sidePanel, new Vector2(928, 72), Color.White);
            spriteBatch.DrawString(font, "SCORE " + score, new Vector2(940, 90), Color.White);
            spriteBatch.DrawString(font, "LIVES " + lives, new Vector2(940, 115), Color.White);
            spriteBatch.DrawString(font, "LEVEL " + wave, new Vector2(940, 140), Color.White);
            spriteBatch.DrawString(font, "BEANS " + beansLeft, new Vector2(940, 165), Color.White);
        }

        /// <summary>Where a maze point is drawn: as it is, or zoomed twice around Billy's centre.</summary>
        public Vector2 beanSpot(Vector2 p, bool zoom, Vector2 centre)
        {
            if (zoom)
            {
                return new Vector2(528, 360) + (p - centre) * 2;
            }
            return p;
        }
    }
}
