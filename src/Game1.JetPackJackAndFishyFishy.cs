/*
 * Runs and draws two minigames that share Game1's state: a cave jetpack game and a side-scrolling
 * underwater game. updateJetPackJack is driven by counter[1]. A value of 1 builds a fresh level
 * through updateNewJetLevel, which sets counter[1] to 2. A value of 2 runs collisions, input,
 * movement and enemy steering for that tick. updateFishyFishy treats lives as a draining health
 * meter, spawns a pickup every 60 ticks, adds an enemy every 1000 ticks and scrolls background
 * layers kept in bricks[0..3]. The draw methods read the same enemies, bricks, collectables,
 * eBullet and player slots that the update methods write, so slot meanings must stay matched
 * between them.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace _ellaVio
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Runs one tick of the jetpack game. counter[1] selects between level setup and play, and
        /// both can happen in the same call: setup sets counter[1] to 2, so the play block below
        /// runs straight after it.
        /// </summary>
        public void updateJetPackJack()
        {
            // In trial mode, once wave passes 3, trialCounter is pinned at 150 on every tick.
            if (Guide.IsTrialMode)
            {
                if (wave > 3)
                {
                    trialCounter = 150;
                }
            }
            // aCounter cycles 0 to 9. drawJetPackJack shows the first animation frame while it is
            // below 5, so each frame lasts 5 ticks.
            aCounter++;

            if (aCounter > 9)
            {
                aCounter = 0;
            }
            // counter[1]: 1 is first tick, 2 is update

            if (counter[1] == 1)
            {
                player.alive = true;
                // Setup resets the player, bricks, enemies and crate for the current wave, then
                // hands over to the play block in this same call.
                updateNewJetLevel();
            }

            if (counter[1] == 2)
            {
                // counter[2] cycles through 1 to 10 on every play tick.
                counter[2]++;
                if (counter[2] > 10)
                {
                    counter[2] = 1;
                }

                // // // // // // // // // // // // // // 
                // Collision detection
                // // // // // // // // // // // // // // 

                // player bullet vs. enemies: 

                foreach (GameObject a in pBullet)
                {
                    if (a.alive)
                    {
                        foreach (GameObject b in enemies)
                        {
                            // Re-checking a.alive inside the inner loop stops one bullet from
                            // scoring on two overlapping enemies.
                            if (b.alive && a.alive)
                            {
                                Rectangle r = b.hitBox();
                                if (r.Intersects(a.hitBox()))
                                {
                                    // A shot enemy is not removed but respawned at the top-left
                                    // spawn point with a new brain. maxBrain is min(wave, 4), and
                                    // random.Next(maxBrain) + 1 gives 1 to maxBrain. For example,
                                    // wave 2 gives brain 1 or 2. Level setup caps the brain at 3,
                                    // so brain 4 appears only through respawns from wave 4 on.
                                    splatterDown(50, b.position + new Vector2(19, 19));
                                    b.position = new Vector2(176, 104);
                                    b.velocity = new Vector2(-4, 4);
                                    int maxBrain = wave;
                                    if (maxBrain > 4) { maxBrain = 4; }
                                    b.brain = random.Next(maxBrain) + 1;
                                    b.acceleration = 0;
                                    a.alive = false;
                                    score += 10;
                                    PlaySFX(3);
                                }
                            }
                        }
                    }
                }

                foreach (GameObject a in pBullet)
                {
                    // Bullets die on any live brick. This runs after the enemy pass, so a bullet
                    // overlapping an enemy and a brick in the same tick still scores.
                    if (a.alive)
                    {
                        foreach (GameObject b in bricks)
                        {
                            if (b.alive)
                            {
                                Rectangle r = b.hitBox();
                                if (r.Intersects(a.hitBox()))
                                {
                                    a.alive = false;
                                }
                            }
                        }
                    }
                }

                // player vs. enemies:

                foreach (GameObject e in enemies)
                {
                    if (e.alive && player.alive)
                    {
                        // Only a 7 px wide vertical strip of the player counts for enemy contact,
                        // so grazing the sprite's edges is harmless. The strip sits at X+19 when
                        // counter1 is 1 (facing left) and at X+6 when it is 2 (facing right).
                        Rectangle r2 = new Rectangle(0, 0, 0, 0);

                        if (player.counter1 == 1)
                        {
                            r2 = new Rectangle((int)player.position.X + 19, (int)player.position.Y, 7, player.sprite.Height);
                        }
                        if (player.counter1 == 2)
                        {
                            r2 = new Rectangle((int)player.position.X + 6, (int)player.position.Y, 7, player.sprite.Height);
                        }


                        if (e.hitBox().Intersects(r2))
                        {
                            // Losing a life sets counter[1] back to 1, so the level is rebuilt the
                            // next time play resumes. player.alive turns false, so the remaining
                            // enemies in this loop cannot take a second life in the same tick. The
                            // engine sound is stopped here because the trigger-release check will
                            // not see a release.
                            deathCounter = 100;
                            lives--;
                            vibrate(up1, 20, 1.0f);
                            counter[1] = 1;
                            PlaySFX(1);
                            StopSFX(4);
                            player.alive = false;
                            splatterDown(100, player.position + new Vector2(20, 20));
                            gameState = GameRunning.GS_LOSTLIFE;
                        }
                    }

                }

                // STARS!!!!!!!!!!!

                foreach (GameObject a in star)
                {
                    if (a.alive)
                    {
                        // Jet sparks fall under their own velocity and are retired once below y
                        // 720.
                        a.position += a.velocity;
                        if (a.position.Y > 720)
                        {
                            a.alive = false;
                        }
                    }
                }

                // Collectables vs. player:
                if (collectables[1].alive)
                {
                    // Touching the falling crate picks it up. counter3 is 2 while carrying, and
                    // drawJetPackJack then draws the crate above the player's head.
                    if (player.hitBox().Intersects(collectables[1].hitBox()))
                    {
                        collectables[1].alive = false;
                        PlaySFX(0);
                        player.counter3 = 2;
                    }
                }       
                // Carrying the crate into the corner beyond x 1056 and y 520 delivers it; the
                // teleporter is drawn there. counter2 counts deliveries still needed and starts at
                // wave, so wave 3 needs 3 deliveries at 50 points each. The last delivery advances
                // the wave and queues a rebuild. Otherwise counter3 = 1 drops a new crate further
                // down in this tick.
                if (player.counter3 == 2 && player.position.X > 1056 && player.position.Y > 520)
                {
                    
                    player.counter2 -= 1;
                    score += 50;
                    PlaySFX(0);
                    if (player.counter2 <= 0)
                    {
                        wave += 1;
                        counter[1] = 1;
                        NLcounter = 200;
                        gameState = GameRunning.GS_NEXTLEVEL;

                    }
                    else
                    {
                        player.counter3 = 1;
                    }
                    
                }

                // Moves the blood particles started by splatterDown on hits and deaths.
                updateSplatterDown(); // just calling the method for updating

                // // // // // // // // // // // // // // 
                // update bullets      
                // // // // // // // // // // // // // // 
                foreach (GameObject a in pBullet) // player bullets
                {
                    if (a.alive)
                    {
                        a.position += a.velocity;
                    }
                }

                // // // // // // // // // // // // // // // // // // // // 
                // INPUT SECTION
                // // // // // // // // // // // // // // // // // // // //   

                oldGp = nowGp;
                // Keeping the previous pad state lets Start pause only on the tick it goes down,
                // not on every tick it is held.
                nowGp = GamePad.GetState(up1);

                // // // // // //
                // all 
                // // // // // //

                if (nowGp.Buttons.Start == ButtonState.Pressed)
                {
                    if (oldGp.Buttons.Start == ButtonState.Released)
                    {
                        paused = true;
                    }
                }

                // The stick gives up to ±3 px per tick horizontally. The D-pad overrides it at
                // full speed, and Right wins if both directions are held.
                player.velocity.X = nowGp.ThumbSticks.Left.X * 3;
                if (nowGp.DPad.Left == ButtonState.Pressed)
                {
                    player.velocity.X = -3;
                }
                if (nowGp.DPad.Right == ButtonState.Pressed)
                {
                    player.velocity.X = 3;
                }


                // Sound 4 is the engine loop. It starts when the left trigger crosses above 0.15
                // and stops when it falls back, so it is never restarted every tick.
                if (nowGp.Triggers.Left > 0.15f)
                {
                    if (oldGp.Triggers.Left <= 0.15f)
                    {
                        PlaySFX(4); // start engine sfx
                    }
                }

                if (nowGp.Triggers.Left <= 0.15f)
                {
                    if (oldGp.Triggers.Left > 0.15f)
                    {
                        StopSFX(4);
                    }
                }

                if (nowGp.Triggers.Left > 0.15f) // if player is firing jets
                {
                    // Thrust replaces the vertical speed instead of adding to it, up to -6 at full
                    // trigger. Gravity below then adds 0.2, so full trigger rises at 5.8 px per
                    // tick.
                    player.velocity.Y = -(nowGp.Triggers.Left * 6);

                    // counter[4] is a ring index over 50 spark slots, and one spark is emitted per
                    // thrust tick. It is placed at the jet side: X+28 when facing left and X+2
                    // when facing right.
                    star[counter[4]].alive = true;
                    if (player.counter1 == 1)
                    {
                        star[counter[4]].position = new Vector2(player.position.X + 28, player.position.Y + 20);
                    }
                    if (player.counter1 == 2)
                    {
                        star[counter[4]].position = new Vector2(player.position.X + 2, player.position.Y + 20);
                    }

                    float drift = random.Next(41) - 20; // -20 to 20
                    drift /= 10; // -2.00 to 2.00

                    // With drift from -2 to 2 and a fall speed of 7, sparks spray downward in a
                    // narrow cone.
                    star[counter[4]].velocity = new Vector2(drift, 7);

                    counter[4] += 1;
                    if (counter[4] >= 50)
                    {
                        counter[4] = 0;
                    }

                }


                // Gravity of 0.2 per tick applies unless the right stick is pushed up past 0.25,
                // which holds the current vertical speed.
                if (nowGp.ThumbSticks.Right.Y <= 0.25f)
                {
                    player.velocity.Y += 0.2f;
                }

                // Stops at the floor line y 616 by snapping the player's feet onto it. The status
                // strip is drawn from y 616 down.
                if (player.position.Y + player.velocity.Y > 616 - player.sprite.Height)
                {
                    player.velocity.Y = 0;

                    player.position.Y = 616 - player.sprite.Height;
                }


                // This bit of code prevents us from walking into bricks!
                foreach (GameObject b in bricks)
                {
                    if (b.alive)
                    {
                        // Horizontal and vertical moves are tested separately, so a move blocked
                        // on one axis can still slide along the other. The test box is 6 px
                        // narrower on each side than the sprite. Velocity is zeroed rather than
                        // snapped, so the player can stop up to one step short of a brick.
                        Vector2 nextPos = player.position + new Vector2(player.velocity.X, 0);

                        Rectangle r2 = new Rectangle((int)nextPos.X + 6, (int)nextPos.Y, player.sprite.Width - 12, player.sprite.Height);
                        if (r2.Intersects(b.hitBox()))
                        {
                            player.velocity.X = 0;
                        }
                    }
                }

                foreach (GameObject b in bricks)
                {
                    if (b.alive)
                    {
                        // This uses the current X, not the X after this tick's horizontal move.
                        // Standing on a brick zeroes the 0.2 gravity every tick, which is what
                        // lets the player rest on platforms.
                        Vector2 nextPos = player.position + new Vector2(0, player.velocity.Y);

                        Rectangle r2 = new Rectangle((int)nextPos.X + 6, (int)nextPos.Y, player.sprite.Width - 12, player.sprite.Height);
                        if (r2.Intersects(b.hitBox()))
                        {
                            player.velocity.Y = 0;
                        }
                    }
                }

                // update position:
                player.position += player.velocity;

                // // // // // //
                // player 1
                // // // // // //



                if (player.counter4 > 0)
                {
                    // counter4 is the shot cooldown, 30 ticks after each shot.
                    player.counter4--;
                }
                // A shot takes the first dead bullet slot. If every slot is alive, no shot fires
                // and no cooldown starts. Facing left spawns the bullet just left of the sprite
                // moving -7; facing right spawns it at the right edge moving 7, both 14 px down.
                if (nowGp.Triggers.Right > 0.2f && player.counter4 <= 0)
                {
                    bool xFire = false;
                    foreach (GameObject bullet in pBullet)
                    {
                        if (!bullet.alive && !xFire)
                        {
                            bullet.alive = true;
                            xFire = true;
                            PlaySFX(2);
                            player.counter4 = 30;
                            if (player.counter1 == 1)
                            {
                                bullet.position = player.position + new Vector2(-bullet.sprite.Width, 14);
                                bullet.velocity = new Vector2(-7, 0);
                            }
                            if (player.counter1 == 2)
                            {
                                bullet.position = player.position + new Vector2(player.sprite.Width, 14);
                                bullet.velocity = new Vector2(7, 0);
                            }
                        }
                    }
                }

                // // // // // // // // // // // // // //
                // SMART AI CODE: START!
                // // // // // // // // // // // // // //
                // This code is to get past bricks, etc.
                foreach (GameObject a in enemies)
                {
                    if (a.alive)
                    {
                        // r1 is the enemy's box after only its X step and r2 after only its Y
                        // step. This tells whether a brick blocks horizontal or vertical movement,
                        // so each axis can rebound on its own.
                        bool vx = false;
                        bool vy = false;
                        Rectangle r1 = new Rectangle((int)(a.position.X + a.velocity.X), (int)a.position.Y, a.sprite.Width, a.sprite.Height);
                        Rectangle r2 = new Rectangle((int)a.position.X, (int)(a.position.Y + a.velocity.Y), a.sprite.Width, a.sprite.Height);
                        foreach (GameObject b in bricks)
                        {
                            if (b.alive)
                            {
                                if (r2.Intersects(b.hitBox()))
                                {
                                    vy = true;
                                }
                                if (r1.Intersects(b.hitBox()))
                                {
                                    vx = true;
                                }
                            }
                        }

                        int bounce = 0;

                        // A vertical block reverses Y at a new random speed. random.Next(35) + 6
                        // gives 6 to 40, which becomes 0.6 to 4.0. Brain 2 uses 36 to 70, which
                        // becomes 3.6 to 7.0, so it rebounds faster. With velocity.Y exactly 0,
                        // bounce stays 0 and Y is left as is.
                        if (vy)
                        {
                            if (a.velocity.Y < 0) { bounce = 1; }
                            if (a.velocity.Y > 0) { bounce = 2; }


                            int speed = random.Next(35) + 6;

                            if (a.brain == 2)
                            {
                                speed = random.Next(35) + 36;
                            }

                            float speed2 = (speed / 10f); // value will range from 0.6 to 4.0
                            if (bounce == 1) { a.velocity.Y = speed2; }
                            if (bounce == 2) { a.velocity.Y = -speed2; }
                        }
                        // Wall bounce:
                        if (a.position.Y > 614 - a.sprite.Height)
                        {
                            a.position.Y = 614 - a.sprite.Height;
                            int speed = random.Next(35) + 6;
                            if (a.brain == 2)
                            {
                                speed = random.Next(35) + 36;
                            }
                            float speed2 = (speed / 10f); // value will range from 0.6 to 4.0
                            a.velocity.Y -= speed2;
                        }
                        // A horizontal block reverses X the same way, using the same bounce
                        // variable. Brain 3 gets the fast 3.6 to 7.0 rebound here.
                        if (vx)
                        {
                            if (a.velocity.X < 0) { bounce = 1; }
                            if (a.velocity.X > 0) { bounce = 2; }

                            int speed = random.Next(35) + 6;
                            if (a.brain == 3)
                            {
                                speed = random.Next(35) + 36;
                            }
                            float speed2 = (speed / 10f); // value will range from 0.6 to 4.0
                            if (bounce == 1) { a.velocity.X = speed2; }
                            if (bounce == 2) { a.velocity.X = -speed2; }
                        }

                        // The enemy moves with the rebound velocity, which is not re-tested
                        // against bricks in this tick.
                        a.position += a.velocity; // move the enemy

                        // Brain 4 homes on the player after moving. It gains 0.1 toward the player
                        // horizontally, 0.3 per tick downward but only 0.05 upward, so it drops
                        // onto the player faster than it climbs. X is clamped to ±4; Y is clamped
                        // only at -4 upward, and downward speed is limited by the floor bounce.
                        if (a.brain == 4)
                        {
                            // player is to my right...
                            if (player.position.X > a.position.X)
                            {
                                a.velocity.X += 0.1f;
                            }
                            if (player.position.X < a.position.X)
                            {
                                a.velocity.X -= 0.1f;
                            }
                            if (player.position.Y > a.position.Y)
                            {
                                a.velocity.Y += 0.3f;
                            }
                            if (player.position.Y < a.position.Y)
                            {
                                a.velocity.Y -= 0.05f;
                            }

                            if (a.velocity.X < -4) { a.velocity.X = -4; }
                            if (a.velocity.X > 4) { a.velocity.X = 4; }

                            if (a.velocity.Y < -4) { a.velocity.Y = -4; }

                        }




                    }
                }

                // add the screws
                collectables[1].velocity = new Vector2(0, 2);
                // The crate falls at 2 px per tick. Its velocity is reset every tick and zeroed
                // when the next step would enter a brick, so it comes to rest on platforms.
                if (collectables[1].alive)
                {
                    foreach (GameObject b in bricks)
                    {
                        if (b.alive)
                        {
                            Vector2 nextPos = collectables[1].position + new Vector2(0, collectables[1].velocity.Y);

                            Rectangle r2 = new Rectangle((int)nextPos.X, (int)nextPos.Y, collectables[1].sprite.Width, collectables[1].sprite.Height);
                            if (r2.Intersects(b.hitBox()))
                            {
                                collectables[1].velocity.Y = 0;
                            }
                        }
                    }
                }
                // Stops once the crate's Y reaches 584, the floor resting height.
                if (collectables[1].position.Y < 560 + 24)
                {
                    collectables[1].position += collectables[1].velocity;
                }

                // update which direction jet faces:

                if (player.counter1 == 1 && player.velocity.X > 0)
                {
                    // counter1 1 faces left and 2 faces right. Facing flips only when moving the
                    // other way, so standing still keeps the last facing. This runs after firing,
                    // so a shot uses the previous tick's facing.
                    player.counter1 = 2;
                }

                if (player.counter1 == 2 && player.velocity.X < 0)
                {
                    player.counter1 = 1;
                }


                // // // // // // // // // // // SCREWS: START
                // Drop the screws:

                if (player.counter3 == 1)
                {
                   

                    // nX 2 to 24 places the crate at x 192 to 896; nX 10, for example, gives x
                    // 448. nY ends as 1, so the crate always appears at y 104, one row below the
                    // ceiling, and falls from there.
                    int nX = random.Next(23) + 2;
                    int nY = random.Next(4) + 1;
                    nY *= 3;
                    nY -= 2;

                    nY = 1;

                    collectables[1].position = new Vector2(128 + nX * 32, 72 + nY * 32);
                    collectables[1].alive = true;

                    player.counter3 = 0;
                }

                // // // // // //
            }
        }

        /// <summary>
        /// Builds a jetpack level for the current wave. It clears the player, bricks, enemies and
        /// collectables, then lays out the border and random platforms and spawns the enemies.
        /// counter3 = 1 queues the first crate drop for the play block. The player starts at (1000,
        /// 584), near the delivery corner.
        /// </summary>
        public void updateNewJetLevel()
        {
            player.counter2 = wave; // screws needed to become free
            player.counter3 = 1;
            player.position = new Vector2(1000, 584);
            player.counter1 = 1;
            player.velocity = new Vector2(0, 0);
            killSplatter();

            foreach (GameObject e in enemies)
            {
                e.alive = false;
            }
            foreach (GameObject b in bricks)
            {
                b.alive = false;
            }
            foreach (GameObject s in collectables)
            {
                s.alive = false;
            }

            int counter5 = 0;


            // The ceiling runs from x 128 to 1152 at y 72, which is 33 bricks.
            for (int x = 128; x < 1153; x += 32)
            {
                bricks[counter5].alive = true;
                bricks[counter5].position = new Vector2(x, 72);
                counter5++;

                                    

            }

            // Rows at y 104 to 584 give 16 rows, each with a left wall brick at x 128 and a right
            // one at x 1120. That makes 32 wall bricks, or 65 border bricks with the ceiling.
            for (int y = 104; y < 616; y += 32)
            {
                bricks[counter5].alive = true;
                bricks[counter5].position = new Vector2(128, y);
                counter5++;

                bricks[counter5].alive = true;
                bricks[counter5].position = new Vector2(1120, y);
                counter5++;
            }


            // Adds wave * 2 platforms of 4 bricks, so the brick array needs 65 + 8 * wave slots.
            // rX 12 to 16 is shifted to 2 to 6, leaving rX 2 to 11 or 17 to 21. The rightmost
            // platform therefore ends at x 928, clear of the start at x 1000 and the delivery
            // corner. Rows are y 168, 264, 360 and 456. A platform on the lowest row with rX below
            // 8 is lifted to row 9 (y 360).
            for (int q = 1; q <= wave * 2; q++)
            {
                int rX = random.Next(20) + 2;
                int rY = random.Next(4) + 1;
                rY *= 3;
                if (rX > 11 && rX < 17) { rX -= 10; }
                if (rX < 8 && rY == 12) { rY = 9; }
                bricks[counter5].position = new Vector2(128 + rX * 32, 72 + rY * 32);
                bricks[counter5].alive = true;
                counter5++;
                bricks[counter5].position = new Vector2(128 + (rX + 1) * 32, 72 + rY * 32);
                bricks[counter5].alive = true;
                counter5++;
                bricks[counter5].position = new Vector2(128 + (rX + 2) * 32, 72 + rY * 32);
                bricks[counter5].alive = true;
                counter5++;
                bricks[counter5].position = new Vector2(128 + (rX + 3) * 32, 72 + rY * 32);
                bricks[counter5].alive = true;
                counter5++;

            }


                // Spawns enemies[1] through enemies[wave], so slot 0 is not used here. All start
                // at the top-left point (176, 104) heading down-left, with brains from 1 to
                // min(wave, 3).
                for (int q = 1; q <= wave; q++)
                {
                    enemies[q].alive = true;
                    enemies[q].position = new Vector2(176, 104);
                    enemies[q].velocity = new Vector2(-4, 4);
                    enemies[q].acceleration = 0;
                    int maxBrain = wave;
                    if (maxBrain > 3) { maxBrain = 3; }
                    enemies[q].brain = random.Next(maxBrain) + 1;
                }
               

            counter[1] = 2; // ready to update!
        }// END

        /// <summary>
        /// Runs one tick of the underwater game. Here lives is a health meter: it drains by 1 per
        /// tick, loses 50 per hit and gains 120 per pickup up to 1000. Score also rises by wave + 2
        /// every tick, so surviving longer scores more.
        /// </summary>
        public void updateFishyFishy()
        {


            if (Guide.IsTrialMode)
            {
                // In trial mode, trialCounter grows by 0.02 per tick.
                trialCounter += 0.02f;
            }

            score += wave + 2;
            // Running out of health by drain ends the game without the death sound that hits play.
            lives--;
            if (lives < 1)
            {
                player.alive = false;
                deathCounter = 60;
                gameState = GameRunning.GS_LOSTLIFE;

            }


            // collision detection
            foreach (GameObject f in enemies)
            {
                if (f.alive)
                {
                    // The player's box is inset 10 px on each side. Contact is tested every tick,
                    // so an enemy that stays overlapped costs 50 health per tick.
                    Rectangle r1 = new Rectangle((int)player.position.X + 10, (int)player.position.Y + 10, player.sprite.Width - 20, player.sprite.Height - 20);

                    Rectangle r2 = f.hitBox();

                    if (r2.Intersects(r1))
                    {
                        lives -= 50; // hit deduction
                        vibrate(up1, 5, 1.0f);
                        if (lives <= 0)
                        {
                            player.alive = false;
                            lives = 0;
                            PlaySFX(1);
                            deathCounter = 60;
                            gameState = GameRunning.GS_LOSTLIFE;
                        }
                    }
                }
            }

            foreach (GameObject f in eBullet)
            {
                if (f.alive)
                {
                    // counter6 selects the eBullet shape: 0 is a normal bullet using its hitBox, 1
                    // is a boom beam.
                    if (f.counter6 == 0) // bullet
                    {
                        Rectangle r1 = new Rectangle((int)player.position.X + 10, (int)player.position.Y + 10, player.sprite.Width - 20, player.sprite.Height - 20);



                        Rectangle r2 = f.hitBox();

                        if (r2.Intersects(r1))
                        {
                            lives -= 50; // hit deduction
                            vibrate(up1, 5, 1.0f);
                            if (lives <= 0)
                            {
                                player.alive = false;
                                lives = 0;
                                deathCounter = 60;
                                PlaySFX(1);
                                gameState = GameRunning.GS_LOSTLIFE;
                            }
                        }
                    }

                 

                    if (f.counter6 == 1) // BOOM!!
                    {
                        Rectangle r1 = new Rectangle((int)player.position.X + 10, (int)player.position.Y + 10, player.sprite.Width - 20, player.sprite.Height - 20);

                        // A boom beam hurts through two strips: a vertical one 10 px wide at X+28
                        // and a horizontal one 13 px tall at Y+52.
                        Rectangle r2 = new Rectangle((int)f.position.X + 28, (int)f.position.Y, 10, f.sprite.Height);

                        Rectangle r3 = new Rectangle((int)f.position.X, (int)f.position.Y + 52, f.sprite.Width, 13);

                        if (r2.Intersects(r1) || r3.Intersects(r1))
                        {
                            lives -= 50; // hit deduction
                            vibrate(up1, 5, 1.0f);
                            if (lives <= 0)
                            {
                                player.alive = false;
                                lives = 0;
                                deathCounter = 60;
                                PlaySFX(1);
                                gameState = GameRunning.GS_LOSTLIFE;
                            }
                        }
                    }
                 

                }
            }
            foreach (GameObject f in collectables)
            {
                if (f.alive)
                {
                    if (f.hitBox().Intersects(player.hitBox()))
                    {
                        // A pickup restores 120 health and scores wave * 100, for example 500 at
                        // wave 5. Health is capped at 1000, matching the full health bar.
                        lives += 120; // health bonus
                        score += (wave * 100);
                        if (lives > 1000)
                        {
                            lives = 1000;
                        }
                        f.alive = false;
                        vibrate(up1, 3, 0.4f);
                        PlaySFX(0);
                    }
                }
            }



            oldGp = nowGp;
            nowGp = GamePad.GetState(up1);
            if (nowGp.Buttons.Start == ButtonState.Pressed)
            {
                if (oldGp.Buttons.Start == ButtonState.Released)
                {
                    paused = true;
                }
            }

            // Stick movement reaches up to 8 px per tick. Y is negated because stick up is
            // positive while screen Y grows downward. The D-pad overrides each axis at full speed.
            player.velocity.X = nowGp.ThumbSticks.Left.X * 8;
            player.velocity.Y = -(nowGp.ThumbSticks.Left.Y * 8);
            if (nowGp.DPad.Left == ButtonState.Pressed)
            {
                player.velocity.X = -8;
            }
            if (nowGp.DPad.Right == ButtonState.Pressed)
            {
                player.velocity.X = 8;
            }
            if (nowGp.DPad.Up == ButtonState.Pressed)
            {
                player.velocity.Y = -8;
            }
            if (nowGp.DPad.Down == ButtonState.Pressed)
            {
                player.velocity.Y = 8;
            }

            // Collision detection on Level Boundary
            player.position += player.velocity;
            // The player is kept inside x 128 to 900 and y 136 to 600.
            if (player.position.Y < 136)
            {
                player.position.Y = 136;
            }
            if (player.position.Y > 600)
            {
                player.position.Y = 600;
            }
            if (player.position.X < 128)
            {
                player.position.X = 128;
            }
            if (player.position.X > 900)
            {
                player.position.X = 900;
            }


            // // // // // // // // // // 
            // items...
            // // // // // // // // // // 
            foreach (GameObject item in collectables)
            {
                if (item.alive)
                {
                    item.position += item.velocity;
                    if (item.position.X < 0)
                    {
                        item.alive = false;
                    }
                }
            }

            // Every 60 ticks the first dead collectable respawns at the right edge (x 1280) with Y
            // from 136 to 585. If all are alive, none spawns. Its leftward speed is random 0 to 2,
            // plus wave / 2 using integer division, plus 2; wave 5 gives 4 to 6 px per tick.
            counter[1] += 1;
            if(counter[1] >= 60)
            {
                counter[1] = 0;
                bool next = false;
                foreach (GameObject item in collectables)
                {
                    if (!item.alive && !next)
                    {
                        next = true;
                        item.alive = true;
                        item.position.X = 1280;
                        item.position.Y = random.Next(450) + 64 + 72;
                        item.velocity.Y = 0;
                        item.velocity.X = -(random.Next(3) + wave / 2 + 2);
                    }
                }
            }

            // // // // // // // // // //
            // enemies
            // // // // // // // // // //
            counter[2] += 1;
            // Every 1000 ticks the wave rises and enemies[wave + 1] joins; going from wave 3 to 4
            // activates enemies[5]. It starts off-screen at X 1280 to 2279. The r roll picks a
            // straight path (0), a climb at a third of its speed (1) or a dive at a third (2). For
            // example, X speed -4 gives Y -1.33 or 1.33.
            if (counter[2] >= 1000) // Next wave
            {
                counter[2] = 0;
                wave += 1;
                int q = wave + 1;
                enemies[q].alive = true;
                enemies[q].position.X =  random.Next(1000) + 1280;
                enemies[q].position.Y = random.Next(500) + 72 + 64;
                enemies[q].velocity.X = -(random.Next(3) + wave / 3 + 2);

                int r = random.Next(3);
                enemies[q].velocity.Y = 0;
                if (r == 1)
                {
                    enemies[q].velocity.Y = enemies[q].velocity.X / 3;
                }
                if (r == 2)
                {
                    enemies[q].velocity.Y = Math.Abs(enemies[q].velocity.X / 3);
                }
            }


            // Bricks and stars:
            // 0 = asteroid BACK
            // 1 = Star FORE
            // 2 = Star center
            // 3 = Star close

            for (int q = 0; q < 1; q++)
            {
                // The loop runs only for q = 0, so only bricks[0] moves by its own velocity. It
                // wraps from past x -900 back to 1300.
                bricks[q].position += bricks[q].velocity;
            }

            if (bricks[0].position.X < -900)
            {
                bricks[0].position.X = 1300;
            }

            // The three layers scroll at 0.4, 0.9 and 1.9 px per tick for parallax. Each wraps by
            // its own period of 64, 128 or 256, so its X stays within one period left of zero.
            bricks[1].position.X -= 0.4f;
            bricks[2].position.X -= 0.9f;
            bricks[3].position.X -= 1.9f;

            if (bricks[1].position.X < -64)
            {
                bricks[1].position.X += 64;
            }

            if (bricks[2].position.X < -128)
            {
                bricks[2].position.X += 128;
            }

            if (bricks[3].position.X < -256)
            {
                bricks[3].position.X += 256;
            }

            foreach (GameObject f in enemies) // for each enemy...
            {
                if (f.alive) // the guy or gal in question is currently alive
                {
                    // Enemies bounce between y 136 and 600. Math.Abs sets the direction rather
                    // than flipping it, so an enemy past a bound cannot jitter back and forth.
                    f.position += f.velocity;

                    // bounce if hit the up
                    if (f.position.Y < 136)
                    {
                        f.velocity.Y = Math.Abs(f.velocity.Y);
                    }
                    if (f.position.Y > 600)
                    {
                        f.velocity.Y = -Math.Abs(f.velocity.Y);
                    }


                    // An enemy leaving the left edge respawns off-screen to the right with the
                    // same speed rules as a new wave enemy. Its Y range here is 100 to 599.
                    if (f.position.X < 0) // See if hit the left
                    {
                        // Hit the left, so re-spawn it off screen
                        f.position.X = random.Next(1000) + 1280;
                        f.position.Y = random.Next(500) + 100;
                        f.velocity.X = -(random.Next(3) + wave / 3 + 2);

                        int q = random.Next(3);
                        f.velocity.Y = 0;
                        if (q == 1)
                        {
                            f.velocity.Y = f.velocity.X / 3;
                        }
                        if (q == 2)
                        {
                            f.velocity.Y = Math.Abs(f.velocity.X / 3);
                        }
                    }
                }
            }

            // // // // // // // // // // // // //
            // fire and bomb bullets...
            // // // // // // // // // // // // //


          

            tileOffset.X -= 0.05f;

            // The tile layer drifts 0.05 px per tick and wraps every 64 px.
            if (tileOffset.X <= -64)
            {
                tileOffset.X += 64;
            }


            // mine START
            if (eBullet[0].alive)
            {
                eBullet[0].position.X -= 2;
                if (eBullet[0].position.X < 0)
                {
                    eBullet[0].position.X = 1200 + random.Next(300) + 1;
                }
            }

            // The mine appears from wave 3 on. Its counter1 holds the next bullet slot it will
            // launch, starting at 1.
            if (wave > 2 && !eBullet[0].alive)
            {
                eBullet[0].position = new Vector2(1280, 580);
                eBullet[0].alive = true;
                eBullet[0].counter1 = 1;
            }

            // the Boom-Beams START
            if (wave > 4 && !eBullet[31].alive)
            {
                // eBullet[31] is the beam, active from wave 5 on. It starts below the screen at y
                // 750, so the wrap check in its update sends it to the top on the first tick.
                eBullet[31].position = new Vector2(0, 750);
                eBullet[31].alive = true;
            }


            // // // // // // // // // // // // //
            // update bullets...
            // // // // // // // // // // // // //

            // COUNTER6: 0 = fire, 1 = BOOM!

            if (eBullet[0].alive && random.Next(900) <= wave)
            {

                // random.Next(900) gives 0 to 899, so the mine fires with chance (wave + 1) / 900
                // per tick; wave 3 gives 4 in 900. Shots cycle through eBullet[1..30], and a slot
                // still in flight is reused and moved back to the mine.
                int q = eBullet[0].counter1; // finds the next in bullet line
                eBullet[q].alive = true;
                eBullet[q].position = eBullet[0].position;
                eBullet[0].counter1 += 1;

                if (eBullet[0].counter1 > 30)
                {
                    eBullet[0].counter1 = 1;
                }

            }





            for (int p = 1; p < 31; p++) // update the alive ones
            {
                if (eBullet[p].alive)
                {
                    // Mine shots rise diagonally, 1 left and 3 up per tick, and expire above y 10.
                    eBullet[p].position += new Vector2(-1, -3);
                    if (eBullet[p].position.Y < 10)
                    {
                        eBullet[p].alive = false;
                    }
                }
            }

            if (eBullet[31].alive)
            {
                // The beam falls 2 + 0.2 * wave px per tick, which is 3 at wave 5. After y 720 it
                // restarts at the top at a random x from 128 to 977.
                eBullet[31].position.Y += 2 + (wave * 0.2f);

                if (eBullet[31].position.Y > 720)
                {
                    eBullet[31].position.Y = 0;
                    eBullet[31].position.X = random.Next(850) + 128;
                }

            }

            // the Boom-Beams END
        }

        /// <summary>
        /// The cave, with the teleporter and its warp frames at the delivery zone, then bricks,
        /// the crate, aliens in their two frames, lasers, jet sparks, blood and Jack facing his
        /// way. The status strip sits below the floor at y 616.
        /// </summary>
        public void drawJetPackJack()
        {
            // Draws back to front, so later sprites cover earlier ones.
            drawTiles(Vector2.Zero, tile);
            spriteBatch.Draw(extraTex4, new Vector2(1056, 520), Color.White);
            // The teleporter's warp frames alternate every 5 ticks of aCounter, the same timing
            // the aliens use.
            if (aCounter < 5)
                spriteBatch.Draw(tBank[0], new Vector2(1056, 520), Color.White);
            else
                spriteBatch.Draw(tBank[1], new Vector2(1056, 520), Color.White);
            drawBricks();
            drawCollectables();
            foreach (GameObject alien in enemies)
            {
                if (alien.alive)
                {
                    // Brain b takes alien b's frames: alien 1 is the enemy's own sprite and
                    // extraTex2, aliens 2 to 4 are tBank[2..7] in pairs.
                    Texture2D first = alien.sprite;
                    Texture2D second = extraTex2;
                    if (alien.brain > 1)
                    {
                        first = tBank[alien.brain * 2 - 2];
                        second = tBank[alien.brain * 2 - 1];
                    }
                    if (aCounter < 5)
                        spriteBatch.Draw(first, alien.position, Color.White);
                    else
                        spriteBatch.Draw(second, alien.position, Color.White);
                }
            }
            drawPBullets();
            foreach (GameObject spark in star)
            {
                if (spark.alive)
                    spriteBatch.Draw(spark.sprite, spark.position, Color.White);
            }
            drawSplatter();
            if (player.alive)
            {
                // counter1 1 (facing left) uses the player's own sprite; any other value uses
                // extraTex1.
                if (player.counter1 == 1)
                    spriteBatch.Draw(player.sprite, player.position, Color.White);
                else
                    spriteBatch.Draw(extraTex1, player.position, Color.White);
                // While carrying (counter3 2), the crate sprite is drawn 20 px above the player.
                if (player.counter3 == 2)
                    spriteBatch.Draw(collectables[1].sprite, player.position - new Vector2(0, 20), Color.White);
            }
            spriteBatch.Draw(extraTex5, new Vector2(128, 616), Color.White);
            // CRATES shows counter2, the number of deliveries still needed to finish the level.
            spriteBatch.DrawString(font, "SCORE " + score + "   LIVES " + lives + "   LEVEL " + wave + "   CRATES " + player.counter2, new Vector2(136, 620), Color.White);
        }

        /// <summary>
        /// The sea, the ship far behind, three coral layers scrolling at their own speeds, then
        /// the fish, barrels, spills and the anchor, with the status bar and the health bar
        /// (lives is health, 1000 at most). Lost life is this game's end.
        /// </summary>
        public void drawFishyFishy()
        {
            drawTiles(new Vector2(tileOffset.X, 0), extraTex1);
            spriteBatch.Draw(extraTex2, bricks[0].position, Color.White);
            drawCoral(bricks[1].position, extraTex3);
            drawCoral(bricks[2].position, extraTex4);
            drawCoral(bricks[3].position, extraTex5);
            drawCollectables();
            drawEnemies();
            drawEBullets();
            drawPlayer();
            spriteBatch.Draw(tBank[0], new Vector2(128, 72), Color.White);
            // The bar's width is scaled by health out of 1000, so 500 health draws half of
            // tBank[1]. Math.Max stops a negative health value from giving a negative width.
            spriteBatch.Draw(tBank[1], new Rectangle(880, 96, tBank[1].Width * Math.Max(lives, 0) / 1000, tBank[1].Height), Color.White);
            spriteBatch.DrawString(font, "SCORE " + score + "   HEALTH " + lives + "   WAVE " + wave, new Vector2(140, 90), Color.White);
            // While the lost-life state holds, the game over text and final score are drawn
            // centred over the scene.
            if (gameState == GameRunning.GS_LOSTLIFE)
            {
                CentreText(bigFont, "GAME OVER", 308, 640, Color.PaleGoldenrod);
                CentreText(font, "SCORE " + score, 358, 640, Color.Goldenrod);
            }
        }
    }
}
