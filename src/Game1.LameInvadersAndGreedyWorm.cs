/*
 * Runs and draws two minigames inside Game1, and both use its shared fields and pooled arrays. The
 * shooter update reads pad up1 and moves the ship inside a fixed playfield. It also moves player
 * shots, four kinds of enemy and enemy bullets, and starts a new wave once every enemy of the
 * current wave has been spawned and killed. The worm update keeps four worms in enemies[0..3] on
 * the cell grid, with grid coordinates in position. It moves them one cell every leftToKill calls,
 * using leftToCome as the call counter. Pooled objects are switched on and off through their alive
 * flag, and all timers count calls.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace _ellaVio
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Game
    {
        /// <summary>
        /// Does work only while gameState is GS_GAMERUNNING. Each call runs these steps in order:
        /// collision tests at the current positions, input and ship movement, firing,
        /// shot-versus-enemy hits, movement of everything, spawning, the wave check and enemy fire.
        /// Because a death only changes gameState, the rest of the frame still runs after the ship
        /// is hit.
        /// </summary>
        public void updateLameInvaders()
        {
            if (gameState == GameRunning.GS_GAMERUNNING)
            {
                // In trial mode, trialCounter is set to 150 on every frame from wave 5 onward.
                if (Guide.IsTrialMode)
                {
                    if (this.wave > 4)
                    {
                        trialCounter = 150;
                    }
                }

                // handle collisions
                Rectangle pBox = new Rectangle((int)player.position.X + 6, (int)player.position.Y + 12, 61, 18);

                // pBox is 61 by 18 pixels, offset 6 right and 12 down from the ship's position. It
                // is used for enemy and enemy-bullet contact, while the orb pickup below uses
                // player.hitBox(). The loop does not stop at the first hit, so each overlapping
                // enemy plays the sound and vibrates again in the same frame.
                for (int a = 0; a < enemies.Length; a++)
                {
                    if (enemies[a].alive == true && pBox.Intersects(enemies[a].hitBox()) == true)
                    {
                        this.PlaySFX(0);
                        vibrate(up1, 20, 1.0f);
                        player.alive = false;
                    }
                }

                // Enemy bullets are tested against the same box as enemies, and a hit has the same
                // effect.
                for (int a = 0; a < eBullet.Length; a++)
                {
                    if (eBullet[a].alive == true && pBox.Intersects(eBullet[a].hitBox()) == true)
                    {
                        this.PlaySFX(0);
                        vibrate(up1, 20, 1.0f);
                        player.alive = false;
                    }
                }


                // counter[4] counts orbs collected. It shortens the shot cooldown and lengthens
                // the orb's respawn delay, and each pickup also adds 50 points.
                if (collectables[0].alive == true)
                {
                    Rectangle box = collectables[0].hitBox();                    
                    if (box.Intersects(player.hitBox()) == true)
                    {
                        collectables[0].alive = false;
                        counter[4] ++;
                        score = score + 50;
                    }
                }


                // A death resets counter[4] to 1, so every fire-rate gain is lost. The explosion
                // goes into the first free bang slot only, guarded by the spawned flag. If every
                // slot is busy, no explosion appears, but the state still changes.
                if (player.alive == false)
                {
                    counter[4] = 1;
                    deathCounter = 30;
                    bool spawned = false;
                    for (int a = 0; a < bang.Length; a++)
                    {
                        if (bang[a].alive == false && spawned == false)
                        {
                            spawned = true;
                            bang[a].alive = true;
                            bang[a].position = player.position;
                            bang[a].counter1 = 2;
                            bang[a].counter2 = 20;
                        }
                    }
                    this.gameState = GameRunning.GS_LOSTLIFE;
                }


                // Keeping the previous pad state means Start pauses only on the frame it goes from
                // released to pressed, not on every frame it is held.
                oldGp = nowGp;
                nowGp = GamePad.GetState(up1);

                if (nowGp.Buttons.Start == ButtonState.Pressed)
                {
                    if (oldGp.Buttons.Start == ButtonState.Released)
                    {
                        this.paused = true;
                    }
                }

                // The stick gives up to 6 pixels per frame on each axis. Y is negated because
                // stick-up is positive while screen Y grows downward. Any pressed D-pad direction
                // then overrides that axis at the full speed of 6.
                player.velocity.Y = -nowGp.ThumbSticks.Left.Y * 6.0f;
                player.velocity.X = nowGp.ThumbSticks.Left.X * 6.0f;

                if (nowGp.DPad.Up == ButtonState.Pressed)
                {
                    player.velocity.Y = -6;
                }

                if (nowGp.DPad.Down == ButtonState.Pressed)
                {
                    player.velocity.Y = 6;
                }

                if (nowGp.DPad.Left == ButtonState.Pressed)
                {
                    player.velocity.X = -6;
                }

                if (nowGp.DPad.Right == ButtonState.Pressed)
                {
                    player.velocity.X = 6;
                }

                player.position = player.position + player.velocity;

                // The ship is clamped after moving, so it never ends a frame outside the play
                // area. Y stays between 108, just below the status band, and 648 minus the sprite
                // height; with a 30-pixel sprite that is 618. X stays between 128 and 800.
                if (player.position.Y < 108)
                {
                    player.position.Y = 108;
                }
                if (player.position.Y > 648 - player.sprite.Height)
                {
                    player.position.Y = 648 - player.sprite.Height;
                }
                if (player.position.X < 128)
                {
                    player.position.X = 128;
                }
                if (player.position.X > (960 - 160))
                {
                    player.position.X = (960 - 160);
                }


                // shootCount is the firing cooldown in frames. It drops by one each frame before
                // the A check, so a shot fired with cooldown sc allows the next one exactly sc
                // frames later.
                if (this.shootCount > 0)
                {
                    this.shootCount--;
                }

                if (nowGp.Buttons.A == ButtonState.Pressed && this.shootCount < 1)
                {
                    bool spawned = false;
                    // Cooldown is 27 minus twice the orb count, with a floor of 3. After a death
                    // (counter[4] = 1) it is 25 frames. Six collected gives 15, and from 12
                    // collected on it stays at 3.
                    int sc = 27 - (counter[4] * 2);
                    if (sc < 3)
                    {
                        sc = 3;
                    }
                    // If no pBullet slot is free, nothing fires and shootCount stays 0, so firing
                    // is retried on the next frame A is held.
                    for (int a = 0; a < pBullet.Length; a++)
                    {
                        if (pBullet[a].alive == false && spawned == false)
                        {
                            pBullet[a].alive = true;
                            spawned = true;
                            this.PlaySFX(1);
                            this.shootCount = sc;
                            // A shot starts 60 pixels right and 25 down from the ship's position
                            // and moves 16 pixels per frame to the right.
                            pBullet[a].position.X = player.position.X + 60;
                            pBullet[a].position.Y = (player.position.Y + 25);
                            pBullet[a].velocity = new Vector2(16, 0);
                        }
                    }
                }

                // Each kill raises theSpeed by 0.01, which affects every enemy's later bounces and
                // every later spawn velocity. It also lowers leftToKill toward the wave's end,
                // starts an explosion in the first free bang slot and adds 10 points. A bullet
                // that scores a hit is consumed, so it cannot also kill a later enemy.
                for (int a = 0; a < enemies.Length; a++)
                {
                    if (enemies[a].alive == true)
                    {
                        for (int b = 0; b < pBullet.Length; b++)
                        {
                            // An enemy that one bullet has killed is not tested against the
                            // other bullets.
                            if (pBullet[b].alive == true && enemies[a].alive == true)
                            {
                                
                                if (enemies[a].hitBox().Intersects(pBullet[b].hitBox()))
                                {
                                    enemies[a].alive = false;
                                    pBullet[b].alive = false;
                                    this.theSpeed = this.theSpeed + 0.01f;
                                    this.leftToKill--;
                                    this.PlaySFX(0);
                                    bool spawned = false;
                                    for (int c = 0; c < bang.Length; c++)
                                    {
                                        if (bang[c].alive == false && spawned == false)
                                        {
                                            spawned = true;
                                            bang[c].alive = true;
                                            bang[c].position = enemies[a].position;
                                            bang[c].counter1 = 2;
                                            bang[c].counter2 = 20;
                                        }
                                    }
                                    score = score + 10;
                                }
                            }
                        }
                    }
                }

                // Shots move after the hit test, so a shot is tested at the spot where it was last
                // drawn. It is freed once its X passes 1280.
                for (int a = 0; a < pBullet.Length; a++)
                {
                    if (pBullet[a].alive == true)
                    {
                        pBullet[a].position = pBullet[a].position + pBullet[a].velocity;
                        if (pBullet[a].position.X > 1280)
                        {
                            pBullet[a].alive = false;
                        }
                    }
                }

                // The orb drifts 2 pixels left per frame and disappears once its X drops below 68.
                if (collectables[0].alive == true)
                {
                    collectables[0].position.X -= 2;
                    if (collectables[0].position.X < 68)
                    {
                        collectables[0].alive = false;
                    }
                }

                // counter[3] counts frames while no orb is present. The orb reappears when the
                // count passes 400 + 100 × wave + 100 × counter[4]. At wave 2 with counter[4] = 1
                // the limit is 700, so it shows on frame 701 at X 1200 and a random Y from 108 to
                // 607.
                if (collectables[0].alive == false)
                {
                    counter[3]++;
                    if (counter[3] > 400 + (wave * 100) + (counter[4] * 100))
                    {
                        collectables[0].alive = true;
                        collectables[0].position.X = 1200;
                        collectables[0].position.Y = (random.Next(500) + 72 + 36);
                        counter[3] = 0;
                    }
                }
                // counter4 holds the enemy kind. Kind 1 moves only vertically and snakes across
                // the screen. When it leaves the top going up or the bottom going down, it steps
                // one sprite width left and reverses at theSpeed. An enemy of any kind that passes
                // X 128 minus its width is removed and leftToCome is raised. An escaped enemy is
                // therefore spawned again, and the wave cannot end until it is killed.
                for (int a = 0; a < enemies.Length; a++)
                {
                    if (enemies[a].alive == true && enemies[a].counter4 == 1)
                    {
                        enemies[a].position = enemies[a].position + enemies[a].velocity;

                        if (enemies[a].position.Y < 36 - enemies[a].sprite.Height && enemies[a].velocity.Y < 0)
                        {
                            enemies[a].position.X -= enemies[a].sprite.Width;
                            enemies[a].velocity.Y = theSpeed;
                        }

                        if (enemies[a].position.Y > 720 && enemies[a].velocity.Y > 0)
                        {
                            enemies[a].position.X -= enemies[a].sprite.Width;
                            enemies[a].velocity.Y = -theSpeed;
                        }

                        if (enemies[a].position.X < 128 - enemies[a].sprite.Width)
                        {
                            enemies[a].alive = false;
                            leftToCome++;
                        }
                    }

                    // Kind 2 bounces between Y 116 and 600 at half theSpeed. Above 116 it is
                    // forced downward whatever its current direction. This means one spawned high
                    // with zero vertical speed starts to bounce, while one spawned lower keeps
                    // flying flat.
                    if (enemies[a].alive == true && enemies[a].counter4 == 2)
                    {
                        enemies[a].position = enemies[a].position + enemies[a].velocity;

                        if (enemies[a].position.Y < 116)
                        {
                            enemies[a].velocity.Y = theSpeed / 2f;
                        }

                        if (enemies[a].position.Y > 600 && enemies[a].velocity.Y > 0)
                        {
                            enemies[a].velocity.Y = -theSpeed / 2;
                        }

                        if (enemies[a].position.X < 128 - enemies[a].sprite.Width)
                        {
                            enemies[a].alive = false;
                            leftToCome++;
                        }
                    }

                    // Kind 3 homes on the ship. Each frame its vertical speed moves theSpeed/10
                    // toward the ship's Y, so at theSpeed 1 it gains 0.1 per frame. The 116 and
                    // 600 limits then reset it to half speed.
                    if (enemies[a].alive == true && enemies[a].counter4 == 3)
                    {
                        if (player.position.Y < enemies[a].position.Y) 
                        {
                            enemies[a].velocity.Y = enemies[a].velocity.Y - theSpeed / 10f;
                        }

                        if (player.position.Y > enemies[a].position.Y)
                        {
                            enemies[a].velocity.Y = enemies[a].velocity.Y + theSpeed / 10f;
                        }

                        enemies[a].position = enemies[a].position + enemies[a].velocity;

                        if (enemies[a].position.Y < 116)
                        {
                            enemies[a].velocity.Y = theSpeed / 2;
                        }

                        if (enemies[a].position.Y > 600 && enemies[a].velocity.Y > 0)
                        {
                            enemies[a].velocity.Y = -theSpeed / 2;
                        }

                        if (enemies[a].position.X < 128 - enemies[a].sprite.Width)
                        {
                            enemies[a].alive = false;
                            leftToCome++;
                        }
                    }

                    // Kind 4 follows the kind 2 pattern, but bounces at a third of theSpeed.
                    if (enemies[a].alive == true && enemies[a].counter4 == 4)
                    {
                        enemies[a].position = enemies[a].position + enemies[a].velocity;

                        if (enemies[a].position.Y < 116)
                        {
                            enemies[a].velocity.Y = theSpeed / 3f;
                        }

                        if (enemies[a].position.Y > 600 && enemies[a].velocity.Y > 0)
                        {
                            enemies[a].velocity.Y = -theSpeed / 3f;
                        }

                        if (enemies[a].position.X < 128 - enemies[a].sprite.Width)
                        {
                            enemies[a].alive = false;
                            leftToCome++;
                        }
                    }

                }


                // The background scrolls 1 pixel left per frame and wraps by 256. Starting from 0,
                // tileOffset.X stays between -255 and 0.
                tileOffset.X = tileOffset.X - 1;
                if (tileOffset.X <= -1 * 256)
                {
                    tileOffset.X = tileOffset.X + 256;
                }

                // nextCount is the spawn timer. A spawn is attempted once it exceeds 40 − 2 × wave
                // (34 at wave 3) and enemies of this wave remain to come.
                this.nextCount++;

                if (this.nextCount > 40 - this.wave * 2 && this.leftToCome > 0)
                {
                    // A random slot from 0 to 49 is tried. If it is already alive, nothing spawns
                    // and nextCount is not reset, so another slot is tried on the next frame.
                    // diceRoller is 1 at wave 1, 2 at waves 2–3, 3 at waves 4–5 and 4 from wave 6.
                    // This means kind k first appears in the wave where diceRoller reaches k.
                    int index = random.Next(50);
                    int diceRoller = 1;
                    if (this.wave > 1)
                    {
                        diceRoller++;
                    }
                    if (this.wave > 3)
                    {
                        diceRoller++;
                    }
                    if (this.wave > 5)
                    {
                        diceRoller++;
                    }
                    int newGuy = random.Next(diceRoller) + 1;
                    if (enemies[index].alive == false && newGuy == 1)
                    {
                        // Kind 1 starts at X 1000. With even odds it starts just above the top
                        // moving down, or at Y 720 moving up.
                        enemies[index].sprite = extraTex1;
                        enemies[index].counter4 = 1;
                        int ph = random.Next(2) + 1;
                        enemies[index].alive = true;
                        enemies[index].position.X = 1000;
                        enemies[index].position.Y = -enemies[index].sprite.Height;
                        enemies[index].velocity.Y = theSpeed;
                        enemies[index].velocity.X = 0;
                        if (ph == 2)
                        {
                            enemies[index].position.Y = 720;
                            enemies[index].velocity.Y = -theSpeed;
                        }
                        leftToCome--;
                        this.nextCount = 0;
                    }
                    if (enemies[index].alive == false && newGuy == 2)
                    {
                        // Kind 2 starts at X 1152 at a random Y from 80 to 599, moving left at
                        // theSpeed. Before wave 3 it always flies flat. From wave 3, a roll of 1
                        // keeps it moving down, 2 sends it up, and 3 to 5 make it flat, so the
                        // odds are 1, 1 and 3 in 5.
                        enemies[index].sprite = extraTex2;
                        enemies[index].counter4 = 2;
                        int ph = random.Next(5) + 1;
                        enemies[index].alive = true;
                        enemies[index].position.X = 1152;
                        enemies[index].position.Y = random.Next(520) + 80;
                        enemies[index].velocity.Y = theSpeed;
                        enemies[index].velocity.X = -theSpeed;
                        if (ph == 2 && wave > 2)
                        {
                            enemies[index].velocity.Y = -theSpeed;
                        }
                        if (ph > 2 || wave < 3)
                        {
                            enemies[index].velocity.Y = 0;
                        }
                        leftToCome--;
                        this.nextCount = 0;
                    }
                    if (enemies[index].alive == false && newGuy == 3)
                    {
                        // Kind 3 spawns exactly like kind 2, with the same vertical odds. It
                        // differs only in its sprite and its homing movement.
                        enemies[index].sprite = extraTex4;
                        enemies[index].counter4 = 3;
                        int ph = random.Next(5) + 1;
                        enemies[index].alive = true;
                        enemies[index].position.X = 1152;
                        enemies[index].position.Y = random.Next(520) + 80;
                        enemies[index].velocity.Y = theSpeed;
                        enemies[index].velocity.X = -theSpeed;
                        if (ph == 2 && wave > 2)
                        {
                            enemies[index].velocity.Y = -theSpeed;
                        }
                        if (ph > 2 || wave < 3)
                        {
                            enemies[index].velocity.Y = 0;
                        }
                        leftToCome--;
                        this.nextCount = 0;
                    }
                    if (enemies[index].alive == false && newGuy == 4)
                    {
                        // Kind 4 moves left at half theSpeed. It gets a vertical drift of a third
                        // of theSpeed only from wave 7, with the same 1-in-5 odds for each
                        // direction.
                        enemies[index].sprite = extraTex5;
                        enemies[index].counter4 = 4;
                        int ph = random.Next(5) + 1;
                        enemies[index].alive = true;
                        enemies[index].position.X = 1152;
                        enemies[index].position.Y = random.Next(520) + 80;
                        enemies[index].velocity.Y = theSpeed / 3f;
                        enemies[index].velocity.X = -theSpeed / 2f;
                        if (ph == 2 && wave > 6)
                        {
                            enemies[index].velocity.Y = -theSpeed / 3f;
                        }
                        if (ph > 2 || wave < 7)
                        {
                            enemies[index].velocity.Y = 0;
                        }
                        leftToCome--;
                        this.nextCount = 0;
                    }
                }

                // When the wave is fully spawned and fully killed, wave rises by one. Both counts
                // become 10 + 5 × wave, so 20 at wave 2, and theSpeed gains 0.2.
                if (this.leftToCome == 0 && this.leftToKill == 0)
                {
                    wave++;
                    this.leftToCome = 10 + this.wave * 5;
                    this.leftToKill = 10 + this.wave * 5;
                    theSpeed = theSpeed + 0.2f;
                }

                // bankCount is the enemy-fire timer. A shot is tried once it exceeds 63 − 3 ×
                // wave, which is 60 at wave 1. On a shot it is reduced by badBanked rather than
                // cleared, so the next shot comes as soon as it passes the limit again. If the
                // chosen slot is dead, nothing fires and the attempt repeats on the next frame.
                this.bankCount++;
                if (this.bankCount > 40 + 23 - this.wave * 3)
                {
                    int index = random.Next(50);
                    if (enemies[index].alive == true && enemies[index].counter4 < 4)
                    {
                        // Kinds 1 to 3 fire one straight bullet, 20 pixels below the enemy's
                        // position, moving left at 4 + 0.5 × wave, which is 5 at wave 2.
                        bankCount = bankCount - badBanked;
                        bool spawned = false;
                        for (int a = 0; a < this.eBullet.Length; a++)
                        {
                            if (eBullet[a].alive == false && spawned == false)
                            {
                                eBullet[a].alive = true;
                                spawned = true;
                                this.PlaySFX(2);
                                eBullet[a].position = enemies[index].position + new Vector2(0f, 20f);
                                eBullet[a].velocity.X = -(4f + this.wave * 0.5f);
                                eBullet[a].velocity.Y = 0;
                            }
                        }
                    }
                    if (enemies[index].alive == true && enemies[index].counter4 == 4)
                    {
                        bankCount = bankCount - badBanked;
                        int numBullets = 0;
                        // Kind 4 fires a spread of up to three bullets into the first free slots.
                        // The blocks are tested in the order 2, 1, 0 so that each slot gets only
                        // one bullet. If 0 were tested first, its numBullets++ would make the 1
                        // block fill the same slot again. The first slot gets Y speed +2
                        // (downward), the second −2 and the third 0, and fewer bullets fire when
                        // fewer slots are free.
                        for (int a = 0; a < this.eBullet.Length; a++)
                        {
                            if (eBullet[a].alive == false && numBullets < 3)
                            {
                                if (numBullets == 2)
                                {
                                    eBullet[a].alive = true;
                                    this.PlaySFX(2);
                                    eBullet[a].position = enemies[index].position + new Vector2(0f, 20f);
                                    eBullet[a].velocity.X = -(4f + this.wave * 0.5f);
                                    eBullet[a].velocity.Y = 0;
                                    numBullets++;
                                }

                                if (numBullets == 1)
                                {
                                    eBullet[a].alive = true;
                                    this.PlaySFX(2);
                                    eBullet[a].position = enemies[index].position + new Vector2(0f, 20f);
                                    eBullet[a].velocity.X = -(4f + this.wave * 0.5f);
                                    eBullet[a].velocity.Y = -2;
                                    numBullets++;
                                }

                                if (numBullets == 0)
                                {
                                    eBullet[a].alive = true;
                                    this.PlaySFX(2);
                                    eBullet[a].position = enemies[index].position + new Vector2(0f, 20f);
                                    eBullet[a].velocity.X = -(4f + this.wave * 0.5f);
                                    eBullet[a].velocity.Y = 2;
                                    numBullets++;
                                }
                            }
                        }
                    }
                }
                // Enemy bullets move and are freed once their X drops below 100.
                for (int a = 0; a < eBullet.Length; a++)
                {
                    if (eBullet[a].alive == true)
                    {
                        eBullet[a].position = eBullet[a].position + eBullet[a].velocity;
                        if (eBullet[a].position.X < 100)
                        {
                            eBullet[a].alive = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Worms are enemies[0..3]. counter1 is the heading (1 up, 2 right, 3 down, 4 left),
        /// counter2 the turn preference (1 turns anticlockwise, 2 clockwise), counter3 the respawn
        /// countdown, counter5 the length and counter6 the match points. Any cell value above 0
        /// other than 2 blocks movement. Respawn, bonus placement and CPU steering run on every
        /// call, but input, tail decay and movement run only when leftToCome reaches leftToKill.
        /// </summary>
        public void updateGreedyWorm()
        {
            if (matchType == 1 && Guide.IsTrialMode)
            {
                trialCounter += 0.03f;
            }
            // Timed mode: secondFrames counts 59 down to 0, so secondsLeft drops once every 60
            // calls. When secondsLeft runs out, the game ends in state 102.
            if (matchType == 3)
            {
                secondFrames--;
                if (secondFrames < 0)
                {
                    if (Guide.IsTrialMode)
                    {
                        trialCounter += 3.33f;
                    }
                    secondFrames = 59;
                    secondsLeft--;
                    if (secondsLeft < 0)
                    {
                        secondsLeft = 0;
                        deathCounter = 250;
                        this.gameState = GameRunning.GS_GAMEOVER;
                    }
                }
            }

            // In every mode except 2, a dead worm is revived on the next call. The counter3 value
            // set on death therefore only delays respawn in mode 2.
            if (matchType != 2)
            {
                if (enemies[0].alive == false) {enemies[0].alive = true;}
                if (enemies[1].alive == false) {enemies[1].alive = true;}
                if (enemies[2].alive == false) {enemies[2].alive = true;}
                if (enemies[3].alive == false) {enemies[3].alive = true;}
            }

            // In mode 2 a dead worm counts down counter3 by one per call, not per grid step, and
            // comes back when it reaches 0. From the 300 set on death, that is 300 calls.
            if (matchType == 2)
            {
                for (int a = 0; a < 4; a++)
                {
                    if (enemies[a].alive == false)
                    {
                        enemies[a].counter3--;
                        if (enemies[a].counter3 <= 0)
                        {
                            enemies[a].alive = true;
                        }
                    }
                }
            }
            // One random interior cell, with X from 1 to 25 and Y from 1 to 18, is tried per call,
            // and a filled cell means another try on the next call. When a bonus is placed, worms
            // 0 to 2 each flip their turn preference with even odds (1 becomes 2, 2 wraps to 1).
            // Worm 3 never flips here.
            if (this.bonusPresent == false)
            {
                int bX = this.random.Next(25) + 1;
                int bY = this.random.Next(18) + 1;
                if (this.cell[bX, bY] == 0)
                {
                    this.cell[bX, bY] = 2;
                    this.bonusPresent = true;
                    for (int n = 0; n < 3; n++)
                    {
                        if (this.random.Next(2) == 1)
                        {
                            this.enemies[n].counter2 = this.enemies[n].counter2 + 1;
                            if (this.enemies[n].counter2 > 2)
                            {
                                this.enemies[n].counter2 = 1;
                            }
                        }
                    }
                }
            }

            int pX = 0;
            int pY = 0;
            int xX = (int)this.enemies[0].position.X;
            int xY = (int)this.enemies[0].position.Y;

            // leftToCome takes the values 0 to leftToKill−1 here. Bonus seeking therefore runs
            // only when leftToKill is above 3, and the random turns below only when it is above 2.
            if(this.leftToCome == 3)
            {
                // locate bonus, if it exists
                int bX = 0, bY = 0;
                // The scan keeps the last cell holding 2. If there is none, bX and bY stay 0.
                for (int x = 1; x < 26; x++)
                {
                    for (int y = 1; y < 19; y++)
                    {
                        if (this.cell[x, y] == 2)
                        {
                            bX = x;
                            bY = y;
                        }
                    }
                }

                // seek bonus w/ AI
                for (int n = 0; n < 4; n++)
                {
                    // A CPU worm in the bonus column turns vertically toward it on a 50% roll, and
                    // one in the bonus row always turns horizontally toward it. This can point it
                    // back into its own neck. The obstacle check below runs afterwards in the same
                    // call, so it turns away from that cell.
                    if (this.enemies[n].cpu == true)
                    {
                        if (this.random.Next(2) + 1 == 1 && this.enemies[n].position.X == bX)
                        {
                            if (this.enemies[n].position.Y < bY)
                            {
                                this.enemies[n].counter1 = 3;
                            }
                            if (this.enemies[n].position.Y > bY)
                            {
                                this.enemies[n].counter1 = 1;
                            }
                        }
                        if (this.enemies[n].position.Y == bY)
                        {
                            if (this.enemies[n].position.X < bX)
                            {
                                this.enemies[n].counter1 = 2;
                            }
                            if (this.enemies[n].position.X > bX)
                            {
                                this.enemies[n].counter1 = 4;
                            }
                        }
                    }
                }                        
            }

            for (int n = 0; n < 4; n++)
            {
                if (this.enemies[n].cpu == true)
                {
                    // On the leftToCome 2 call, each CPU worm has a 1-in-10 chance of flipping its
                    // turn preference. It also has a 1-in-8 chance of turning one quarter in its
                    // preferred direction, with the heading wrapping within 1 to 4.
                    if (this.leftToCome == 2)
                    {
                        if (this.random.Next(10) == 1)
                        {
                            this.enemies[n].counter2 = this.enemies[n].counter2 + 1;
                            if (this.enemies[n].counter2 > 2)
                            {
                                this.enemies[n].counter2 = 1;
                            }
                        }

                        // get spastic
                        if (this.random.Next(8) == 1)
                        {
                            if (this.enemies[n].counter2 == 1)
                            {
                                this.enemies[n].counter1 = this.enemies[n].counter1 - 1;
                            }
                            if (this.enemies[n].counter2 == 2)
                            {
                                this.enemies[n].counter1 = this.enemies[n].counter1 + 1;
                            }
                            if (this.enemies[n].counter1 < 1)
                            {
                                this.enemies[n].counter1 = 4;
                            }
                            if (this.enemies[n].counter1 > 4)
                            {
                                this.enemies[n].counter1 = 1;
                            }
                        }
                    }

                    // if about to run into something, change direction;
                    pX = 0;
                    // The cell ahead is worked out from the heading. If it is blocked, the worm
                    // turns one quarter in its preferred direction; for example, counter2 1 while
                    // facing up (1) gives 0, which wraps to 4, left. Positions change only on step
                    // calls, but this runs on every call, so a blocked CPU worm keeps turning each
                    // call until the way ahead is clear.
                    pY = 0;
                    xX = (int)this.enemies[n].position.X;
                    xY = (int)this.enemies[n].position.Y;
                    if (this.enemies[n].alive == true)
                    {
                        if (this.enemies[n].counter1 == 1)
                        {
                            pX = xX;
                            pY = xY - 1;
                        }
                        if (this.enemies[n].counter1 == 2)
                        {
                            pX = xX + 1;
                            pY = xY;
                        }
                        if (this.enemies[n].counter1 == 3)
                        {
                            pX = xX;
                            pY = xY + 1;
                        }
                        if (this.enemies[n].counter1 == 4)
                        {
                            pX = xX - 1;
                            pY = xY;
                        }
                        if (this.cell[pX, pY] > 0 && this.cell[pX, pY] != 2)
                        {
                            if (this.enemies[n].counter2 == 1)
                            {
                                this.enemies[n].counter1 = this.enemies[n].counter1 - 1;
                            }

                            if (this.enemies[n].counter2 == 2)
                            {
                                this.enemies[n].counter1 = this.enemies[n].counter1 + 1;
                            }

                            if (this.enemies[n].counter1 < 1)
                            {
                                this.enemies[n].counter1 = 4;
                            }

                            if (this.enemies[n].counter1 > 4)
                            {
                                this.enemies[n].counter1 = 1;
                            }
                        }
                    }
                }
            }

            // leftToCome counts calls between grid steps. With leftToKill 4, the calls that raise
            // it to 1, 2 and 3 return here, and the fourth resets it to 0 and moves every worm one
            // cell.
            this.leftToCome++;
            if (this.leftToCome < this.leftToKill)
            {
                return;
            }
            this.leftToCome = 0;
            // Only plain body cells (10, 20, 30, 40) decay, while heads (value plus heading) do
            // not. A body painted with duration 3 drops to 2 and then 1, and is cleared on the
            // third step after it was painted. This makes a worm's trail counter5 cells long.
            for (int x = 1; x < 26; x++)
            {
                for (int y = 1; y < 19; y++)
                {
                    if (this.cell[x, y] == 10 || this.cell[x, y] == 20 || this.cell[x, y] == 30 || this.cell[x, y] == 40)
                    {
                        this.duration[x, y]--;
                        if (this.duration[x, y] == 0)
                        {
                            this.cell[x, y] = 0;
                        }
                    }
                }
            }
        
            // Pads are read only on step calls, so a press is seen only if it is still held on a
            // step. The Start edge also compares one step with the previous step. gNum[1] to
            // gNum[4] pick the pads for worms 0 to 3 through setIndex.
            this.oldGp = this.nowGp;
            this.nowGp = GamePad.GetState(this.setIndex(this.gNum[1]));
            
            if (this.nowGp.Buttons.Start == ButtonState.Pressed && this.oldGp.Buttons.Start == ButtonState.Released)
            {
                this.paused = true;
            }

            this.nowGp2 = GamePad.GetState(this.setIndex(this.gNum[2]));
            this.nowGp3 = GamePad.GetState(this.setIndex(this.gNum[3]));
            this.nowGp4 = GamePad.GetState(this.setIndex(this.gNum[4]));
            for (int eid = 0; eid < 4; eid++)
            {
                // if human player, determine direction;
                if (this.enemies[eid].cpu == false)
                {
                    GamePadState gp = new GamePadState();
                    if (eid == 0) { gp = this.nowGp; }
                    if (eid == 1) { gp = this.nowGp2; }
                    if (eid == 2) { gp = this.nowGp3; }
                    if (eid == 3) { gp = this.nowGp4; }

                    // lastDirection is captured before all four checks, so a direction opposite to
                    // the heading at the start of the step is always rejected; heading right (2),
                    // left is ignored. When several directions are held, the later check wins, in
                    // the order up, right, down, left. Stick input counts beyond ±0.2.
                    this.lastDirection[eid] = this.direction[eid];

                    if (gp.DPad.Up == ButtonState.Pressed || gp.Buttons.Y == ButtonState.Pressed || gp.ThumbSticks.Left.Y > 0.2f)
                    {
                        if (lastDirection[eid] != 3)
                        {
                            this.direction[eid] = 1;
                        }
                    }

                    if (gp.DPad.Right == ButtonState.Pressed || gp.Buttons.B == ButtonState.Pressed || gp.ThumbSticks.Left.X > 0.2f)
                    {
                        if (lastDirection[eid] != 4)
                        {
                            this.direction[eid] = 2;
                        }
                    }

                    if (gp.DPad.Down == ButtonState.Pressed || gp.Buttons.A == ButtonState.Pressed || gp.ThumbSticks.Left.Y < -0.2f)
                    {
                        if (lastDirection[eid] != 1)
                        {
                            this.direction[eid] = 3;
                        }
                    }

                    if (gp.DPad.Left == ButtonState.Pressed || gp.Buttons.X == ButtonState.Pressed || gp.ThumbSticks.Left.X < -0.2f)
                    {
                        if (lastDirection[eid] != 2)
                        {
                            this.direction[eid] = 4;
                        }
                    }


                    // For human worms counter1 simply copies direction, so the movement code below
                    // treats humans and CPUs alike.
                    this.enemies[eid].counter1 = this.direction[eid];

                    int cX = (int)this.enemies[eid].position.X;
                    int cY = (int)this.enemies[eid].position.Y;

                    pX = 0;
                    pY = 0;

                    if(this.direction[eid] == 1) { pX = cX; pY = cY - 1; }
                    if(this.direction[eid] == 2) { pX = cX + 1; pY = cY; }
                    if(this.direction[eid] == 3) { pX = cX; pY = cY + 1; }
                    if(this.direction[eid] == 4) { pX = cX - 1; pY = cY; }

                    // In mode 1, a human whose next cell is blocked ends the game at once, with
                    // deathCounter 200. The movement loop below still runs in this same call.
                    if (this.cell[pX, pY] > 0 && this.cell[pX, pY] != 2 && this.matchType == 1)
                    {
                        this.PlaySFX(1);
                        this.deathCounter = 200;
                        this.gameState = GameRunning.GS_GAMEOVER;
                    }
                }
            }

            // For each worm, the collision test and the painting happen in the same loop pass, so
            // worm 0 has moved before worm 1 is tested. If two heads go for the same empty cell,
            // the lower-numbered worm takes it and the other sees it as filled and dies.
            for (int eid = 0; eid < 4; eid++)
            {
                if (this.enemies[eid].alive == true)
                {
                    int cX = (int)this.enemies[eid].position.X;
                    int cY = (int)this.enemies[eid].position.Y;

                    pX = 0;
                    pY = 0;

                    if (this.enemies[eid].counter1 == 1) { pX = cX; pY = cY - 1; }
                    if (this.enemies[eid].counter1 == 2) { pX = cX + 1; pY = cY; }
                    if (this.enemies[eid].counter1 == 3) { pX = cX; pY = cY + 1; }
                    if (this.enemies[eid].counter1 == 4) { pX = cX - 1; pY = cY; }

                    // In mode 1, any worm that runs into something other than the bonus dies and
                    // adds 10 to score.
                    if (this.cell[pX, pY] > 0)
                    {
                        if (this.cell[pX, pY] != 2 && this.matchType == 1)
                        {
                            this.enemies[eid].alive = false;
                            this.score = this.score + 10;
                        }

                        if (this.cell[pX, pY] != 2 && this.matchType == 2)
                        {
                            // The owner of the hit cell is found from its tens digit; for example,
                            // 23 (worm 1's head facing down) gives pID 1. Values under 10, such as
                            // walls, leave pID at 9. In mode 2 the killer gains 1 point, hitting
                            // your own cells costs 1, and a wall costs nothing.
                            int hitCell = this.cell[pX, pY];
                            int pID = 9;
                    
                            if (hitCell > 9 && hitCell < 20)
                            {
                                pID = 0;
                            }
                            if (hitCell > 19 && hitCell < 30)
                            {
                                pID = 1;
                            }
                            if (hitCell > 29 && hitCell < 40)
                            {
                                pID = 2;
                            }
                            if (hitCell > 39 && hitCell < 50)
                            {
                                pID = 3;
                            }

                            this.enemies[eid].alive = false;
                            this.enemies[eid].counter3 = 300;

                            if (pID != 9 && pID != eid)
                            {
                                this.enemies[pID].counter6++;
                            }

                            if (pID == eid)
                            {
                                this.enemies[eid].counter6--;
                            }
                        }

                        // Mode 3 scores the same way in steps of 10. Here hitting a wall (pID 9)
                        // also costs 10.
                        if (this.cell[pX, pY] != 2 && this.matchType == 3)
                        {
                            int hitCell = this.cell[pX, pY];
                            int pID = 9;
                    
                            if (hitCell > 9 && hitCell < 20)
                            {
                                pID = 0;
                            }
                            if (hitCell > 19 && hitCell < 30)
                            {
                                pID = 1;
                            }
                            if (hitCell > 29 && hitCell < 40)
                            {
                                pID = 2;
                            }
                            if (hitCell > 39 && hitCell < 50)
                            {
                                pID = 3;
                            }

                            this.enemies[eid].alive = false;
                            this.enemies[eid].counter3 = 300;

                            if (pID != 9 && pID != eid)
                            {
                                this.enemies[pID].counter6 += 10;
                            }

                            if (pID == eid || pID == 9)
                            {
                                this.enemies[eid].counter6 -= 10;
                            }
                        }

                        // Eating the bonus makes the worm one cell longer. Every existing body
                        // cell of that worm also gains one step of life, so the whole trail grows
                        // at once, not only the cells painted from now on. Clearing bonusPresent
                        // lets a new bonus be placed on the next call. The worm stays alive and
                        // moves onto the bonus cell below.
                        if (this.cell[pX, pY] == 2)
                        {
                            this.enemies[eid].counter5++;
                            this.PlaySFX(0);
                            if (this.matchType == 1 && eid == 0)
                            {
                                score = score + 10;
                            }
                            if (this.matchType == 3)
                            {
                                this.enemies[eid].counter6 += 10;
                            }

                            this.bonusPresent = false;
                            for (int x = 1; x < 26; x++)
                            {
                                for (int y = 1; y < 19; y++)
                                {
                                    if (this.cell[x, y] == 10 + eid * 10)
                                    {
                                        this.duration[x, y]++;
                                    }
                                }
                            }
                        }
                    }
                }

                if (this.enemies[eid].alive == true)
                {
                    int cX = (int)this.enemies[eid].position.X;
                    int cY = (int)this.enemies[eid].position.Y;

                    // The current cell becomes a body cell with a lifetime of counter5 steps. The
                    // next cell becomes the head, valued owner base plus heading; worm 2 moving
                    // left gives 30 + 4 = 34. position then moves there. A dead worm paints
                    // nothing, and its trail keeps decaying.
                    int lv = 10 + eid * 10;

                    // this is for painting the cell 
                    this.cell[cX, cY] = lv;
                    this.duration[cX, cY] = this.enemies[eid].counter5;
                    
                    pX = 0;
                    pY = 0;

                    //next cell for display
                    if (this.enemies[eid].counter1 == 1) { pX = cX; pY = cY - 1; }
                    if (this.enemies[eid].counter1 == 2) { pX = cX + 1; pY = cY; }
                    if (this.enemies[eid].counter1 == 3) { pX = cX; pY = cY + 1; }
                    if (this.enemies[eid].counter1 == 4) { pX = cX - 1; pY = cY; }

                    this.cell[pX, pY] = lv + this.enemies[eid].counter1;

                    this.enemies[eid].position = new Vector2(pX, pY);
                }
            }
        }

        /// <summary>
        /// Resets a car object for reuse. Kinds 1 to 3 all give brain 1 with a random upward speed
        /// from 10 to 19. Kind 4 gives brain 2 with a fixed speed of 19, and kind 5 gives brain 3
        /// with the random speed. X is 64 to 363 pixels right of collectables[0]'s X, and Y is 0.
        /// </summary>
        public void updateResetCar(GameObject car)
        {
            // The kind roll is capped at 5. Kind 4 is possible only from wave 2 and kind 5 only
            // from wave 3.
            int kinds = this.wave + 2;
            if(kinds > 5) { kinds = 5;}
            int kind = this.random.Next(kinds) + 1;
            car.velocity = new Vector2(0f, -10 - this.random.Next(10));
            car.position = new Vector2(this.random.Next(300) + collectables[0].position.X + 64, 0f);
            car.brain = 1;
            car.sprite = player.sprite;
            if (kind == 4)
            {
                car.brain = 2;
                car.velocity.Y = -19f;
            }
            if (kind == 5)
            {
                car.brain = 3;
            }

        }

        /// <summary>
        /// The scrolling starfield, the orb, enemies, shots, the ship and explosions, with the
        /// status band on top at y 72..108, where the ship never goes.
        /// </summary>
        public void drawLameInvaders()
        {
            // Layers are drawn back to front. Explosions come after the ship so they cover it, and
            // the status band and text come last so they sit over everything.
            drawTiles(tileOffset, tile);
            drawCollectables();
            drawEnemies();
            drawEBullets();
            drawPBullets();
            drawPlayer();
            drawBangs();
            spriteBatch.Draw(extraTex3, new Vector2(128, 72), Color.White);
            // LEFT shows leftToKill, the kills still needed to finish the wave, and not the
            // enemies still to spawn.
            spriteBatch.DrawString(font, "SCORE " + score + "   LIVES " + lives + "   WAVE " + wave + "   LEFT " + leftToKill, new Vector2(140, 80), Color.White);
        }

        /// <summary>
        /// Each grid cell draws the eBullet texture whose index is the cell's value: 1 wall, 2
        /// cupcake, 10 to 44 worm bodies and heads, tinted by the worm that owns them.
        /// </summary>
        public void drawGreedyWorm()
        {
            drawTiles(Vector2.Zero, tile);
            // Grid cell (x, y) is drawn 32 pixels per cell from (128, 72). Cell (1, 1) lands at
            // (128, 72) and (25, 18) at (896, 616), so the grid fills X 128 to 928 and Y 72 to
            // 648, and the side panel starts at 928. value / 10 − 1 gives the owning worm, so 34
            // is tinted with playerColour[2]. Cell values up to 44 index eBullet directly.
            for (int x = 1; x < 26; x++)
            {
                for (int y = 1; y < 19; y++)
                {
                    int value = cell[x, y];
                    if (value > 0)
                    {
                        Color tint = Color.White;
                        if (value >= 10)
                            tint = playerColour[value / 10 - 1];
                        spriteBatch.Draw(eBullet[value].sprite, new Vector2(128 + (x - 1) * 32, 72 + (y - 1) * 32), tint);
                    }
                }
            }
            // Mode 1 shows the running score. The other modes show secondsLeft, which counts down
            // only in mode 3, and each worm's counter6 points in its own colour, labelled P1 to P4
            // or CPU.
            if (matchType == 1)
            {
                spriteBatch.Draw(sidePanel, new Vector2(928, 72), Color.White);
                spriteBatch.DrawString(font, "SCORE " + score, new Vector2(940, 90), Color.White);
            }
            else
            {
                spriteBatch.Draw(extraTex1, new Vector2(928, 72), Color.White);
                spriteBatch.DrawString(font, "TIME " + secondsLeft, new Vector2(940, 90), Color.White);
                for (int i = 0; i < 4; i++)
                {
                    string who = "P" + (i + 1);
                    if (enemies[i].cpu)
                        who = "CPU";
                    spriteBatch.DrawString(font, who + " " + enemies[i].counter6, new Vector2(940, 130 + i * 30), playerColour[i]);
                }
            }
        }
    }
}
