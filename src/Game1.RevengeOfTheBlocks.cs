/*
 * Runs one frame of a brick-breaking mode in which rows of coloured bricks march down toward the
 * player's bat, and draws that frame. The update resolves collisions in a fixed order: enemy
 * bullets and bricks against the bat, then balls against bricks, then balls against the bat. After
 * that it reads the gamepad, moves every object and spawns balls, enemy bullets and new rows.
 * Bricks come from a fixed pool: every removal pushes the brick's counter1 onto theStack, and each
 * new row pops fourteen entries back off as indices into bricks. Score, lives, wave, leftToKill
 * and gameState are shared with the rest of Game1.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace _ellaVio
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
    // this looks for hits, moves things, creates enemy bullets, etc
    public void updateRevengeBlocks()
    {

        // In trial mode, once wave passes 2, trialCounter is set to 140 on every frame this runs.
        if (Guide.IsTrialMode && wave > 2)
        {
            trialCounter = 140.0f;
        }

        // The background drifts 0.2 px left and 0.1 px up per frame, and each axis wraps by 256 so
        // the offset never grows without bound. X wraps every 1280 frames and Y every 2560.
        tileOffset += new Vector2(-0.2f, -0.1f);
        if (tileOffset.X <= -256.0f)
            tileOffset.X += 256.0f;
        if (tileOffset.Y <= -256.0f)
            tileOffset.Y += 256.0f;



        // Counts living bricks after this frame's removals. It is decremented on every kill below
        // and compared at the end with the row-refill threshold.
        int numAlive = 0; // to get the top line protected

        // Balls alive at the start of the frame multiply brick scores, so keeping several in play
        // pays more. With three balls a red brick is worth 30 instead of 10.
        int numPBalive = 0; // to compound points
        // pBullet/bricks collide

        foreach (GameObject pB in pBullet)
        {
            if (pB.alive)
            {
                numPBalive++;
            }

        }

        Rectangle playerHitBox;
        Rectangle brickHitBox;
        Rectangle bulletHitBox;
        // eBullet/player collide
        foreach (GameObject eB in eBullet)
        {
            if (eB.alive)
            {
                // The bat's hit box is only its top 10 pixels, inset 3 pixels on each side, so
                // touching its ends or lower body does not count.
                playerHitBox = new Rectangle((int)player.position.X+3, (int)player.position.Y, player.sprite.Width-6, 10);

                bulletHitBox = eB.hitBox();
                if (bulletHitBox.Intersects(playerHitBox))
                {
                    eB.alive = false;
                    // A hit costs a life and switches to GS_LOSTLIFE, but the loop carries on, so
                    // every bullet touching the bat this frame is handled the same way.
                    PlaySFX(0);
                    lives--;
                    vibrate(up1, 20, 1.0f);
                    deathCounter = 30;
                    // Four yellow splatters 30 px apart spread across the bat.
                    splatterDownCol(30, player.position + new Vector2(0, 0), Color.Yellow);
                    splatterDownCol(30, player.position + new Vector2(30, 0), Color.Yellow);
                    splatterDownCol(30, player.position + new Vector2(60, 0), Color.Yellow);
                    splatterDownCol(30, player.position + new Vector2(90, 0), Color.Yellow);
                    gameState = GameRunning.GS_LOSTLIFE;
                }
            }
        }
        // bricks/player collide or die at fence
        foreach (GameObject g in bricks)
        {
            if (g.alive)
            {
                numAlive++;
                playerHitBox = new Rectangle((int)player.position.X + 3, (int)player.position.Y, player.sprite.Width - 6, 10);
                brickHitBox = g.hitBox();
                // A brick reaching the bat is destroyed and costs a life. Its counter1 goes on the
                // stack so it can be reused in a later row.
                if (brickHitBox.Intersects(playerHitBox))
                {
                    PlaySFX(0);
                    g.alive = false;
                    numAlive--;
                    noStack++;
                    // Push: noStack is pre-incremented, so it points at the top filled slot, which
                    // the row refill reads before decrementing.
                    theStack[noStack] = g.counter1;

                    lives--;
                    vibrate(up1, 20, 1.0f);
                    deathCounter = 30;
                    gameState = GameRunning.GS_LOSTLIFE;
                }
                if (g.alive)
                {
                    // Bricks that pass y 648 (the fence at 624 plus 24) are removed without a life
                    // lost and recycled through the stack.
                    if (g.position.Y > 624.0f + 24)
                    {
                        g.alive = false;
                        numAlive--;
                        noStack++;
                        theStack[noStack] = g.counter1;
                    }
                }
            }
        }

        // pB collide
        foreach (GameObject pB in pBullet)
        {
            if (pB.alive)
            {
                // Over every brick this ball overlaps in the frame, these flags record which brick
                // edges the ball straddles: left edge, right edge, top edge and bottom edge.
                bool leftOrRight = false;
                bool rightSide = false;
                bool upOrDown = false;
                bool bottomSide = false;
                foreach (GameObject g in bricks)
                {
                    if (g.alive)
                    {
                        if (g.hitBox().Intersects(pB.hitBox()))
                        {
                     
                            PlaySFX(1);

                            float pBLeft = pB.position.X;
                            float pBRight = pB.position.X + pB.sprite.Width;
                            float pBTop = pB.position.Y;
                            float pBBottom = pB.position.Y + pB.sprite.Height;
                            float gLeft = g.position.X;
                            float gRight = g.position.X + g.sprite.Width;
                            float gTop = g.position.Y;
                            float gBottom = g.position.Y + g.sprite.Height;

                            // Example: a ball spanning x 90..106 against a brick spanning 100..164
                            // straddles the brick's left edge, so leftOrRight is set and a
                            // rightward ball is later sent back left.
                            if ((pBLeft <= gLeft) && (pBRight >= gLeft))
                            {
                                leftOrRight = true;
                            }
                            if ((pBLeft <= gRight) && (pBRight >= gRight))
                            {
                                rightSide = true;
                            }
                            if ((pBTop <= gTop) && (pBBottom >= gTop))
                            {
                                upOrDown = true;
                            }
                            if ((pBTop <= gBottom) && (pBBottom >= gBottom))
                            {
                                bottomSide = true;
                            }

                            // Each hit takes one from counter5. Rows build red bricks with 1, blue
                            // with 5 and silver with 30, so a silver brick needs thirty hits.
                            g.counter5--;
                            if (g.counter5 < 1) // 1 for normal, 5 for blue
                            {
                                g.alive = false;
                           
                                // Each spawn takes the first dead slot in the eBullet pool, and no
                                // bullet appears if every slot is alive. Downward speed grows with
                                // wave: on wave 3 it is 3.6 + 1.2 = 4.8 px per frame.
                                if (g.col == Color.Yellow) // spawn an enemy bullet
                                {
                                    bool spawned = false;
                                    foreach (GameObject eb in eBullet)
                                    {
                                        if (!eb.alive && !spawned)
                                        {
                                            PlaySFX(3);
                                            eb.alive = true;
                                            eb.position = g.position + new Vector2(29, 32);
                                            eb.velocity = new Vector2(0, 3.6f + (wave * 0.4f));
                                            spawned = true;

                                        }
                                    }
                                }
                                // Three bullets leave the brick: straight down, then drifting
                                // right, then drifting left. Each takes the next free slot, so a
                                // nearly full pool yields fewer than three.
                                if (g.col == Color.Goldenrod) // spawn 3 enemy bullets
                                {
                                    bool spawned = false;
                                    foreach (GameObject eb in eBullet)
                                    {
                                        if (!eb.alive && !spawned)
                                        {
                                            PlaySFX(3);
                                            eb.alive = true;
                                            eb.position = g.position + new Vector2(29, 32);
                                            eb.velocity = new Vector2(0, 3.6f + (wave * 0.4f));
                                            spawned = true;

                                        }
                                    }
                                    spawned = false;
                                    foreach (GameObject eb in eBullet)
                                    {
                                        if (!eb.alive && !spawned)
                                        {
                                            PlaySFX(3);
                                            eb.alive = true;
                                            eb.position = g.position + new Vector2(29, 32);
                                            eb.velocity = new Vector2(3.0f, 3.6f + (wave * 0.4f));
                                            spawned = true;

                                        }
                                    }
                                    spawned = false;
                                    foreach (GameObject eb in eBullet)
                                    {
                                        if (!eb.alive && !spawned)
                                        {
                                            PlaySFX(3);
                                            eb.alive = true;
                                            eb.position = g.position + new Vector2(29, 32);
                                            eb.velocity = new Vector2(-3.0f, 3.6f + (wave * 0.4f));
                                            spawned = true;

                                        }
                                    }

                                }
                                // Killing one purple brick makes every remaining purple brick fall
                                // at 4.6 + 0.4 × wave. That speed also keeps them out of the row
                                // shift-down at the end.
                                if (g.col == Color.Purple) // speed up purple bricks
                                {
                                    foreach (GameObject g2 in bricks)
                                    {
                                        if (g2.alive && g2.col == Color.Purple)
                                        {
                                            g2.velocity = new Vector2(0, 4.6f + (wave * 0.4f));
                                        }
                                    }
                                }
                                // Green bricks appear only once leftToKill has reached zero.
                                // Killing one advances the wave and hands control to GS_NEXTLEVEL.
                                if (g.col == Color.Green) // next level
                                {
                                    wave++;
                                    NLcounter = 250;
                                    gameState = GameRunning.GS_NEXTLEVEL;
                                }

                                numAlive--;

                                splatterDownCol(30, g.position + new Vector2(31, 15), g.col);

                                // leftToKill is clamped at zero, so the TARGET readout stays
                                // non-negative and the green-brick rule in the refill keeps
                                // applying.
                                leftToKill--;
                                if (leftToKill < 0) { leftToKill = 0; }
                                // The push is split in two: noStack is raised here and counter1 is
                                // stored after scoring.
                                noStack++;
                                if (g.col == Color.Red)
                                {
                                    score += 10 * numPBalive;
                                }
                                if (g.col == Color.Blue)
                                {
                                    score += 50 * numPBalive;
                                }
                                if (g.col == Color.Yellow)
                                {
                                    score += 20 * numPBalive;
                                }
                                if (g.col == Color.Purple)
                                {
                                    score += 30 * numPBalive;
                                }
                                if (g.col == Color.Silver)
                                {
                                    score += 500 * numPBalive;

                                }
                                if (g.col == Color.Goldenrod)
                                {
                                    score += 50 * numPBalive;

                                }
                                // Green pays 1000 per wave with no ball multiplier, using wave
                                // after the increment above, so finishing wave 2 pays 3000.
                                if (g.col == Color.Green)
                                {
                                    score += 1000 * wave;

                                }
                                theStack[noStack] = g.counter1;
                            }
                        }
                    }
                }
                // A ball that straddled both opposite edges in one frame, for example by
                // overlapping two bricks, is treated as a corner, and that axis is left unchanged.
                if (leftOrRight)
                {
                    if (rightSide)
                    {
                        leftOrRight = false;
                        rightSide = false; // corners
                    }
                }
                if (upOrDown)
                {
                    if (bottomSide)
                    {
                        bottomSide = false;
                        upOrDown = false; // corners
                    }
                }
                // A velocity is flipped only when the ball moves toward the edge it crossed. A
                // ball still overlapping a brick next frame, already heading away, is therefore
                // not turned back into it.
                if (leftOrRight && pB.velocity.X > 0)
                {
                    pB.velocity.X = -pB.velocity.X; // left side
                }
                if (rightSide && pB.velocity.X < 0)
                {
                    pB.velocity.X = -pB.velocity.X; // right side
                }
                if (upOrDown && pB.velocity.Y > 0)
                {
                    pB.velocity.Y = -pB.velocity.Y; // top side
                }
                if (bottomSide && pB.velocity.Y < 0)
                {
                    pB.velocity.Y = -pB.velocity.Y;// bottom side
                }
            }
        }
        //pB/player collide
        foreach (GameObject pB in pBullet)
        {
            if (pB.alive)
            {
                // ball hits paddle
                if (pB.velocity.Y > 0)
                {
                    // Only falling balls are tested against the bat, so a ball just sent upward is
                    // not caught again while still touching it.
                    bulletHitBox = pB.hitBox();
                    
                    if (bulletHitBox.Intersects(player.hitBox()))
                    {
                        PlaySFX(2);

                        

                        // Each bat hit adds 0.3 to the ball's speed, so rallies keep getting
                        // faster.
                        pB.speed += 0.3f;

                        // hit paddle
                        float pos1 = pB.position.X + pB.sprite.Width / 2;
                        float pos2 = player.position.X + player.sprite.Width / 2;
                        float angle = (pos1 - pos2);
                        // The ball's offset from the bat centre, as a fraction of half the bat
                        // width (integer-divided), maps to 75% of speed on X at the bat's edge.
                        // The rest of speed goes on Y, so |X| + |Y| equals speed. Example: half
                        // width 50, offset 20, speed 5 gives X = 0.4 × 75 / 100 × 5 = 1.5 and Y =
                        // -(5 − 1.5) = -3.5.
                        pos1 = (angle / (player.sprite.Width / 2)) * 75.0f; // angle of velocity
                        pos1 = pos1 / 100.0f;
                        pos1 *= pB.speed; // speed x now sorted out
                        float speedX = Math.Abs(pos1);
                        pos2 = pB.speed - speedX; // speed y now sorted out :)
                        pB.velocity = new Vector2(pos1, -pos2);

                        // A short, light rumble marks a bat hit, much weaker than the one for
                        // losing a life.
                        vibrate(up1, 3, 0.3f);
                    }
                }
            }
            

        }



        // fade splatterdowns
        updateSplatterDown();

        // player movement
        oldGp = nowGp;

        // oldGp is copied before nowGp is read, so the Start test below fires only on the frame
        // the button goes down.
        nowGp = GamePad.GetState(up1);

        if (nowGp.Buttons.Start == ButtonState.Pressed)
        {
            if (oldGp.Buttons.Start == ButtonState.Released)
            {
                paused = true;
            }
        }

        // The stick gives up to 10 px per frame. A pressed D-pad overrides it at full speed, with
        // right winning if both are held.
        player.velocity.X = nowGp.ThumbSticks.Left.X * 10.0f;

        if (nowGp.DPad.Left == ButtonState.Pressed)
        {
            player.velocity.X = -10.0f;
        }

        if (nowGp.DPad.Right == ButtonState.Pressed)
        {
            player.velocity.X = 10.0f;
        }

        player.position.X += player.velocity.X;

        // The bat is held between the side walls, with x from 160 to 1120 minus its width.
        if (player.position.X < 160.0f)
        {
            player.position.X = 160.0f;
        }

        if (player.position.X > 1120 - player.sprite.Width)
        {
            player.position.X = 1120 - player.sprite.Width;
        }

        // object movement
        foreach (GameObject pB in pBullet)
        {
            if (pB.alive)
            {
                pB.position += pB.velocity;
            }
            // left wall bounce
            if (pB.position.X < 160.0f)
            {
                pB.position.X = 160.0f;
                // Abs rather than negation makes the ball head away from the wall even if it is
                // clamped on consecutive frames.
                pB.velocity.X = Math.Abs(pB.velocity.X);
            }
            // right wall bounce
            if (pB.position.X > 1120 - pB.sprite.Width)
            {
                pB.position.X = 1120 - pB.sprite.Width;
                pB.velocity.X = -Math.Abs(pB.velocity.X);
            }
            // top wall bounce
            if (pB.position.Y < 104)
            {
                // The top wall at y 104 is the row where new bricks are placed, just below the
                // status bar drawn at y 72.
                pB.position.Y = 104;
                pB.velocity.Y = Math.Abs(pB.velocity.Y);
            }
            // ball dead if below player
            if (pB.position.Y > 720.0f)
            {
                // No life is lost for a dropped ball. The leftToCome timer below supplies another.
                pB.alive = false;
            }
        }
        foreach (GameObject g in bricks)
        {
            if (g.alive)
            {
                // Most bricks have zero velocity. Falling ones come from the purple rule and the
                // random red-brick drop.
                g.position = g.position + g.velocity;
            }

        }
        foreach (GameObject eB in eBullet)
        {

            if (eB.alive)
            {
                eB.position = eB.position + eB.velocity;
                if (eB.position.Y > 720.0f)
                {
                    eB.alive = false;
                }
            }
        }

        // Every 300 frames a new ball is launched if a ball slot is free. It gets speed 4,
        // straight up, 40 px right of the bat's left edge and 16 px above it.
        leftToCome--;
        if (leftToCome < 1)
        {
            leftToCome = 300;
            // check a bullet exists and spawn it
            bool spawned = false;
            foreach (GameObject g2 in pBullet)
            {
                if (!g2.alive && !spawned)
                {
                    g2.alive = true;
                    g2.speed = 4.0f;
                    g2.velocity = new Vector2(0, -4.0f);
                    g2.position = new Vector2(player.position.X + 40, player.position.Y-16);
                    g2.col = Color.Yellow;
                    spawned = true;
                }
            }
        }

        // random enemy bullet from the bricks
        if (random.Next(Math.Max(2, 25 - wave)) == 1)
        {
            // The chance per frame is 1 in max(2, 25 − wave): 1 in 20 on wave 5, and 1 in 2 from
            // wave 23. The index is drawn from the first 200 bricks, and nothing fires if that
            // brick is dead, so a thinner field shoots less often.
            int selection = random.Next(200);
            if (bricks[selection].alive)
            {

                // check a bullet exists and spawn it
                bool spawned = false;
                foreach (GameObject g2 in eBullet)
                {
                    if (!g2.alive && !spawned)
                    {
                        PlaySFX(3);
                        g2.alive = true;
                        g2.position = bricks[selection].position + new Vector2(29, 32);
                        g2.velocity = new Vector2(0, 3.6f  + (wave * 0.4f));
                        spawned = true;
                    }
                }
            }
        }

        // random movement from the spam bricks
        if (random.Next(Math.Max(2, 200 - ((wave*10)-5))) == 1)
        {
            // Red bricks start falling at 1 in max(2, 205 − 10 × wave) per frame. That is 1 in 195
            // on wave 1 and 1 in 105 on wave 10, reaching 1 in 2 from wave 21.
            int selection = random.Next(200);
            if (bricks[selection].alive && bricks[selection].col == Color.Red)
            {
                bricks[selection].velocity = new Vector2(0, 4.6f + (wave * 0.4f));
            }
        }
        // At most one life is granted per frame. A score jump past several thresholds pays the
        // rest on following frames.
        if (score >= counter[4]) // extra life at the threshold, which doubles each time
        {
            lives++;
            counter[4] *= 2;
        }

            // A row is added when fewer than 52 + 4 × wave bricks live, for example 56 on wave 1,
            // so later waves keep the field fuller.
            if (numAlive < 66+(wave*4)-14) // a new row when enough bricks are gone
            {
                foreach (GameObject g in bricks)
                {
                    if (g.alive)
                    {
                        // Falling bricks (speed 4.6 or more) are left alone. Stationary ones drop
                        // 32 px to clear the top row.
                        if (g.velocity.Y < 4)
                        {
                            g.position.Y += 32.0f;
                            
                        }
                    }
                }
                int x;
                int y;
                // Rows start at x 192, y 104 and place fourteen bricks 64 px apart, the last at x
                // 1024.
                x = 64 * 3;
                y = 32 * 3  + 8;
                for (int i = 0; i < 14; i++)
                {
                    // get the things out the stack
                    int selection = theStack[noStack];

                    // Pop: the top stack entry is read here and noStack is decremented at the end
                    // of the iteration, so each row consumes fourteen entries and revives those
                    // bricks.
                    bricks[selection].alive = true;
                    bricks[selection].position = new Vector2(x, y);
                    bricks[selection].velocity = new Vector2(0, 0);
                    bricks[selection].col = Color.Red;
                    bricks[selection].counter5 = 1;
                    // val runs from 1 to 9 + wave, so wave 1 is all red, blue first becomes
                    // possible on wave 2, and values above 24 (goldenrod) from wave 16. Blue and
                    // silver set their own hit counts; the others keep 1.
                    int val = random.Next(9+wave)+1;
                    if (val == 11 || val == 18 || val == 22)
                    {
                        bricks[selection].col = Color.Blue;
                        bricks[selection].counter5 = 5;
                    }
                    if (val == 12 || val == 16 || val == 20)
                    {
                        bricks[selection].col = Color.Yellow;
                    }
                    if (val == 13 || val == 24)
                    {
                        bricks[selection].col = Color.Silver;
                        bricks[selection].counter5 = 30;
                    }
                    if (val == 14 || val == 17 || val == 21)
                    {
                        bricks[selection].col = Color.Purple;
                    }
                    if (val == 15 || val == 19 || val == 23 || val > 24)
                    {
                        bricks[selection].col = Color.Goldenrod;
                    }
                    // Once leftToKill is zero, every brick in each new row is green and takes a
                    // single hit.
                    if (leftToKill < 1) // last brick rule
                    {
                        bricks[selection].col = Color.Green;
                        bricks[selection].counter5 = 1;
                    }

                    x = x + 64;

                    noStack--; // prepare for pop
                }

            }
        
    } //updaterevengeblocks

    /// <summary>
    /// The drifting background inside the side walls, bricks in their own colours, the yellow
    /// bat, balls, lasers and coloured splatter, with the status bar as the top wall.
    /// </summary>
    public void drawRevengeBlocks()
    {
        drawTiles(tileOffset, extraTex1);
        // The side walls are columns of tile at x 128 and x 1120, stacked from y 104 until past
        // 648.
        for (int y = 104; y < 648; y += tile.Height)
        {
            spriteBatch.Draw(tile, new Vector2(128, y), Color.White);
            spriteBatch.Draw(tile, new Vector2(1120, y), Color.White);
        }
        foreach (GameObject g in bricks)
        {
            if (g.alive)
                spriteBatch.Draw(g.sprite, g.position, g.col);
        }
        if (player.alive)
            spriteBatch.Draw(player.sprite, player.position, player.col);
        foreach (GameObject pB in pBullet)
        {
            if (pB.alive)
                spriteBatch.Draw(pB.sprite, pB.position, pB.col);
        }
        drawEBullets();
        drawSplatterCol();
        spriteBatch.Draw(extraTex2, new Vector2(128, 72), Color.White);
        // NEXT LIFE shows counter[4], the score threshold that the update's extra-life check
        // doubles each time it is reached.
        spriteBatch.DrawString(font, "SCORE " + score + "   LIVES " + lives + "   LEVEL " + wave + "   TARGET " + leftToKill + "   NEXT LIFE " + counter[4], new Vector2(140, 78), Color.White);
    }
    }
}
