/*
 * Runs and draws two minigames that share the same Game1 fields. The first is a scrolling car
 * race: the ground, bullets, cars and bricks all move down by theSpeed each frame, and the
 * player's car stays at a fixed height. The second has four toilets catching falling objects.
 * updateDesertRace works in a fixed order. First the once-a-second timer ticks, then hits are
 * checked at the positions left by the previous frame, then gamepad input is read, and last
 * everything is moved and bricks that scroll off are recycled. updateHungryToilet moves four
 * mPlayer slots, from the pad or from one of three CPU behaviours, then spawns and moves eBullet
 * objects and raises theSpeed every wave. Both methods read and write shared state such as
 * theSpeed, wave, eBullet, enemies, the counter array and gameState.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using System;
namespace _ellaVio
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Advances the race by one frame. All the hit checks below run before any movement, so
        /// they use the positions left by the previous frame's movement steps at the end of this
        /// method.
        /// </summary>
        public void updateDesertRace()
        {

            // secondFrames counts frames inside one second. It wraps at 59, so the block below runs
            // once every 60 frames; secondsLeft is the countdown in those units.
            secondFrames--;
            if (secondFrames < 0)
            {
                secondFrames = 59;

            

                if (Guide.IsTrialMode)
                {
                    trialCounter = trialCounter + 1.6f;
                }

                // collectables[6].counter1 is the ammo shown as AMMO in drawDesertRace. counter3
                // counts these one-second passes, so every third second adds one round. A count
                // that passes 20 is stepped back, which caps ammo at 20: 20 becomes 21 and then
                // returns to 20.
                collectables[6].counter3++;
                if (collectables[6].counter3 == 3)
                {
                    collectables[6].counter3 = 0;
                    collectables[6].counter1++;
                    if (collectables[6].counter1 > 20)
                    {
                        collectables[6].counter1 = collectables[6].counter1 - 1;
                    }
                }

                // The game only ends once the count goes below zero, so TIME 0 stays on screen for
                // one full second. For example, 0 becomes -1, is clamped back to 0 for display,
                // and the game is over.
                secondsLeft--;
                if (secondsLeft<0)
                {
                    secondsLeft = 0;
                    secondFrames = 0;
                    player.alive = false;
                    bang[2].alive = true;
                    bang[2].position = player.position;
                    bang[2].counter1 = 1;
                    bang[2].counter2 = 20;
                    // Running out of time sets deathCounter to 200. The lost-life paths below use
                    // 60.
                    deathCounter = 200;
                    PlaySFX(1);
                    StopSFX(2);
                    gameState = GameRunning.GS_GAMEOVER;
                }
            }



            // Any live enemy bullet touching the player costs a life, and setting theSpeed to 0
            // stops the scrolling. player.counter6 takes the bullet's counter6, which the brick
            // recycling step sets to 1 or 2 depending on which side of the brick the bullet
            // spawned. The loop does not stop at the first hit, so with several bullets
            // overlapping, counter6 ends with the last one's value.
            foreach (GameObject b in eBullet)
            {
                if (b.alive)
                {
                    Rectangle c1 = b.hitBox();
                    if (c1.Intersects(player.hitBox()))
                    {
                        player.alive = false;
                        theSpeed = 0;
                        bang[2].alive = true;
                        bang[2].position = player.position;
                        bang[2].counter1 = 1;
                        bang[2].counter2 = 20;
                        deathCounter = 60;
                        PlaySFX(1);
                        StopSFX(2);
                        player.counter6 = b.counter6;
                        vibrate(up1, 20, 1);
                        gameState = GameRunning.GS_LOSTLIFE;
                    }
                }
            }


            //Lots if intersectionsssssss

            foreach (GameObject e in enemies)
            {
                if (e.alive)
                {
                    // md is a tall column reaching 64 pixels past each side of the car and running
                    // from y 72 to y 648. ld is the car's full sprite rectangle, not its hitBox.
                    Rectangle md = new Rectangle((int)e.position.X - 64, 72, 128 + e.sprite.Width, 576);
                    Rectangle ld = new Rectangle((int)e.position.X, (int)e.position.Y, e.sprite.Width, e.sprite.Height);
                    foreach (GameObject f in eBullet)
                    {
                        // A bullet inside the column makes the car swerve away from it, unless a
                        // shove cooldown (counter1) is running. random.Next(4)+1 gives 1 to 4. A
                        // bullet level with or left of the car sends it right, and a bullet to its
                        // right sends it left.
                        if (f.alive && md.Intersects(f.hitBox()) && e.counter1<=0)
                        {
                            if (f.position.X <= e.position.X)
                            {
                                e.velocity.X =  random.Next(4)+1;
                            }
                            if (f.position.X > e.position.X)
                            {
                                e.velocity.X = -(random.Next(4) + 1);
                            }
                        }
                        // A bullet touching the car's sprite destroys it for 1000 points. Brain 2
                        // cars give 2000 more, 3000 in all. updateResetCar then puts the car back
                        // into play.
                        if (f.alive && ld.Intersects(f.hitBox()))
                        {
                            PlaySFX(1);
                            bang[1].alive = true;
                            bang[1].position = e.position;
                            bang[1].counter1 = 1;
                            bang[1].counter2 = 20;
                            score = score + 1000;
                            if (e.brain == 2)
                            {
                                score = score + 2000;
                            }
                            updateResetCar(e);
                        }
                    }
                }
            }

            // Clears the flags for the car-to-car pass further down. flag1 marks a car already
            // handled in a contact this frame, and flag2 marks the car currently being tested so
            // it is never paired with itself.
            foreach (GameObject e in enemies)
            {
                if (e.alive)
                {
                    e.flag1 = false;
                    e.flag2 = false;
                }
            }


            Rectangle h;
            foreach (GameObject e in enemies)
            {
                // counter1 is the shove cooldown set by the push rules below. It counts down even
                // while the car is not alive.
                if (e.counter1 > 0)
                {
                    e.counter1--;
                }
                if (e.alive)
                {               
                    h = e.hitBox();
                    // Contact between the player and a car. Because the player's Y is always 500,
                    // the vertical result depends only on the car's Y. Car at 400: 500 > 442, so
                    // the car is nudged up and theSpeed becomes half its vertical speed. Car at
                    // 520: 500 < 520, so the car is pushed down and the player gains speed. Car at
                    // 480: neither test holds, so there is no vertical effect.
                    if (h.Intersects(player.hitBox()))
                    {
                        vibrate(up1, 5, 0.8f);
                        if (player.position.Y > e.position.Y + 42)
                        {
                            e.position.Y = e.position.Y - 5;
                            theSpeed = Math.Abs(e.velocity.Y) / 2;
                            e.velocity.Y -= 0.5f;
                        }
                        if (player.position.Y < e.position.Y)
                        {
                            e.position.Y = e.position.Y + 5;
                            theSpeed = theSpeed + 1;
                            e.velocity.Y += 0.5f;
                        }

                        // A car that is moving sideways toward the player drags the player with it
                        // by its own velocity.X.
                        if (player.position.X < e.position.X)
                        {
                            if (e.velocity.X < 0)
                            {
                                player.position.X = player.position.X + e.velocity.X;
                            }
                        }

                        if (player.position.X > e.position.X)
                        {
                            if (e.velocity.X > 0)
                            {
                                player.position.X = player.position.X + e.velocity.X;
                            }
                        }

                        // The player steering into a car shoves it at 1.2 times the player's
                        // sideways speed, so 6 becomes 7.2. The car then gets a 10-frame cooldown
                        // so its swerve logic does not undo the shove at once.
                        if (player.position.X <e.position.X)
                        {
                            if (player.velocity.X > 0)
                            {
                                e.velocity.X = player.velocity.X * 1.2f;
                                e.counter1 = 10;
                            }
                        }

                        if (player.position.X > e.position.X)
                        {
                            if (player.velocity.X < 0)
                            {
                                e.velocity.X = player.velocity.X * 1.2f;
                                e.counter1 = 10;
                            }
                        }

                        // A brain 3 car kills the player on any touch, after the push rules above
                        // have already run for that contact. The draw step tints these cars
                        // yellow.
                        if (e.brain == 3)
                        {
                            player.alive = false;
                            theSpeed = 0;
                            bang[2].alive = true;
                            bang[2].position = player.position;
                            bang[2].counter1 = 1;
                            bang[2].counter2 = 20;
                            deathCounter = 60;
                            PlaySFX(1);
                            StopSFX(2);
                            updateResetCar(e);
                            player.counter6 = 0;
                            gameState = GameRunning.GS_LOSTLIFE;
                        }

                    }
                }
            }

            // Resolves car-on-car contacts. A car that gets flagged in a contact is skipped later,
            // both as the outer car and as a partner, so each pair is handled at most once per
            // frame. The outer car may still hit several partners in its own inner loop.
            foreach (GameObject e in enemies)
            {
                if (e.alive)
                {
                    if (e.flag1 == false)
                    {
                        e.flag2 = true;
                        foreach (GameObject f in enemies)
                        {
                            if (f.alive)
                            {
                                if (f.flag1 == false)
                                {
                                    if (f.flag2 == false)
                                    {
                                        Rectangle rect1 = e.hitBox();
                                        Rectangle rect2 = f.hitBox();
                                        if (rect1.Intersects(rect2))
                                        {
                                            e.flag1 = true;
                                            f.flag1 = true;

                                            // The vertical rules run one after another on
                                            // positions already changed by the earlier rules, so
                                            // more than one can apply. For example, with e at 500
                                            // and f at 400, the first rule moves f to 395 and sets
                                            // its speed to e's minus 0.5. The last rule then holds
                                            // too (395 < 500), moving e to 505 and shifting both
                                            // speeds by 0.5.
                                            if (e.position.Y > f.position.Y + 42)
                                            {
                                                f.position.Y = f.position.Y - 5;
                                                f.velocity.Y = e.velocity.Y -0.5f;
                                            }
                                            if (f.position.Y > e.position.Y + 42)
                                            {
                                                e.position.Y = e.position.Y - 5;
                                                e.velocity.Y = f.velocity.Y -0.5f;
                                            }
                                            if (e.position.Y < f.position.Y)
                                            {
                                                f.position.Y = f.position.Y + 5;                                                
                                                e.velocity.Y -= 0.5f;
                                                f.velocity.Y += 0.5f;
                                            }
                                            if (f.position.Y < e.position.Y)
                                            {
                                                e.position.Y = e.position.Y + 5;
                                                f.velocity.Y -=0.5f;
                                                e.velocity.Y +=0.5f;
                                            }

                                            // These sideways shoves work as in the player rules: a
                                            // car moving toward the other passes on 1.2 times its
                                            // speed and sets the other's 10-frame cooldown. The
                                            // rules are checked in both directions.
                                            if (e.position.X < f.position.X)
                                            {
                                                if (e.velocity.X > 0)
                                                {
                                                    f.velocity.X = e.velocity.X * 1.2f;
                                                    f.counter1 = 10;
                                                }
                                            }
                                            if (e.position.X > f.position.X)
                                            {
                                                if (e.velocity.X < 0)
                                                {
                                                    f.velocity.X = e.velocity.X * 1.2f;
                                                    f.counter1 = 10;
                                                }
                                            }

                                            if (f.position.X < e.position.X)
                                            {
                                                if (f.velocity.X > 0)
                                                {
                                                    e.velocity.X = f.velocity.X * 1.2f;
                                                    e.counter1 = 10;
                                                }
                                            }
                                            if (f.position.X > e.position.X)
                                            {
                                                if (f.velocity.X < 0)
                                                {
                                                    e.velocity.X = f.velocity.X * 1.2f;
                                                    e.counter1 = 10;
                                                }
                                            }


                                        }
                            
                                    }
                                }

                            }
                        }
                        // Clearing flag2 lets this car be a partner when later cars are the outer
                        // car.
                        e.flag2 = false;
                    }
                }
            }


             Rectangle a;
            // Player bullets against cars. Brains 1 and 3 are destroyed for 1000 points and sent
            // to y 800, below the player, with an upward speed of -10 to -19 (random.Next(10)
            // gives 0 to 9). That is still inside the -1440 to 900 range, so they drive back up
            // instead of being reset. Brain 2 cars absorb the bullet without harm, and other brain
            // values let it pass.
            foreach (GameObject b in pBullet)
            {
                if (b.alive)
                {
                    foreach (GameObject c in enemies)
                    {
                        if (c.alive && b.alive)
                        {
                            a = b.hitBox();
                            if (a.Intersects(c.hitBox()))
                            {
                                if (c.brain == 1 || c.brain == 3)
                                {
                                    b.alive = false;
                                    PlaySFX(1);
                                    bang[1].alive = true;
                                    bang[1].position = c.position;
                                    bang[1].counter1 = 1;
                                    bang[1].counter2 = 20;
                                    score = score + 1000;
                                    c.position.Y = 800;
                                    c.velocity = new Vector2(0, -10 - random.Next(10));
                                }
                                if (c.brain == 2)
                                {
                                    b.alive = false;

                                }
                            }
                        }
                    }
                }
            }

            // Collecting the checkpoint adds a wave and 30 seconds, then moves the checkpoint
            // further up each time. Reaching wave 1 puts it at -(485*64) = -31040, and wave 2 at
            // -(520*64) = -33280. It also brings one more car into play, at enemies[wave + 1], 230
            // pixels right of the checkpoint.
            if (collectables[0].alive)
            {
                if (collectables[0].hitBox().Intersects(player.hitBox()))
                {
                    wave++;
                    secondsLeft = secondsLeft + 30;
                    PlaySFX(0);
                    collectables[0].position.Y = -((450 + (wave) * 35) * 64);
                    enemies[wave + 1].alive = true;
                    enemies[wave + 1].position = new Vector2(collectables[0].position.X+230,0);
                    enemies[wave + 1].velocity = new Vector2(0, -10);

                    updateResetCar(enemies[wave + 1]);
                }
            }
            //Control   


            oldGp = nowGp;
            // Pausing needs Start to go from released to pressed, so holding the button does not
            // pause again.
            nowGp = GamePad.GetState(up1);
            if (nowGp.Buttons.Start == ButtonState.Pressed)
            {
                if (oldGp.Buttons.Start == ButtonState.Released)
                {
                    paused = true;
                }
            }

            // The trigger fires only on the frame it crosses 0.15, so holding it gives one shot.
            // If there is ammo, the flip flag makes sure only the first dead pBullet is launched,
            // 16 and 20 pixels from the player's corner, at -25 pixels per frame.
            if (nowGp.Triggers.Right > 0.15f)
            {
                if (oldGp.Triggers.Right <= 0.15f)
                {
                    if (collectables[6].counter1 > 0)
                    {
                        collectables[6].counter1 = collectables[6].counter1 - 1;
                        bool flip = false;
                        PlaySFX(3);
                        foreach (GameObject f in pBullet)
                        {
                            if (f.alive == false)
                            {
                                if (flip == false)
                                {
                                    f.alive = true;
                                    flip = true;
                                    f.position = new Vector2(player.position.X + 16, player.position.Y + 20);
                                    f.velocity = new Vector2(0, -5 * 5f);
                                }
                            }
                        }
                    }
                }
            }

            // The stick gives up to plus or minus 6. A pressed D-pad sets exactly 6, and right
            // wins if both are held.
            player.velocity.X = nowGp.ThumbSticks.Left.X * 3 * 2;
            if (nowGp.DPad.Left == ButtonState.Pressed)
            {
                player.velocity.X = -3 * 2;
            }
            if (nowGp.DPad.Right == ButtonState.Pressed)
            {
                player.velocity.X = 3*2;
            }
            // The right stick past plus or minus 0.2 speeds up or brakes. Braking is six times
            // stronger: full forward adds 0.05 per frame, so 0 to 20 takes 400 frames, while full
            // back takes off 0.3 per frame. Inside the dead zone the car coasts down by 0.03 per
            // frame.
            if (nowGp.ThumbSticks.Right.Y > 0.2f)
            {
                theSpeed = theSpeed + nowGp.ThumbSticks.Right.Y * 0.05f;
            }
            if (nowGp.ThumbSticks.Right.Y < -0.2f)
            {
                theSpeed = theSpeed + nowGp.ThumbSticks.Right.Y * 0.3f;
            }
            if ((nowGp.ThumbSticks.Right.Y < -0.2f) == false)
            {
                if ((nowGp.ThumbSticks.Right.Y > 0.2f) == false)
                {
                    theSpeed = theSpeed -0.03f;
                }
            }
            
            // Only X is integrated. It is clamped to between 128 and 1152 minus the sprite width,
            // and Y is pinned to 500 every frame.
            player.position = player.position + player.velocity;
            if (player.position.X < 128)
            {
                player.position.X = 128;
            }
            if (player.position.X > 1152 - player.sprite.Width)
            {
                player.position.X = 1152 - player.sprite.Width;
            }
            player.position.Y = 500;


            // theSpeed is kept in the range 0 to 20 after all input and collision changes.
            // Everything below scrolls by this value.
            if (theSpeed < 0)
            {
                theSpeed = 0;
            }
            if (theSpeed > 20 )
            {
                theSpeed = 20;
            }

            // Wraps the scroll offset into the range 0 to 64. Because theSpeed is at most 20, one
            // subtraction is enough. drawDesertRace draws the tiles 64 pixels higher to cover the
            // gap this leaves at the top.
            tileOffset.Y = tileOffset.Y + theSpeed;
            if (tileOffset.Y >= 64)
            {
                tileOffset.Y = tileOffset.Y - 64;
            }
            if (collectables[0].alive)
            {
                collectables[0].position.Y = collectables[0].position.Y +theSpeed;
            }

            // In the race, enemy bullets have no speed of their own and only scroll with the
            // ground. One that passes y 648 has been dodged and gives 5 points.
            foreach (GameObject b in eBullet)
            {
                if (b.alive)
                {
                    b.position.Y = b.position.Y +theSpeed;
                    if (b.position.Y > 648)
                    {
                        b.alive = false;
                        score = score + 5;
                    }
                }
            }

            // Cars move by their own velocity plus the scroll, so what shows on screen is the
            // relative speed. A car at -10 with the player at speed 20 drifts down 10 pixels per
            // frame. The nudges hold velocity.Y roughly between -20 and -3.
            foreach (GameObject b in enemies)
            {
                if (b.alive)
                {
                    b.position = b.position + b.velocity;
                    b.position.Y =b.position.Y+theSpeed;
              
                    if (b.velocity.Y < -19.5f)
                    {
                        b.velocity.Y = b.velocity.Y + 0.5f ;
                    }
                    if (b.velocity.Y > -3)
                    {
                        b.velocity.Y = b.velocity.Y - 0.5f;
                    }

                    // A car more than 1440 pixels above the top or below y 900 is handed to
                    // updateResetCar.
                    if (b.position.Y < -1440 || b.position.Y > 900)
                    {
                        updateResetCar(b);
                    }
                }
            }

            // Player bullets also get the scroll added, so with velocity -25 their net climb is 25
            // minus theSpeed, which is 5 to 25 pixels per frame. They are removed above y 50.
            foreach (GameObject b in pBullet)
            {
                if (b.alive)
                {
                    b.position = b.position + b.velocity;
                    b.position.Y = b.position.Y +theSpeed;
                    if (b.position.Y < 50)
                    {
                        b.alive = false;
                    }
                }
            }

            // Bricks form a looping strip 768 pixels tall (24*32). Each brick that scrolls past
            // the bottom is lifted by exactly 768. It then shifts 64 pixels according to
            // counter[3] (1 is left, 2 is right, 0 is straight) and is clamped to 128 to 704.
            foreach (GameObject b in bricks)
            {
                if (b.alive)
                {
                    b.position.Y =b.position.Y +theSpeed;
                    if (b.position.Y >= 24 * 32)
                    {
                        counter[2]--;
                        b.position.Y =  b.position.Y - (24 * 32);
                        if (counter[3] == 1)
                        {
                            b.position.X = b.position.X - 64;
                        }
                        if (counter[3] == 2)
                        {
                            b.position.X = b.position.X + 64;
                        }
                        if (b.position.X < 128)
                        {
                            b.position.X = 128;
                        }
                        if (b.position.X > 704)
                        {
                            b.position.X = 704;
                        }
                        // While the checkpoint is still above y 12, it follows the X of each
                        // recycled brick.
                        if (collectables[0].position.Y < 12)
                        {
                            collectables[0].position.X = b.position.X;
                        }
                      
                        // Each recycled brick spawns two enemy bullets at y 0 in the first two
                        // dead slots. The first goes just left of the brick with counter6 1, the
                        // second 448 pixels (7*64) to its right with counter6 2. fa == 1 is tested
                        // before fa == 0, so the slot that just took the first bullet cannot take
                        // the second in the same pass.
                        int fa = 0;
                        foreach (GameObject c in eBullet)
                        {
                            if (c.alive == false)
                            {
                                if (fa < 2)
                                {
                                     if (fa == 1)
                                    {
                                        c.alive = true;
                                        c.position = new Vector2(b.position.X + (7 * 64), 0);
                                        c.counter6 = 2;
                                        fa++;
                                    }
                                    if (fa == 0)
                                    {
                                        c.alive = true;
                                        c.position = new Vector2(b.position.X - c.sprite.Width, 0);
                                        c.counter6 = 1;

                                        fa++;
                                    }
                                }
                            }
                        }
                    }
                }
                // This check sits inside the brick loop, so it runs for each brick. After 12
                // recycles it picks a new drift. random.Next(5)+1 gives 1 to 5, and 3 to 5 become
                // 0, so left and right each have a 1 in 5 chance and straight has 3 in 5.
                if (counter[2] <= 0)
                {
                    counter[3] = random.Next(5)+1;
                    if (counter[3] > 2)
                    {
                        counter[3] = 0;
                    }
                    counter[2] = 12;
                }
            }

        }

       
        /// <summary>
        /// Advances the toilet game by one frame. It runs stomps and catches at the current
        /// positions, then each slot's movement, then bullet spawning and falling, and last the
        /// wave timer and pause.
        /// </summary>
        public void updateHungryToilet()
        {

            // Alternates between 1 and 2 each frame. drawHungryToilet uses it to rock moving
            // toilets from side to side.
            bCounter++;
            if (bCounter > 2)
            {
                bCounter = 1;
            }

            // ga stays true only if no live bullet is above y 360. In that case a bullet is
            // spawned this frame whatever the random roll.
            bool ga = true;

            // Here lives works as the game clock and is shown as TIME. counter[4] goes 1, 2, … 51,
            // then resets, so one unit is lost every 51 frames. Game over comes when it drops
            // below zero.
            counter[4]++;
            if (counter[4] > 50)
            {
                counter[4] = 0;
                lives--;
                if (Guide.IsTrialMode)
                {
                    trialCounter = trialCounter + 4;
                }

                if (lives < 0)
                {
                    deathCounter = 200;
                    gameState = GameRunning.GS_GAMEOVER;

                }

            }



            // Only slots 1 to 4 are played. Stun (counter6) ticks down first. A falling toilet
            // whose lower body, the sprite minus its top 33 pixels, overlaps another lower
            // toilet's body bounces up at -20. The one below is stunned for 120 frames, but an
            // existing stun is not extended, and it is pushed down at a speed of at least 1.
            for (int i = 1; i < 5; i++)
            {
                if (mPlayer[i].counter6 > 0)
                {
                    mPlayer[i].counter6 = mPlayer[i].counter6 - 1;
                }
                if (mPlayer[i].velocity.Y > 0)
                {
                    for (int q = 1; q < 5; q++)
                    {


                        if (q != i)
                        {
                            Rectangle rect1 = new Rectangle((int)mPlayer[i].position.X, (int)mPlayer[i].position.Y + 33, mPlayer[i].sprite.Width, mPlayer[i].sprite.Height - 33);
                            Rectangle rect2 = new Rectangle((int)mPlayer[q].position.X, (int)mPlayer[q].position.Y + 33, mPlayer[q].sprite.Width, mPlayer[q].sprite.Height - 33);
                            if (rect1.Intersects(rect2))
                            {
                                if (mPlayer[i].position.Y < mPlayer[q].position.Y)
                                {
                                    if (mPlayer[q].counter6 <= 0)
                                    {
                                        mPlayer[q].counter6 = 120;
                                    }
                                    PlaySFX(1);
                                    mPlayer[i].velocity.Y = -20;
                                    if (mPlayer[q].velocity.Y < 1)
                                    {
                                        mPlayer[q].velocity.Y = 1;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Catching uses the same lower-body rectangle. Each catch adds to counter5, which the
            // draw step shows as that toilet's score. A bullet that is neither caught nor past y
            // 648 keeps falling.
            foreach (GameObject b in eBullet)
            {
                if (b.alive)
                {
                    if (b.position.Y < 360)
                    {
                        ga = false;
                    }
                    for (int i = 1; i < 5; i++)
                    {
                        Rectangle rect2 = new Rectangle((int)mPlayer[i].position.X, (int)mPlayer[i].position.Y + 33, mPlayer[i].sprite.Width, mPlayer[i].sprite.Height - 33);
                        if (rect2.Intersects(b.hitBox()))
                        {
                            mPlayer[i].counter5++;
                            PlaySFX(0);
                            b.alive = false;
                        }
                    }
                    if (b.alive)
                    {
                        if (b.position.Y > 648)
                        {
                            b.alive = false;
                        }
                    }
                }
            }

            // A human slot reads the pad chosen by setIndex(gNum[i]). That overwrites nowGp, which
            // is why the pause check at the end uses its own nowGp3 and oldGp3.
            for (int i = 1; i < 5; i++)
            {
                if (mPlayer[i].cpu == false)
                {
                    nowGp = GamePad.GetState(setIndex(gNum[i]));
                    // push is the walking speed, 8 by default. counter4 runs a dash: X sets it to
                    // 12 only once it has counted all the way down to -120. For the next frames
                    // push is 8 plus counter4, which is 20, 19 and so on back to 8, and the dash
                    // can be used again 132 frames after the press. While stunned, push is 0.
                    float push = 8;
                    if (mPlayer[i].counter4 > 0)
                    {
                        push = push + mPlayer[i].counter4 * 1;
                    }
                    if (mPlayer[i].counter4> -120)
                    {
                        mPlayer[i].counter4 = mPlayer[i].counter4 - 1;
                    }
                    if (mPlayer[i].counter6> 0)
                    {
                        push = 0;
                    }

                    mPlayer[i].velocity.X = nowGp.ThumbSticks.Left.X * push;
                    if (nowGp.DPad.Left == ButtonState.Pressed)
                    {
                        mPlayer[i].velocity.X = -push;
                    }
                    if (nowGp.DPad.Right == ButtonState.Pressed)
                    {
                        mPlayer[i].velocity.X = push;
                    }
                    mPlayer[i].position.X = mPlayer[i].position.X + mPlayer[i].velocity.X;
                    if (mPlayer[i].position.X < 128)
                    {
                        mPlayer[i].position.X = 128;
                    }
                    if (mPlayer[i].position.X > 1152 - mPlayer[i].sprite.Width)
                    {
                        mPlayer[i].position.X = 1152 - mPlayer[i].sprite.Width;
                    }
                    if (nowGp.Buttons.X == ButtonState.Pressed)
                    {
                        if (mPlayer[i].counter4 < -119)
                        {
                            mPlayer[i].counter4 = 12;
                        }
                    }
                    // Gravity adds 1 per frame above the floor at y 580, and landing snaps the
                    // toilet to 580. A jump at -20 rises 20+19+…+1 = 210 pixels. It is allowed
                    // only on the floor and only when not stunned.
                    if (mPlayer[i].position.Y < 580)
                    {
                        mPlayer[i].velocity.Y = mPlayer[i].velocity.Y + 1;
                    }
                    if (mPlayer[i].position.Y > 580)
                    {
                        mPlayer[i].position.Y = 580;
                        mPlayer[i].velocity.Y = 0;
                    }
                    if (nowGp.Buttons.A == ButtonState.Pressed)
                    {
                        if (mPlayer[i].position.Y > 579)
                        {
                            if (mPlayer[i].counter6 <= 0)
                            {
                                mPlayer[i].velocity.Y = -20;
                                PlaySFX(2);
                            }
                        }
                    }
                }
                //CPU
                if (mPlayer[i].cpu == true)
                {
                    // Brain 1 chases the live bullet lowest on screen, the one with the largest Y.
                    // With no live bullets the target stays 0, so the toilet walks left until it
                    // is clamped at 128.
                    if (mPlayer[i].brain == 1)
                    {

                        float c = 0;
                        float maxDif = 0;
                        foreach (GameObject b in eBullet)
                        {
                            if (b.alive)
                            {
                                if (b.position.Y > maxDif)
                                {
                                    maxDif = b.position.Y;
                                    c = b.position.X;
                                }
                            }
                        }
                        float push = 8;
                        if (mPlayer[i].counter4 > 0)
                        {
                            push = push + mPlayer[i].counter4 * 1;
                        }
                        if (mPlayer[i].counter4 > -120)
                        {
                            mPlayer[i].counter4 = mPlayer[i].counter4 - 1;
                        }
                        if (mPlayer[i].counter6 > 0)
                        {
                            push = 0;
                        }

                        // A 15-pixel dead band around the target stops the toilet from jittering
                        // once it is roughly under it.
                        if (mPlayer[i].position.X < c)
                        {
                            mPlayer[i].velocity.X = push;
                        }
                        if (mPlayer[i].position.X > c+15)
                        {
                            mPlayer[i].velocity.X = -push;
                        }
                        if (mPlayer[i].position.X >= c && mPlayer[i].position.X <= c + 15)
                        {
                            mPlayer[i].velocity.X = 0;
                        }
                        mPlayer[i].position.X = mPlayer[i].position.X + mPlayer[i].velocity.X;
                        if (mPlayer[i].position.X < 128)
                        {
                            mPlayer[i].position.X = 128;
                        }
                        if (mPlayer[i].position.X > 1152 - mPlayer[i].sprite.Width)
                        {
                            mPlayer[i].position.X = 1152 - mPlayer[i].sprite.Width;
                        }
                        // CPU dashes and jumps are random rolls. Brain 1 dashes with a 1 in 100
                        // chance per frame and jumps with 1 in 200. They still need the same
                        // recharge, floor and stun conditions as a human.
                        if (random.Next(100) == 1)
                        {
                            if (mPlayer[i].counter4 < -119)
                            {
                                mPlayer[i].counter4 = 12;
                            }
                        }
                        if (mPlayer[i].position.Y < 580)
                        {
                            mPlayer[i].velocity.Y = mPlayer[i].velocity.Y + 1;
                        }
                        if (mPlayer[i].position.Y > 580)
                        {
                            mPlayer[i].position.Y = 580;
                            mPlayer[i].velocity.Y = 0;
                        }

                        if (random.Next(200) == 1)
                        {
                            if (mPlayer[i].position.Y > 579)
                            {
                                if (mPlayer[i].counter6 <= 0)
                                {
                                    PlaySFX(2);
                                    mPlayer[i].velocity.Y = -20;
                                }
                            }
                        }
                    }
                }

                 if (mPlayer[i].cpu == true)
                 {
                    // Brain 2 chases the bullet nearest to it horizontally, whatever its height.
                    // It dashes at 1 in 200 and jumps at 1 in 400. With no bullets it also heads
                    // for X 0 and is stopped at 128.
                    if (mPlayer[i].brain == 2)
                    {

                        float c = 0;
                        float maxDif = 2000;
                        foreach (GameObject b in eBullet)
                        {
                            if (b.alive)
                            {
                                float dif = Math.Abs(mPlayer[i].position.X - b.position.X);
                                if (dif < maxDif)
                                {
                                    maxDif = dif;
                                    c = b.position.X;
                                }

                            }
                        }
                        float push = 8;
                        if (mPlayer[i].counter4 > 0)
                        {
                            push = push + mPlayer[i].counter4 * 1;
                        }
                        if (mPlayer[i].counter4 > -120)
                        {
                            mPlayer[i].counter4 = mPlayer[i].counter4 - 1;
                        }
                        if (mPlayer[i].counter6 > 0)
                        {
                            push = 0;
                        }
                        if (mPlayer[i].position.X < c)
                        {
                            mPlayer[i].velocity.X = push;
                        }
                        if (mPlayer[i].position.X > c+15)
                        {
                            mPlayer[i].velocity.X = -push;
                        }
                        if (mPlayer[i].position.X >= c && mPlayer[i].position.X <= c + 15)
                        {
                            mPlayer[i].velocity.X = 0;
                        }
                        mPlayer[i].position.X = mPlayer[i].position.X + mPlayer[i].velocity.X;
                        if (mPlayer[i].position.X < 128)
                        {
                            mPlayer[i].position.X = 128;
                        }
                        if (mPlayer[i].position.X > 1152 - mPlayer[i].sprite.Width)
                        {
                            mPlayer[i].position.X = 1152 - mPlayer[i].sprite.Width;
                        }
                        if (random.Next(200) == 1)
                        {
                            if (mPlayer[i].counter4 < -119)
                            {
                                mPlayer[i].counter4 = 12;
                            }
                        }
                        if (mPlayer[i].position.Y < 580)
                        {
                            mPlayer[i].velocity.Y = mPlayer[i].velocity.Y + 1;
                        }
                        if (mPlayer[i].position.Y > 580)
                        {
                            mPlayer[i].position.Y = 580;
                            mPlayer[i].velocity.Y = 0;
                        }

                        if (random.Next(400) == 1)
                        {
                            if (mPlayer[i].position.Y > 579)
                            {
                                if (mPlayer[i].counter6 <= 0)
                                {
                                    PlaySFX(2);
                                    mPlayer[i].velocity.Y = -20;
                                }
                            }
                        }
                    }
                }
                 if (mPlayer[i].cpu == true)
                 {
                     // Brain 3 follows one eBullet by targetIndex. When that bullet is dead it
                     // moves to the next index, wrapping after 99. For that frame it aims at its
                     // own X, which falls in the dead band and holds it still. Its dash chance is
                     // 1 in 50.
                     if (mPlayer[i].brain == 3)
                     {

                         float c = mPlayer[i].position.X;
                         if (eBullet[mPlayer[i].targetIndex].alive)
                         {
                             c = eBullet[mPlayer[i].targetIndex].position.X;
                         }
                         else
                         {
                             mPlayer[i].targetIndex = mPlayer[i].targetIndex + 1;
                             if (mPlayer[i].targetIndex > 99)
                             {
                                 mPlayer[i].targetIndex = 0;
                             }
                         }
                         float push = 8;
                         if (mPlayer[i].counter4 > 0)
                         {
                             push = push + mPlayer[i].counter4 * 1;
                         }
                         if (mPlayer[i].counter4 > -120)
                         {
                             mPlayer[i].counter4 = mPlayer[i].counter4 - 1;
                         }
                         if (mPlayer[i].counter6 > 0)
                         {
                             push = 0;
                         }
                         mPlayer[i].velocity.X = 0;
                         if (mPlayer[i].position.X < c)
                         {
                             mPlayer[i].velocity.X = push;
                         }
                         if (mPlayer[i].position.X > c + 15)
                         {
                             mPlayer[i].velocity.X = -push;
                         }
                         if (mPlayer[i].position.X >= c && mPlayer[i].position.X <= c + 15)
                         {
                             mPlayer[i].velocity.X = 0;
                         }
                         mPlayer[i].position.X = mPlayer[i].position.X + mPlayer[i].velocity.X;
                         if (mPlayer[i].position.X < 128)
                         {
                             mPlayer[i].position.X = 128;
                         }
                         if (mPlayer[i].position.X > 1152 - mPlayer[i].sprite.Width)
                         {
                             mPlayer[i].position.X = 1152 - mPlayer[i].sprite.Width;
                         }
                         if (random.Next(50) == 1)
                         {
                             if (mPlayer[i].counter4 < -119)
                             {
                                 mPlayer[i].counter4 = 12;
                             }
                         }
                         if (mPlayer[i].position.Y < 580)
                         {
                             mPlayer[i].velocity.Y = mPlayer[i].velocity.Y + 1;
                         }
                         if (mPlayer[i].position.Y > 580)
                         {
                             mPlayer[i].position.Y = 580;
                             mPlayer[i].velocity.Y = 0;
                         }

                         // Brain 3 jump chance is 1 in 40 per frame.
                         if (random.Next(40) == 1)
                         {
                             if (mPlayer[i].position.Y > 579)
                             {
                                 if (mPlayer[i].counter6 <= 0)
                                 {
                                     PlaySFX(2);
                                     mPlayer[i].velocity.Y = -20;
                                 }
                             }
                         }
                     }
                 }
                // Vertical motion is applied after every branch for every slot, so a stomp bounce
                // and a jump both take effect here.
                mPlayer[i].position.Y = mPlayer[i].position.Y + mPlayer[i].velocity.Y;
            }



            // enemies[0] is the dropper. It jumps to a random X each frame: random.Next(1004)
            // gives 0 to 1003, so X is 128 to 1131.
            enemies[0].position.X = ((random.Next(1004)) + 128);

            // At most one bullet is spawned per frame, in the first dead slot: on a 1 in 30 roll,
            // or when ga says none are high on screen. Each bullet keeps the theSpeed it was
            // spawned with, so speed-ups only affect new bullets.
            if (random.Next(30) == 1 || ga)
            {
                bool flip = false;
                foreach (GameObject b in eBullet)
                {
                    if (b.alive == false)
                    {
                        if (flip == false)
                        {
                            b.alive = true;
                            b.position = new Vector2(enemies[0].position.X, 0);
                            b.velocity.Y = theSpeed;
                            b.velocity.X = 0;
                            flip = true;
                        }
                    }
                }
            }
            foreach (GameObject b in eBullet)
            {
                if (b.alive)
                {
                    b.position = b.position + b.velocity;
                }
            }

            // Every 600 frames a wave passes and theSpeed rises by 0.2, so five waves add 1.0 to
            // the fall speed of new bullets.
            leftToCome--;
            if (leftToCome < 1)
            {
                wave++;
                leftToCome = 60 * 10;
                theSpeed = theSpeed + 0.2f;
            }

            oldGp3 = nowGp3;
            // Start on pad up1 pauses only on a fresh press, checked against the previous frame
            // held in oldGp3.
            nowGp3 = GamePad.GetState(up1);
            if (nowGp3.Buttons.Start == ButtonState.Pressed)
            {
                if (oldGp3.Buttons.Start == ButtonState.Released)
                {
                    oldGp = nowGp3;
                    paused = true;
                }
            }
        }

        /// <summary>
        /// The desert scrolls down by tileOffset.Y, drawn one tile higher so no gap opens at the
        /// top. Cars are tinted as the title tells: blue bulletproof (brain 2), yellow explosive
        /// (brain 3).
        /// </summary>
        public void drawDesertRace()
        {
            drawTiles(tileOffset - new Vector2(0, 64), tile);
            drawBricks();
            drawEBullets();
            if (collectables[0].alive)
                spriteBatch.Draw(collectables[0].sprite, collectables[0].position, Color.White);
            foreach (GameObject car in enemies)
            {
                if (car.alive)
                {
                    Color tint = Color.White;
                    if (car.brain == 2)
                        tint = Color.Blue;
                    if (car.brain == 3)
                        tint = Color.Yellow;
                    spriteBatch.Draw(car.sprite, car.position, tint);
                }
            }
            drawPBullets();
            drawPlayer();
            drawBangs();
            // The HUD background is drawn over the play area at 128, 72, and the text lines sit 20
            // pixels apart inside it.
            spriteBatch.Draw(extraTex1, new Vector2(128, 72), Color.White);
            spriteBatch.DrawString(font, "TIME " + secondsLeft + "   CHECKPOINT " + wave, new Vector2(136, 76), Color.White);
            spriteBatch.DrawString(font, "SCORE " + score, new Vector2(136, 96), Color.White);
            // SPEED shows theSpeed truncated to a whole number, so 19.9 shows as 19.
            spriteBatch.DrawString(font, "AMMO " + collectables[6].counter1 + "   SPEED " + (int)theSpeed, new Vector2(136, 116), Color.White);
        }

        /// <summary>
        /// All four toilets, tinted per slot, rock from side to side on bCounter while they walk.
        /// Each shows its oranges above it, and whether a computer plays it or it is stunned.
        /// </summary>
        public void drawHungryToilet()
        {
            drawTiles(Vector2.Zero, tile);
            drawEBullets();
            for (int i = 1; i < 5; i++)
            {
                GameObject toilet = mPlayer[i];
                // Rotation turns the sprite around its centre. Adding centre to the position
                // offsets that origin, so an untilted toilet is drawn exactly at its position.
                Vector2 centre = new Vector2(toilet.sprite.Width / 2, toilet.sprite.Height / 2);
                float tilt = 0;
                if (toilet.velocity.X != 0)
                    tilt = bCounter == 1 ? 0.15f : -0.15f;
                // Slots run from 1 to 4, so the colour index is shifted down by one.
                spriteBatch.Draw(toilet.sprite, toilet.position + centre, null, playerColour[i - 1], tilt, centre, 1, SpriteEffects.None, 0);
                string label = "P" + i + " " + toilet.counter5;
                if (toilet.cpu)
                    label = "CPU " + toilet.counter5;
                if (toilet.counter6 > 0)
                    label = label + " STUN";
                spriteBatch.DrawString(font, label, toilet.position - new Vector2(0, 22), playerColour[i - 1]);
            }
            spriteBatch.Draw(player.sprite, new Vector2(128, 72), Color.White);
            // lives can drop to -1 on the last tick, so the display is held at 0.
            spriteBatch.DrawString(font, "TIME " + Math.Max(lives, 0), new Vector2(140, 90), Color.White);
        }
    }
}
