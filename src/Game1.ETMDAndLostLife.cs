/*
 * Runs the game logic for a four-player vertical shooter, the delay after a player dies in several
 * other game modes, and the title screen input, and draws the shooter. updateETMD first resolves
 * collisions: player shots against enemies, then ships against enemies, enemy bullets and
 * power-ups. It then reads four gamepads, moves and fires ships, moves shots and power-ups, steers
 * and spawns enemies, and advances the wave clock. Objects are held in fixed pools (pBullet,
 * eBullet, enemies, collectables, bang) whose alive flag marks a slot in use, and updateEnemyFire
 * and ETMDplayerFire fill the first dead slot. The counter fields on GameObject carry per-kind
 * state, such as a ship's hit timer, weapon and reload or an enemy's hit points, while counter[1]
 * and counter[2] form a percentage that ends the game below zero. updateLostLife branches on
 * gamePlaying and counts deathCounter down before returning to play, the title or game over.
 */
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
        /// <summary>
        /// Advances the shooter by one frame. Collisions are tested on last frame's positions
        /// before anything moves, so an object killed here is not moved this frame. The method can
        /// end by switching gameState to game over.
        /// </summary>
        public void updateETMD()
        {
            // trialCounter is set to 150 on every frame in which trial mode is on and the wave
            // number is above 6.
            if (Guide.IsTrialMode && wave > 6)
            {
                trialCounter = 150;
            }

            // Each live player shot is tested against every live enemy. A shot dies on its first
            // hit, so it hits only one of the enemies that overlap it.
            foreach (GameObject aShot in pBullet)
            {
                if (aShot.alive == true)
                {
                    foreach (GameObject anEnemy in enemies)
                    {
                        if (anEnemy.alive == true && aShot.alive == true)
                        {
                            if (aShot.hitBox().Intersects(anEnemy.hitBox()))
                            {
                                aShot.alive = false;
                                // counter1 on an enemy is its remaining hit points: the spawner
                                // gives 1 to every kind except the brain 3 crossers, which get 3
                                // and so take three shots.
                                anEnemy.counter1--;
                                if (anEnemy.counter1 < 1)
                                {
                                    bool done = false;
                                    // Explosions reuse the first dead bang slot; if every slot is
                                    // in use the kill happens with no explosion. counter1 = 2 and
                                    // counter2 = 20 start its animation frame and its lifetime.
                                    foreach (GameObject aBang in bang)
                                    {
                                        if (aBang.alive == false && done == false)
                                        {
                                            done = true;
                                            aBang.alive = true;
                                            aBang.position = anEnemy.position;
                                            aBang.counter1 = 2;
                                            aBang.counter2 = 20;

                                        }
                                    }
                                    // The enemy is marked dead only after the explosion has copied
                                    // its position, which frees its slot for the spawner.
                                    anEnemy.alive = false;

                                    // Points by kind: brain 1 gives 10, brains 2 and 4 give 30,
                                    // brain 3 gives 50. Enemies destroyed by ramming a ship below
                                    // score nothing.
                                    if (anEnemy.brain == 1)
                                    {
                                        score += 10;
                                    }
                                    if (anEnemy.brain == 2)
                                    {
                                        score += 30;
                                    }
                                    if (anEnemy.brain == 3)
                                    {
                                        score += 50;
                                    }
                                    if (anEnemy.brain == 4)
                                    {
                                        score += 30;
                                    }
                                }

                            }
                        }
                    }
                }
            }

            foreach (GameObject aShip in mPlayer)
            {
                // counter1 on a ship is its hit timer; while it is above zero the ship neither
                // rams enemies nor picks up power-ups.
                if (aShip.alive == true && aShip.counter1 <= 0)
                {
                    foreach (GameObject anEnemy in enemies)
                    {
                        if (anEnemy.alive == true)
                        {
                            if (aShip.hitBox().Intersects(anEnemy.hitBox()))
                            {
                                // Ramming kills the enemy outright whatever its hit points.
                                anEnemy.alive = false;
                                PlaySFX(0);
                                bool done = false;
                                foreach (GameObject aBang in bang)
                                {
                                    if (aBang.alive == false && done == false)
                                    {
                                        done = true;
                                        aBang.alive = true;
                                        aBang.position = anEnemy.position;
                                        aBang.counter1 = 2;
                                        aBang.counter2 = 20;

                                    }
                                }
                                // A hit sets a 100-frame hit timer and puts the ship back on
                                // weapon 1 (counter2) with a 15-frame fire interval (counter3).
                                aShip.counter1 = 100;
                                aShip.counter2 = 1;
                                aShip.counter3 = 15;
                            }
                        }
                    }
                }
            }

            // Enemy bullets are tested without looking at counter1, so a ship whose hit timer is
            // still running can be hit again, and the timer restarts at 100.
            foreach (GameObject aShip in mPlayer)
            {
                if (aShip.alive == true)
                {
                    foreach (GameObject aBullet in eBullet)
                    {
                        if (aBullet.alive == true)
                        {
                            if (aShip.hitBox().Intersects(aBullet.hitBox()))
                            {
                                // The bullet is used up, and the explosion is placed at the bullet
                                // rather than at the ship.
                                aBullet.alive = false;
                                PlaySFX(0);
                                bool done = false;
                                foreach (GameObject aBang in bang)
                                {
                                    if (aBang.alive == false && done == false)
                                    {
                                        done = true;
                                        aBang.alive = true;
                                        aBang.position = aBullet.position;
                                        aBang.counter1 = 2;
                                        aBang.counter2 = 20;

                                    }
                                }
                                aShip.counter1 = 100;
                                aShip.counter2 = 1;
                                aShip.counter3 = 15;
                            }
                        }
                    }
                }
            }

            foreach (GameObject aShip in mPlayer)
            {
                if (aShip.alive == true && aShip.counter1<=0)
                {
                    foreach (GameObject aPowerUp in collectables)
                    {
                        if (aPowerUp.alive == true)
                        {
                            if (aPowerUp.hitBox().Intersects(aShip.hitBox()))
                            {
                                aPowerUp.alive = false;
                                // The power-up colour picks the weapon and its fire interval: Red
                                // gives 1 and 8 frames, Green 2 and 12, Blue 3 and 18, Cyan 4 and
                                // 25. A larger interval means slower repeat fire.
                                if (aPowerUp.col == Color.Red)
                                {
                                    aShip.counter2 = 1;
                                    aShip.counter3 = 8;
                                }
                                if (aPowerUp.col == Color.Green)
                                {
                                    aShip.counter2 = 2;
                                    aShip.counter3 = 12;
                                }
                                if (aPowerUp.col == Color.Blue)
                                {
                                    aShip.counter2 = 3;
                                    aShip.counter3 = 18;
                                }
                                if (aPowerUp.col == Color.Cyan)
                                {
                                    aShip.counter2 = 4;
                                    aShip.counter3 = 25;
                                }

                            }
                        }
                    }
                }
            }

            // Keeping both the old and the new pad state means Start pauses only on the frame it
            // goes from released to pressed, so holding it does not pause again. Only pad up1 can
            // pause.
            oldGp = nowGp;
            nowGp = GamePad.GetState(up1);

            if (nowGp.Buttons.Start == ButtonState.Pressed)
            {
                if (oldGp.Buttons.Start == ButtonState.Released)
                {
                    paused = true;
                }
            }

            
                // Stick axes scale to at most 7 px per frame sideways and 6 vertically. Y is
                // negated because the stick reports up as positive while screen Y grows downward;
                // full stick up, Y = 1.0, gives velocity -6.
                mPlayer[1].velocity.X = nowGp.ThumbSticks.Left.X * 7;
                mPlayer[1].velocity.Y = -(nowGp.ThumbSticks.Left.Y * 6);

                // A held d-pad direction overrides the stick on that axis with full speed.
                if (nowGp.DPad.Left == ButtonState.Pressed)
                {
                    mPlayer[1].velocity.X = -7;
                }
                if (nowGp.DPad.Right == ButtonState.Pressed)
                {
                    mPlayer[1].velocity.X = 7;
                }
                if (nowGp.DPad.Up == ButtonState.Pressed)
                {
                    mPlayer[1].velocity.Y = -6;
                }
                if (nowGp.DPad.Down == ButtonState.Pressed)
                {
                    mPlayer[1].velocity.Y = 6;
                }
                
                // Pads up2 to up4 drive ships 2 to 4 the same way. Each ship's velocity is written
                // whether it is alive or not, but only live ships move below.
                oldGp2 = nowGp2;
                nowGp2 = GamePad.GetState(up2);
                mPlayer[2].velocity.X = nowGp2.ThumbSticks.Left.X * 7;
                mPlayer[2].velocity.Y = -(nowGp2.ThumbSticks.Left.Y * 6);

                if (nowGp2.DPad.Left == ButtonState.Pressed)
                {
                    mPlayer[2].velocity.X = -7;
                }
                if (nowGp2.DPad.Right == ButtonState.Pressed)
                {
                    mPlayer[2].velocity.X = 7;
                }
                if (nowGp2.DPad.Up == ButtonState.Pressed)
                {
                    mPlayer[2].velocity.Y = -6;
                }
                if (nowGp2.DPad.Down == ButtonState.Pressed)
                {
                    mPlayer[2].velocity.Y = 6;
                }

                oldGp3 = nowGp3;
                nowGp3 = GamePad.GetState(up3);
                mPlayer[3].velocity.X = nowGp3.ThumbSticks.Left.X * 7;
                mPlayer[3].velocity.Y = -(nowGp3.ThumbSticks.Left.Y * 6);

                if (nowGp3.DPad.Left == ButtonState.Pressed)
                {
                    mPlayer[3].velocity.X = -7;
                }
                if (nowGp3.DPad.Right == ButtonState.Pressed)
                {
                    mPlayer[3].velocity.X = 7;
                }
                if (nowGp3.DPad.Up == ButtonState.Pressed)
                {
                    mPlayer[3].velocity.Y = -6;
                }
                if (nowGp3.DPad.Down == ButtonState.Pressed)
                {
                    mPlayer[3].velocity.Y = 6;
                }
                oldGp4 = nowGp4;
                nowGp4 = GamePad.GetState(up4);
                mPlayer[4].velocity.X = nowGp4.ThumbSticks.Left.X * 7;
                mPlayer[4].velocity.Y = -(nowGp4.ThumbSticks.Left.Y * 6);

                if (nowGp4.DPad.Left == ButtonState.Pressed)
                {
                    mPlayer[4].velocity.X = -7;
                }
                if (nowGp4.DPad.Right == ButtonState.Pressed)
                {
                    mPlayer[4].velocity.X = 7;
                }
                if (nowGp4.DPad.Up == ButtonState.Pressed)
                {
                    mPlayer[4].velocity.Y = -6;
                }
                if (nowGp4.DPad.Down == ButtonState.Pressed)
                {
                    mPlayer[4].velocity.Y = 6;
                }

                // Ships occupy mPlayer slots 1 to 4. counter4 counts up toward the fire interval
                // counter3 and stops there, and the hit timer counter1 counts down to 0.
                for (int i = 1; i < 5; i++)
                {
                    if (mPlayer[i].alive == true)
                    {
                        if (mPlayer[i].counter4 < mPlayer[i].counter3)
                        {
                            mPlayer[i].counter4++;
                        }
                        if (mPlayer[i].counter1 > 0)
                        {
                            mPlayer[i].counter1--;
                        }

                        // Only live ships are moved, counted down and clamped; dead ones keep
                        // their last position.
                        mPlayer[i].position += mPlayer[i].velocity;
                        // Ships are kept within x 128 to 933 minus the sprite width (1061 - 128 =
                        // 933) and y 200 to 600, the lower part of the play field. Horizontal
                        // velocity is zeroed at the side walls.
                        if (mPlayer[i].position.X < 128)
                        {
                            mPlayer[i].position.X = 128;
                            mPlayer[i].velocity.X = 0;
                        }
                        if (mPlayer[i].position.X > 1061 - (128 + mPlayer[i].sprite.Width))
                        {
                            mPlayer[i].position.X = 1061 - (128 + mPlayer[i].sprite.Width);
                            mPlayer[i].velocity.X = 0;
                        }
                        if (mPlayer[i].position.Y < 200)
                        {
                            mPlayer[i].position.Y = 200;
                        }
                        if (mPlayer[i].position.Y > 600)
                        {
                            mPlayer[i].position.Y = 600;
                        }
                    }
                }


                // Holding A fires whenever counter4 has reached the interval. checkFire resets
                // counter4 to 0, but it does nothing while the hit timer runs, so the ship stays
                // ready to fire and shoots on the frame the timer reaches 0.
                if (nowGp.Buttons.A == ButtonState.Pressed && mPlayer[1].counter4 >= mPlayer[1].counter3)
                {
                    checkFire(1);
                }
                if (nowGp2.Buttons.A == ButtonState.Pressed && mPlayer[2].counter4 >= mPlayer[2].counter3)
                {
                    checkFire(2);
                }
                if (nowGp3.Buttons.A == ButtonState.Pressed && mPlayer[3].counter4 >= mPlayer[3].counter3)
                {
                    checkFire(3);
                }
                if (nowGp4.Buttons.A == ButtonState.Pressed && mPlayer[4].counter4 >= mPlayer[4].counter3)
                {
                    checkFire(4);
                }


                foreach (GameObject thePShot in pBullet)
                {
                    if (thePShot.alive == true)
                    {
                        thePShot.position += thePShot.velocity;

                        // Shots from either side die once they leave the 1280 by 720 screen, which
                        // frees the slot for reuse.
                        if (thePShot.position.X < 0 || thePShot.position.X > 1280 || thePShot.position.Y < 0 || thePShot.position.Y > 720)
                        {
                            thePShot.alive = false;
                        }
                    }
                }
                foreach (GameObject theCShot in eBullet)
                {
                    if (theCShot.alive == true)
                    {
                        theCShot.position += theCShot.velocity;

                        if (theCShot.position.X < 0 || theCShot.position.X > 1280 || theCShot.position.Y < 0 || theCShot.position.Y > 720)
                        {
                            theCShot.alive = false;
                        }
                    }
                }
                foreach (GameObject theCollectable in collectables)
                {
                    if (theCollectable.alive == true)
                    {
                        // Power-ups fall 2 px per frame and are freed once they pass the bottom of
                        // the screen.
                        theCollectable.position += new Vector2(0, 2);

                        if (theCollectable.position.Y > 720)
                        {
                            theCollectable.alive = false;
                        }
                    }
                }

                // Each frame a power-up appears with 1 chance in 700 in a random one of 20 slots.
                // If that slot is taken, the chance is lost for that frame. X ranges from 128 to
                // 892.
                int newColl = random.Next(700) + 1;
                if (newColl == 1)
                {
                    int count2 = random.Next(20);
                    if (collectables[count2].alive == false)
                    {
                        collectables[count2].alive = true;
                        collectables[count2].position = new Vector2(random.Next(765) + 128, 0);
                        // The colour set here decides which weapon the pickup gives, as mapped in
                        // the collision pass above.
                        int choice = random.Next(3) + 1;
                        if (choice == 1)
                        {
                            collectables[count2].col = Color.Red;
                        }
                        if (choice == 2)
                        {
                            collectables[count2].col = Color.Green;
                        }
                        if (choice == 3)
                        {
                            collectables[count2].col = Color.Blue;
                        }
                        if (choice == 4)
                        {
                            collectables[count2].col = Color.Cyan;
                        }
                    }
                }



                // Behaviour by brain: 1 falls straight and fires rarely, 2 falls fast while homing
                // on a ship, 3 crosses sideways and fires more often, and 4 falls while bouncing
                // between the walls.
                foreach (GameObject anEnemy in enemies)
                {
                    if (anEnemy.alive == true)
                    {
                        if (anEnemy.brain == 2)
                        {
                            // counter6 holds the index, 1 to 4, of the ship a brain 2 enemy homes
                            // on. A dead target is replaced by one random pick; if that ship is
                            // also dead, the enemy keeps its current velocity this frame.
                            if (mPlayer[anEnemy.counter6].alive == false)
                            {
                                anEnemy.counter6 = random.Next(4) + 1;
                            }
                            if (mPlayer[anEnemy.counter6].alive == true)
                            {
                                float target = mPlayer[anEnemy.counter6].position.X;

                                // Horizontal speed changes by 0.2 per frame toward the target's X
                                // and stops growing at about 4 either way, so the enemy swings
                                // past the ship and back rather than locking onto it.
                                if (target < anEnemy.position.X)
                                {
                                    if (anEnemy.velocity.X > -4)
                                    {
                                        anEnemy.velocity.X -= 0.2f;
                                    }
                                }
                                if (target > anEnemy.position.X)
                                {
                                    if (anEnemy.velocity.X < 4)
                                    {
                                        anEnemy.velocity.X += 0.2f;
                                    }
                                }

                            }

                        }

                        // Firing chance per frame is 1 in 500 for brain 1 and 1 in 100 for brain
                        // 3. Bullets start below the sprite and fall at 5 px per frame.
                        if (anEnemy.brain == 1 && random.Next(500) == 1)
                        {
                            updateEnemyFire(anEnemy.position+new Vector2(8,anEnemy.sprite.Height), new Vector2(0, 5));
                        }
                        if (anEnemy.brain == 3 && random.Next(100) == 1)
                        {
                            updateEnemyFire(anEnemy.position + new Vector2(25, anEnemy.sprite.Height), new Vector2(0, 5));
                        }

                        if (anEnemy.brain == 4)
                        {
                            // Brain 4 bounces between x 128 and 933 minus its width, reversing to
                            // 7 px per frame at each wall. The wall test runs before the move.
                            if (anEnemy.position.X <= 128)
                            {
                                anEnemy.position.X = 128;
                                anEnemy.velocity.X = 7;
                            }
                            if (anEnemy.position.X > 933 - anEnemy.sprite.Width)
                            {
                                anEnemy.position.X = 933 - anEnemy.sprite.Width;
                                anEnemy.velocity.X = -7;
                            }
                        }

                        anEnemy.position += anEnemy.velocity;
                        // Reaching y 658 costs percentage: brain 1 takes 0.5, brain 2 a whole 1,
                        // brain 4 takes 0.3. counter[2] is the tenths digit and borrows from
                        // counter[1]; from 98.2, losing 0.5 gives counter[2] = -3, which becomes 7
                        // with counter[1] at 97, that is 97.7.
                        if (anEnemy.position.Y > 658)
                        {
                            if (anEnemy.brain == 1)
                            {
                                anEnemy.alive = false;
                                counter[2] -= 5;

                                if (counter[2] < 0)
                                {
                                    counter[2] += 10;
                                    counter[1] -= 1;

                                }
                            }
                            if (anEnemy.brain == 2)
                            {
                                anEnemy.alive = false;
                                counter[1] -= 1;
                            }
                            if (anEnemy.brain == 4)
                            {
                                anEnemy.alive = false;
                                counter[2] -= 3;
                                if (counter[2] < 0)
                                {
                                    counter[2] += 10;
                                    counter[1] -= 1;
                                }
                            }

                        }
                        // A crosser is removed only once it is fully past the edge it is heading
                        // toward: left of 128 minus its width, or right of 933.
                        if (anEnemy.position.X < 128 - anEnemy.sprite.Width && anEnemy.velocity.X < 0 && anEnemy.brain == 3)
                        {
                            anEnemy.alive = false;
                        }
                        if (anEnemy.position.X > 933 && anEnemy.velocity.X > 0 && anEnemy.brain == 3)
                        {
                            anEnemy.alive = false;
                        }
                    }
                }


                // A spawn round happens when bankCount exceeds 41 - wave. That is every 41 frames
                // at wave 1 and every 32 frames at wave 10, so rounds come closer together as the
                // waves rise.
                bankCount++;
                bool potServe = false;

                if (bankCount > 41-wave)
                {
                    potServe = true;
                    bankCount = 0;
                }
                // Each spawn round makes numPlayers + 1 attempts. Each attempt picks one of 200
                // enemy slots at random and does nothing if that slot is in use, so a crowded
                // field spawns fewer enemies.
                for (int i = 0; i <= numPlayers; i++)
                {
                    if (potServe == true)
                    {
                        int l = random.Next(200);
                        // limiter widens the kinds on offer as the waves rise. Wave 1 allows
                        // choices 1 to 10, all plain brain 1 fallers. Wave 2 adds choice 11, the
                        // homing brain 2. From wave 10 on, limiter is capped at 19 and every kind
                        // can appear, though choices 1 to 10 still give plain fallers.
                        int limiter = 9 + wave;
                        if (limiter > 19)
                        {
                            limiter = 19;
                        }
                        int choice = random.Next(limiter) + 1;
                        if (enemies[l].alive == false)
                        {
                            if (choice < 11)
                            {
                                enemies[l].alive = true;
                                enemies[l].sprite = tBank[8];
                                // Top spawners get an X from 128 to 932 minus their width, so they
                                // fit inside the field, and a Y just above the field top at 72, so
                                // they slide into view.
                                enemies[l].position.X = random.Next(805 - enemies[l].sprite.Width) + 128;
                                enemies[l].position.Y = 72 - enemies[l].sprite.Height;
                                enemies[l].counter1 = 1;
                                enemies[l].brain = 1;
                                enemies[l].velocity = new Vector2(0, 0.6f);

                            }
                            if (choice == 11)
                            {
                                enemies[l].alive = true;
                                enemies[l].sprite = tBank[9];
                                enemies[l].position.X = random.Next(805 - enemies[l].sprite.Width) + 128;
                                enemies[l].position.Y = 72 - enemies[l].sprite.Height;
                                enemies[l].counter1 = 1;
                                enemies[l].brain = 2;
                                // The homing enemy picks a random target ship index from 1 to 4.
                                enemies[l].counter6 = random.Next(4) + 1;
                                enemies[l].velocity = new Vector2(0, 3);
                            }
                            if (choice == 12)
                            {
                                enemies[l].alive = true;
                                enemies[l].sprite = tBank[10];
                                // Crossers start at Y 72 to 471 minus their height, just outside
                                // the left or right field edge, moving inward at 2 px per frame
                                // with 3 hit points.
                                enemies[l].position.Y = random.Next(400 - enemies[l].sprite.Height) + 72;
                                int rdir = random.Next(2) + 1;
                                if (rdir == 1)
                                {
                                    enemies[l].position.X = 128 - enemies[l].sprite.Width;
                                    enemies[l].velocity.X = 2;
                                }
                                if (rdir == 2)
                                {
                                    enemies[l].position.X = 933;
                                    enemies[l].velocity.X = -2;
                                }
                                enemies[l].velocity.Y = 0;
                                enemies[l].counter1 = 3;
                                enemies[l].brain = 3;
                            }
                            // Choices 13 and 15 to 19 are brain 1 fallers with their own sprites
                            // and faster falls, from 0.9 up to 2.4 px per frame. Choice 14 is the
                            // bouncing brain 4.
                            if (choice == 13)
                            {
                                enemies[l].alive = true;
                                enemies[l].sprite = tBank[12];
                                enemies[l].position.X = random.Next(805 - enemies[l].sprite.Width) + 128;
                                enemies[l].position.Y = 72 - enemies[l].sprite.Height;
                                enemies[l].counter1 = 1;
                                enemies[l].brain = 1;
                                enemies[l].velocity = new Vector2(0, 0.9f);
                            }
                            if (choice == 14)
                            {
                                enemies[l].alive = true;
                                enemies[l].sprite = tBank[18];
                                enemies[l].position.X = random.Next(805 - enemies[l].sprite.Width) + 128;
                                enemies[l].position.Y = 72 - enemies[l].sprite.Height;
                                enemies[l].counter1 = 1;
                                enemies[l].brain = 4;
                                enemies[l].velocity = new Vector2(0, 1.6f);
                                int rdir = random.Next(2) + 1;
                                if (rdir == 1)
                                {
                                    enemies[l].velocity.X = -7;
                                }
                                if (rdir == 2)
                                {
                                    enemies[l].velocity.X = 7;
                                }

                            }
                            if (choice == 15)
                            {
                                enemies[l].alive = true;
                                enemies[l].sprite = tBank[13];
                                enemies[l].position.X = random.Next(805 - enemies[l].sprite.Width) + 128;
                                enemies[l].position.Y = 72 - enemies[l].sprite.Height;
                                enemies[l].counter1 = 1;
                                enemies[l].brain = 1;
                                enemies[l].velocity = new Vector2(0, 1.2f);

                            }
                            if (choice == 16)
                            {
                                enemies[l].alive = true;
                                enemies[l].sprite = tBank[14];
                                enemies[l].position.X = random.Next(805 - enemies[l].sprite.Width) + 128;
                                enemies[l].position.Y = 72 - enemies[l].sprite.Height;
                                enemies[l].counter1 = 1;
                                enemies[l].brain = 1;
                                enemies[l].velocity = new Vector2(0, 1.5f);
                            }
                            if (choice == 17)
                            {
                                enemies[l].alive = true;
                                enemies[l].sprite = tBank[15];
                                enemies[l].position.X = random.Next(805 - enemies[l].sprite.Width) + 128;
                                enemies[l].position.Y = 72 - enemies[l].sprite.Height;
                                enemies[l].counter1 = 1;
                                enemies[l].brain = 1;
                                enemies[l].velocity = new Vector2(0, 1.8f);
                            }
                            if (choice == 18)
                            {
                                enemies[l].alive = true;
                                enemies[l].sprite = tBank[16];
                                enemies[l].position.X = random.Next(805 - enemies[l].sprite.Width) + 128;
                                enemies[l].position.Y = 72 - enemies[l].sprite.Height;
                                enemies[l].counter1 = 1;
                                enemies[l].brain = 1;
                                enemies[l].velocity = new Vector2(0, 2.1f);
                            }
                            if (choice == 19)
                            {
                                enemies[l].alive = true;
                                enemies[l].sprite = tBank[17];
                                enemies[l].position.X = random.Next(805 - enemies[l].sprite.Width) + 128;
                                enemies[l].position.Y = 72 - enemies[l].sprite.Height;
                                enemies[l].counter1 = 1;
                                enemies[l].brain = 1;
                                enemies[l].velocity = new Vector2(0, 2.4f);
                            }
                        }
                    }
                }

                // counter[3] is a wave timer: every 750 frames the wave number rises by one, which
                // shortens the spawn gap and widens the enemy kinds.
                counter[3]--;
                if (counter[3] <= 0)
                {
                    counter[3] = 750;
                    wave++;
                }
                // A percentage below 0.0 ends the game. It is shown as 0.0, and deathCounter gets
                // 120 for the game-over state.
                if (counter[1] < 0)
                {
                    counter[1] = 0;
                    counter[2] = 0;
                    deathCounter = 120;
                    gameState = GameRunning.GS_GAMEOVER;
                }
        }

        /// <summary>
        /// Launches an enemy bullet from the first free eBullet slot, and drops the bullet if there
        /// is none. done stops any later free slots from being filled as well.
        /// </summary>
        public void updateEnemyFire(Vector2 origin, Vector2 direct)
        {
            bool done = false;
            foreach (GameObject aBullet in eBullet)
            {
                if (aBullet.alive == false && done == false)
                {
                    done = true;
                    aBullet.alive = true;
                    aBullet.position = origin;
                    aBullet.velocity = direct;
                }
            }
        }

        /// <summary>
        /// Fires the ship's current weapon, counter2, only for a live ship whose hit timer is
        /// exactly 0. It resets counter4 and plays sound 1 first. Weapon 1 fires one shot from
        /// offset 22, weapon 2 two parallel shots from offsets 6 and 36, weapon 3 a three-way
        /// spread with sideways speeds -4, 0 and 4, and weapon 4 one shot. All shots rise 10 px per
        /// frame, and the last argument is the tBank sprite index.
        /// </summary>
        public void checkFire(int pNum)
        {
            if (mPlayer[pNum].alive == true && mPlayer[pNum].counter1 == 0)
            {
                mPlayer[pNum].counter4 = 0;
                PlaySFX(1);
                if (mPlayer[pNum].counter2 == 1)
                {
                    ETMDplayerFire(mPlayer[pNum].position + new Vector2(22, 0), new Vector2(0, -10),3);
                }
                if (mPlayer[pNum].counter2 == 2)
                {
                    ETMDplayerFire(mPlayer[pNum].position + new Vector2(6, 0), new Vector2(0, -10),4);
                    ETMDplayerFire(mPlayer[pNum].position + new Vector2(36, 0), new Vector2(0, -10),4);
                }
                if (mPlayer[pNum].counter2 == 3)
                {
                    ETMDplayerFire(mPlayer[pNum].position + new Vector2(22, 0), new Vector2(-4, -10),5);
                    ETMDplayerFire(mPlayer[pNum].position + new Vector2(22, 0), new Vector2(0, -10),5);
                    ETMDplayerFire(mPlayer[pNum].position + new Vector2(22, 0), new Vector2(4, -10),5);
                }
                if (mPlayer[pNum].counter2 == 4)
                {
                    ETMDplayerFire(mPlayer[pNum].position + new Vector2(20, 0), new Vector2(0, -10),7);
                }
            }
        }

        /// <summary>
        /// Uses the same pooling as updateEnemyFire for player shots and also sets the sprite from
        /// tBank[gfx]. A spread that needs three slots may get fewer when the pool is nearly full.
        /// </summary>
        public void ETMDplayerFire(Vector2 origin, Vector2 vel, int gfx)
        {
            bool done = false;
            foreach (GameObject aShot in pBullet)
            {
                if (aShot.alive == false && done == false)
                {
                    aShot.alive = true;
                    aShot.position = origin;
                    aShot.velocity = vel;
                    aShot.sprite = tBank[gfx];
                    done = true;
                }
            }
        }

        /// <summary>
        /// Runs each frame while a player is dead, in whichever mode gamePlaying names. Each branch
        /// counts deathCounter down and then restores play or leaves for the title or game over.
        /// Lives are decremented here in the invaders and beans branches and only compared in the
        /// jet pack and blocks branches.
        /// </summary>
        public void updateLostLife()
        {
            if (gamePlaying == GameRunning.LAME_INVADERS)
            {
                deathCounter--;
                if (deathCounter <= 1)
                {
                    // The restart clears every enemy and shot and sets leftToCome back to
                    // leftToKill. A life is then spent, and with none left the game returns to the
                    // title screen rather than to game over.
                    player.alive = true;
                    foreach (GameObject anEnemy in enemies)
                    {
                        anEnemy.alive = false;
                    }
                    foreach (GameObject aShot in pBullet)
                    {
                        aShot.alive = false;
                    }
                    foreach (GameObject aBullet in eBullet)
                    {
                        aBullet.alive = false;
                    }
                    leftToCome = leftToKill;
                    lives--;
                    if (lives > 0)
                    {
                        gameState = GameRunning.GS_GAMERUNNING;
                    }
                    if (lives < 1)
                    {
                        gameState = GameRunning.GS_TITLESCREEN;
                    }
                }
            }
            if (gamePlaying == GameRunning.DESERT_RACE)
            {
                deathCounter--;
                // During this delay, enemies dodge any live enemy bullet inside a band 64 px wider
                // on each side than the sprite, from y 72 to y 648. They sidestep away from the
                // bullet at 1 to 4 px per frame.
                killPBullets();
                foreach (GameObject anEnemy in enemies)
                {
                    if (anEnemy.alive == true)
                    {
                        Rectangle repeller = new Rectangle((int)anEnemy.position.X - 64, 72, 128 + anEnemy.sprite.Width, 576);

                        foreach (GameObject ebul in eBullet)
                        {
                            if (ebul.alive && repeller.Intersects(ebul.hitBox()))
                            {
                                if (ebul.position.X <= anEnemy.position.X)
                                {
                                    anEnemy.velocity.X = random.Next(4) + 1;
                                }
                                if (ebul.position.X > anEnemy.position.X)
                                {
                                    anEnemy.velocity.X = -(random.Next(4) + 1);
                                }
                            }
                        }

                    }

                }

                foreach (GameObject anEnemy in enemies)
                {
                    if (anEnemy.alive == true)
                    {
                        // Enemies move by their own velocity plus theSpeed each frame. Beyond y
                        // -1440 or 1440, two screen heights, they are recycled at y 0 with an
                        // upward velocity of 5 to 15 px per frame and an X in a 300 px span
                        // starting at collectables[0].position.X + 64.
                        anEnemy.position += anEnemy.velocity;
                        anEnemy.position.Y += theSpeed;
                    if (anEnemy.position.Y<-1440 || anEnemy.position.Y>(720 * 2))
                        {
                            anEnemy.velocity = new Vector2(0, -(random.Next(11) + 5));
                            anEnemy.position = new Vector2(random.Next(300) + collectables[0].position.X + 64, 0);
                        }
                    }
                }


                // secondFrames counts frames from 59 down to 0, and secondsLeft drops by one each
                // time secondFrames wraps. The clock keeps running through the death delay and can
                // end the game from here.
                secondFrames--;
                if (secondFrames < 0)
                {
                    secondFrames = 59;
                    secondsLeft--;
                    if (secondsLeft < 0)
                    {
                        secondsLeft = 0;
                        deathCounter = 120;
                        gameState = GameRunning.GS_GAMEOVER;
                    }
                }
                    // After the delay the player is revived and shifted 200 px right when counter6
                    // is 1, or 200 px left when it is 2.
                    if (deathCounter <= 1)
                    {
                        player.alive = true;
                        if (player.counter6 == 1)
                        {
                            player.position.X += 200;
                        }
                        if (player.counter6 == 2)
                        {
                            player.position.X -= 200;
                        }
                        gameState = GameRunning.GS_GAMERUNNING;
                    }


                // Only bang[0] is animated in this mode: counter1 alternates between 1 and 2, and
                // counter2 counts its lifetime down until the explosion goes dead.
                if (bang[0].alive == true)
                {
                    bang[0].counter1++;
                    if (bang[0].counter1 > 2)
                    {
                        bang[0].counter1 = 1;
                    }
                    bang[0].counter2--;
                    if (bang[0].counter2 < 1)
                    {
                        bang[0].alive = false;
                    }
                }

            }
            if (gamePlaying == GameRunning.JET_PACK_JACK)
            {
                // updateSplatterDown runs on every frame of the delay. Lives are only checked
                // here, and zero lives leads to game over with a 200-frame deathCounter.
                updateSplatterDown();
               
                deathCounter--;
                if (deathCounter <= 0)
                {
                    if (lives < 1)
                    {
                        deathCounter = 200;
                        gameState = GameRunning.GS_GAMEOVER;
                    }
                    else
                    {
                        gameState = GameRunning.GS_GAMERUNNING;
                    }
                }
            }

            if (gamePlaying == GameRunning.ALL_YOUR_BEANS)
            {
                deathCounter--;
                if (deathCounter <= 0)
                {
                        // Here a life is spent after the delay. With lives left the board is
                        // reset: the player goes to (868, 588), all enemies are cleared, and slots
                        // 1 to wave come back at (160, 104) moving (4, 4) with a zeroed
                        // destination, so the enemy count equals the wave number. collectables[0]
                        // and the player's counter4 and counter5 are reset too.
                        lives--;
                        if (lives < 1)
                        {
                            deathCounter = 200;
                            gameState = GameRunning.GS_GAMEOVER;
                        }
                        else
                        {

                            player.alive = true;
                            player.position = new Vector2(868, 588);
                            foreach (GameObject anEnemy in enemies)
                            {
                                anEnemy.alive = false;
                            }
                            for (int i = 1; i <= wave; i++)
                            {
                                enemies[i].alive = true;
                                enemies[i].position = new Vector2(160, 104);
                                enemies[i].velocity = new Vector2(4, 4);
                                enemies[i].destination = new Vector2(0, 0);
                            }
                            collectables[0].counter1 = 0;
                            collectables[0].counter2 = 1;
                            collectables[0].alive = false;
                            player.counter5 = 1;
                            player.counter4 = 0;
                            gameState = GameRunning.GS_GAMERUNNING;
                        }
                }
            }
            if (gamePlaying == GameRunning.FISHY_FISHY)
            {
                deathCounter--;
                if (deathCounter <= 0)
                {
                    // This mode spends no lives and goes back to the title once the delay ends.
                    gameState = GameRunning.GS_TITLESCREEN;
                }
            }
            if (gamePlaying == GameRunning.REVENGE_OF_THE_BLOCKS)
            {
                // player.alive is forced false on every frame of the delay and set true again only
                // on restart.
                player.alive = false;
                deathCounter--;
                updateSplatterDown();
                if (deathCounter <= 0)
                {
                    if (lives < 1)
                    {
                        deathCounter = 250;
                        gameState = GameRunning.GS_GAMEOVER;
                    }
                    else
                    {
                        // With lives left, the brick field is emptied: theStack holds indices 0 to
                        // 199 in order, noStack is set to 199, its last index, all 200 bricks are
                        // dead, and both bullet pools are cleared.
                        leftToCome = 0;
                        for (int i = 0; i < 200; i++)
                        {
                            theStack[i] = i;
                            bricks[i].alive = false;
                        }
                        noStack = 199;
                        killEBullets();
                        killPBullets();

                        player.alive =true;
                        gameState = GameRunning.GS_GAMERUNNING;
                    }
                }
            }
        }

        /// <summary>
        /// Reads title screen input, edge-detected on pad up1 so a held button acts once. Start and
        /// X both go to GS_TITLESTARTSOLO, with matchType 1 or 3. B sets sectCD to 999 and
        /// theSection to 4. MediaPlayer.Stop runs every frame here, so no song plays on the title.
        /// </summary>
        public void updateTitleScreen()
        {
            MediaPlayer.Stop();
            oldGp = nowGp;
            nowGp = GamePad.GetState(up1);

            if (nowGp.Buttons.Start == ButtonState.Pressed)
            {
                if (oldGp.Buttons.Start == ButtonState.Released)
                {
                    matchType = 1;
                    gameState = GameRunning.GS_TITLESTARTSOLO;
                }
            }
            if (nowGp.Buttons.X == ButtonState.Pressed)
            {
                if (oldGp.Buttons.X == ButtonState.Released)
                {
                    matchType = 3;
                    gameState = GameRunning.GS_TITLESTARTSOLO;
                }
            }
            if (nowGp.Buttons.B == ButtonState.Pressed)
            {
                if (oldGp.Buttons.B == ButtonState.Released)
                {
                    sectCD = 999;
                    theSection = 4;
                }
            }

        }

          

        /// <summary>
        /// Aliens, shots, power-ups in their weapon colour and explosions, then the joined ships
        /// in their players' colours (banking left or right as they move, blinking while hit),
        /// with the side panel on the right.
        /// </summary>
        public void drawETMD()
        {
            // Drawing runs back to front: tiles, enemies, shots, power-ups, explosions and then
            // ships, so ships appear over everything else in the field.
            drawTiles(Vector2.Zero, tile);
            drawEnemies();
            drawEBullets();
            drawPBullets();
            foreach (GameObject powerUp in collectables)
            {
                // Each power-up is tinted with col, the same colour that decides its weapon on
                // pickup.
                if (powerUp.alive)
                    spriteBatch.Draw(powerUp.sprite, powerUp.position, powerUp.col);
            }
            drawBangs();
            for (int i = 1; i < 5; i++)
            {
                GameObject ship = mPlayer[i];
                // While counter1 counts down from 100, counter1 / 4 is odd for four frames and
                // even for the next four, so the ship blinks. 100 / 4 = 25 hides it, and 96 to 99
                // give 24 and show it. At 0 the ship is always drawn.
                if (ship.alive && ship.counter1 / 4 % 2 == 0)
                {
                    Texture2D look = ship.sprite;
                    // Moving left or right swaps in the banking sprites tBank[0] or tBank[2]; col
                    // still tints them in the player's colour.
                    if (ship.velocity.X < 0)
                        look = tBank[0];
                    if (ship.velocity.X > 0)
                        look = tBank[2];
                    spriteBatch.Draw(look, ship.position, ship.col);
                }
            }
            spriteBatch.Draw(extraTex1, new Vector2(933, 72), Color.White);
            spriteBatch.DrawString(font, "EARTH DEFENCE", new Vector2(945, 90), Color.White);
            // The percentage is printed as counter[1], a dot, then counter[2]. The borrow in
            // updateETMD keeps counter[2] between 0 and 9 once it starts there, so 97 and 7 show
            // 97.7%.
            spriteBatch.DrawString(bigFont, counter[1] + "." + counter[2] + "%", new Vector2(945, 115), Color.White);
            spriteBatch.DrawString(font, "SCORE " + score, new Vector2(945, 170), Color.White);
            spriteBatch.DrawString(font, "WAVE " + wave, new Vector2(945, 195), Color.White);
            // Each live ship gets a weapon line in its own colour, stacked 25 px apart starting at
            // y 245.
            for (int i = 1; i < 5; i++)
            {
                if (mPlayer[i].alive)
                    spriteBatch.DrawString(font, "P" + i + " WEAPON " + mPlayer[i].counter2, new Vector2(945, 220 + i * 25), mPlayer[i].col);
            }
        }
    }
}
