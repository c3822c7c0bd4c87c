/*
 * Sets up a single-player start for whichever mini-game gamePlaying selects.
 * updateTitleScreenStartSolo resets lives, score, wave, timers and the shared object pools
 * (enemies, mPlayer, bricks, bullets, collectables) for that game, starts gameMusic in most
 * branches, and sets gameState to play, the next-level screen or the player-join screen. Every
 * game reuses the same fields with its own meaning, so a value such as counter[4] or leftToKill
 * only makes sense next to the branch that set it. updateResetWorm rebuilds the walled grid in
 * cell and duration. resetBean scatters pickups over the inner cells of that grid, turns them into
 * pBullet objects and respawns the player and enemies.
 */
using System;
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
        /// The branches are separate ifs rather than else-ifs, but none of them changes
        /// gamePlaying, so only the matching branch runs. A value that matches no branch resets the
        /// timer and leaves gameState as it was.
        /// </summary>
        public void updateTitleScreenStartSolo()
        {
            // The 10-second timer applies to every game; the DESERT_RACE branch later replaces it
            // with 40.
            secondsLeft = 10;
            secondFrames = 0;
            if (gamePlaying == GameRunning.LAME_INVADERS)
            {
                lives = 3;
                score = 0;
                wave = 1;
                leftToCome = 15;
                leftToKill = 15;
                theSpeed = 2.0f;
                badBanked = 60;
                counter[3] = 0;//flag over for how long?
                counter[4] = 1;//score amount for eating enemies
                killCollectables();
                MediaPlayer.Play(gameMusic);
                gameState = GameRunning.GS_GAMERUNNING;
            }
            if (gamePlaying == GameRunning.GREEDY_WORM)
            {
                for (int i = 0; i < 4; i++)
                {
                    enemies[i].counter6 = 0;
                }
                // The grid is rebuilt only when quickInit is set; otherwise cell and duration keep
                // whatever they already hold.
                if (quickInit == true) updateResetWorm();//quickstart
                // Only worm 0 is human-controlled at the start; the other three begin as CPU
                // worms.
                enemies[0].cpu = false;
                enemies[1].cpu = true;
                enemies[2].cpu = true;
                enemies[3].cpu = true;
                lives = 5;
                score = 0;
                leftToKill = 10;
                leftToCome = 0;
                // The four start cells are the corners of the inner block that updateResetWorm
                // clears (columns 2 to 24, rows 2 to 17), so each worm begins beside the wall.
                enemies[0].position.X = 2;
                enemies[0].position.Y = 2;
                // This 2 is replaced by the 4 three lines below. For worms 1 to 3, counter1 ends
                // up equal to the direction given to that worm further down.
                enemies[1].counter1 = 2;
                enemies[1].position.X = 24;
                enemies[1].position.Y = 17;
                enemies[1].counter1 = 4;
                enemies[2].position.X = 24;
                enemies[2].position.Y = 2;
                enemies[2].counter1 = 4;
                enemies[3].position.X = 2;
                enemies[3].position.Y = 17;
                enemies[3].counter1 = 2;
                enemies[0].counter2 = 1;
                enemies[1].counter2 = 2;
                enemies[2].counter2 = 1;
                enemies[3].counter2 = 2;
                enemies[0].alive = true;
                enemies[1].alive = true;
                enemies[2].alive = true;
                enemies[3].alive = true;
                enemies[0].counter5 = 5;
                enemies[1].counter5 = 5;
                enemies[2].counter5 = 5;
                enemies[3].counter5 = 5;
                // Worms 0 and 3 start with direction 2 and worms 1 and 2 with direction 4.
                // updateResetWorm writes 1*10+2 at (2,2) and 2*10+4 at (24,17), which match worms
                // 0 and 1.
                direction[0] = 2;
                lastDirection[0] = 2;
                direction[1] = 4;
                lastDirection[1] = 4;
                direction[2] = 4;
                lastDirection[2] = 4;
                direction[3] = 2;
                lastDirection[3] = 2;
                MediaPlayer.Play(gameMusic);


                // The other seats are cleared and only the pad in gNum[1] is marked as joined, so
                // the count starts at one player.
                gNum[2] = 0;
                gNum[3] = 0;
                gNum[4] = 0;
                for (int j = 1; j < 5; j++)
                {
                    padIn[j] = false;
                }
                padIn[gNum[1]] = true;
                numPlayers = 1;
                // matchType 1 goes straight into play; any other value opens the GS_PLAYERS screen
                // so more pads can join.
                if (matchType == 1)
                {//single
                    gameState = GameRunning.GS_GAMERUNNING;
                }
                else
                {//fight
                    gameState = GameRunning.GS_PLAYERS;
                }

            }
            if (gamePlaying == GameRunning.DESERT_RACE)
            {
                score = 0;
                wave = 1;
                killEnemies();
                killPBullets();
                enemies[0].alive = true;
                enemies[1].alive = true;
                enemies[2].alive = true;
                enemies[0].position.X = 640;
                enemies[0].position.Y = 0;
                enemies[0].velocity.X = 0;
                enemies[0].velocity.Y = -10;
                enemies[0].brain = 1;
                enemies[1].brain = 1;
                enemies[2].brain = 1;
                enemies[0].counter1 = 0;
                enemies[1].counter1 = 0;
                enemies[2].counter1 = 0;
                // Brain and counter1 are set on all three cars before updateResetCar runs for each
                // of them.
                updateResetCar(enemies[0]);
                updateResetCar(enemies[1]);
                updateResetCar(enemies[2]);
                theSpeed = 0;
                // leftToKill becomes 40 * 15 = 600 and badBanked becomes 80 / 4 = 20.
                leftToKill = 40 * 15;
                leftToCome = 0;
                badBanked = 80 / 4;
                bankCount = 0;
                counter[0] = 1;
                counter[1] = 256;
                counter[2] = 20;
                counter[3] = 0;//controls bonus maybe?
                collectables[6].counter1 = 20;//bonus amount in the e's
                collectables[6].counter2 = 200;//power after bonus
                collectables[6].counter3 = 0;

                // Replaces the 10-second timer set at the top with 40 seconds for this game.
                secondsLeft = 40;
                secondFrames = 0;
                killEBullets();
                // j indexes bricks, and score is borrowed as the running eBullet index. i steps 0,
                // 64, ... 704, so 12 bricks go in a column at X = counter[1] = 256. Each brick
                // gets one eBullet on its left (counter6 1) and one 448 pixels to its right
                // (counter6 2), filling eBullet 0 to 23.
                int j = 0;//left
                for (int i = 0; i < 720; i += 64)
                {
                    bricks[j].alive = true;
                    bricks[j].position.X = counter[1];
                    bricks[j].position.Y = i;
                    j++;
                    eBullet[score].alive = true;
                    // The left object sits flush against the brick: its X is 256 minus its own
                    // sprite width.
                    eBullet[score].position.X = bricks[j - 1].position.X - eBullet[score].sprite.Width;
                    eBullet[score].position.Y = bricks[j - 1].position.Y;
                    eBullet[score].counter6 = 1;
                    score++;
                    //right
                    eBullet[score].alive = true;
                    eBullet[score].position.X = bricks[j - 1].position.X + 448;
                    eBullet[score].position.Y = bricks[j - 1].position.Y;
                    eBullet[score].counter6 = 2;
                    score++;
                }
                // score served only as a loop index above, so it is set back to 0 before play.
                score = 0;
                player.alive = true;
                player.counter5 = 1;
                player.position.X = 620;
                player.position.Y = 500;
                collectables[0].alive = true;
                collectables[0].position.X = 0;
                // collectables[0] starts 600 * 32 = 19200 pixels above the top of the screen.
                collectables[0].position.Y = -600 * 32;
                collectables[1].alive = false;
                MediaPlayer.Play(gameMusic);
                gameState = GameRunning.GS_GAMERUNNING;

            }
            if (gamePlaying == GameRunning.HUNGRY_HUNGRY_TOILET)
            {
                score = 0;
                lives = 59;
                wave = 1;
                theSpeed = 5;
                // 4 * 150 = 600.
                leftToCome = 4 * 150;
                counter[4] = 0;//sit or continuos

                // The loop covers mPlayer 1 to 4; slot 0 is not touched in this branch.
                for (int a = 1; a <5; a++)
                {
                    mPlayer[a].counter5 = 0;
                    mPlayer[a].counter6 = 0;
                }
                //alternates, if walking, drawangle, if not, sit and drawangle, 
                killEBullets();
                // The four players stand in a row at Y 580 with X 300, 470, 810 and 980, while
                // enemies[0] starts near the top moving right at theSpeed.
                mPlayer[1].position.X = 300;
                mPlayer[1].position.Y = 580;
                enemies[0].position.X = 640;
                enemies[0].position.Y = 72;
                enemies[0].velocity.X = theSpeed;
                enemies[0].velocity.Y = 0;
                mPlayer[2].position.X = 470;//bad guys that mimic the player as they play
                mPlayer[2].position.Y = 580;
                mPlayer[3].position.X = 810;
                mPlayer[3].position.Y = 580;
                mPlayer[4].position.X = 980;
                mPlayer[4].position.Y = 580;
                mPlayer[1].cpu = false;
                mPlayer[2].cpu = true;
                mPlayer[3].cpu = true;
                mPlayer[4].cpu = true;
                for (int j = 1; j < 5; j++)
                {
                    // random.Next(3) + 1 gives each of the four a brain of 1, 2 or 3.
                    mPlayer[j].brain = random.Next(3) + 1;
                    mPlayer[j].targetIndex = 0;//which player to chase
                }
                MediaPlayer.Play(gameMusic);

                gNum[2] = 0;
                gNum[3] = 0;//players, no others
                gNum[4] = 0;
                for (int i = 1; i < 5; i++) padIn[i] = false;
                padIn[gNum[1]] = true;
                numPlayers = 1;
                // This game always goes to the join screen, while the worm game skips it when
                // matchType is 1.
                gameState = GameRunning.GS_PLAYERS;

            }
            if (gamePlaying == GameRunning.ALL_YOUR_BEANS)
            {
                score = 0;
                lives = 3;
                wave = 1;
                levelCycle = 1;
                player.alive = true;
                player.position.X = 864;
                player.position.Y = 584;
                player.velocity.X = 0;
                player.velocity.Y = 0;
                // wave is set to 1 above before this call because resetBean revives enemies 1 to
                // wave. The call also places the player at (868,588), after the position set here.
                resetBean();
                collectables[0].counter1 = 0;
                collectables[0].counter2 = 1;
                collectables[0].alive = false;
                player.counter5 = 1;
                player.counter4 = 0;
                NLcounter = 100 * 3;//next level display
                gameState = GameRunning.GS_NEXTLEVEL;
            }
            if (gamePlaying == GameRunning.POKER_GAME)
            {
                lives = 10;
                wave = 1;
                info = "Press DEAL to play a new hand!";
                // Clears counter1 on enemies 1 to 5; enemies[0] is left unchanged.
                for (int i = 1; i < 6; i++)
                {
                    enemies[i].counter1 = 0;
                }
                player.counter1 = 6;//6 mean poker
                MediaPlayer.Play(gameMusic);
                gameState = GameRunning.GS_GAMERUNNING;
            }
            if (gamePlaying == GameRunning.JET_PACK_JACK)
            {//nano warrior
                player.alive = true;
                player.position.X = 1000;
                player.position.Y = 584;
                player.counter1 = 1;
                player.counter4 = 0;
                player.velocity.X = 0;
                player.velocity.Y = 0;
                // The enemy, brick, collectable, player bullet and splatter pools are emptied
                // here, and star is cleared just below, before the next-level screen shows.
                killEnemies();
                killBricks();
                killCollectables();
                killPBullets();
                killSplatter();
                aCounter = 0;//Dangling Worms
                foreach (GameObject obj in star) obj.alive = false;
                lives = 3;
                score = 0;
                wave = 1;
                score = 0;
                counter[1] = 1;
                counter[2] = 1;
                counter[4] = 0;
                MediaPlayer.Play(gameMusic);
                // 200 frames of the next-level display, shorter than the 300 used for
                // ALL_YOUR_BEANS.
                NLcounter = 200;
                gameState=GameRunning.GS_NEXTLEVEL;
            }
            if (gamePlaying == GameRunning.FISHY_FISHY)
            {//super Mario
                killEnemies();
                killCollectables();
                killEBullets();
                player.alive = true;
                counter[1] = 0;
                counter[2] = 0;
                player.position.X = 150;
                player.position.Y = 300;
                lives = 1000;//more lives than they will ever have Mario!
                score = 0;
                wave = 1;
                int j;
                // Each of the three fish spawns off the right edge at X 1280 to 2279 and Y 100 to
                // 599, with velocity.X of -4, -5 or -6.
                for (int i = 0; i < 3; i++)
                {
                    enemies[i].alive = true;
                    enemies[i].position.X = random.Next(1000) + 1280;//Screen.W + CELL.W;
                    enemies[i].position.Y = random.Next(500) + 100;
                    enemies[i].velocity.X = -(random.Next(3) + 4);
                    // j picks a path. 0 keeps the fish level; 1 sets velocity.Y to velocity.X / 3,
                    // which is negative; 2 uses the same size but positive. For velocity.X = -6
                    // that gives 0, -2 or +2.
                    j = random.Next(3);
                    enemies[i].brain = 1;
                    enemies[i].velocity.Y = 0;
                    if (j == 1)
                    {
                        enemies[i].velocity.Y = enemies[i].velocity.X / 3;
                    }
                    if (j == 2)
                    {
                        enemies[i].velocity.Y = Math.Abs(enemies[i].velocity.X / 3);
                    }
                }
                // bricks[0] starts at the right edge, X 1280, and drifts left by 0.1 each update.
                // Bricks 1 to 3 are parked at the origin.
                bricks[0].position.X = 1280;
                bricks[0].position.Y = 136;
                bricks[0].velocity.X = -0.1f;
                bricks[0].velocity.Y = 0;
                bricks[1].position.X = 0;
                bricks[1].position.Y = 0;
                bricks[2].position.X = 0;
                bricks[2].position.Y = 0;
                bricks[3].position.X = 0;
                bricks[3].position.Y = 0;
                MediaPlayer.Play(gameMusic);
                gameState = GameRunning.GS_GAMERUNNING;
            }
            if (gamePlaying == GameRunning.REVENGE_OF_THE_BLOCKS)
            {//Tetris
                player.alive = true;
                wave = 1;
                score = 0;
                lives = 5;
                // theStack starts as the list 0 to 199 of free brick indexes, and every brick is
                // dead. noStack holds the index of the top entry.
                for (int i = 0; i < 200; i++)
                {
                    theStack[i] = i;
                    bricks[i].alive = false;
                }
                noStack = 200 - 1;
                int x;
                int y;
                int tempStack;
                x = 192;//center
                y = 104;
                // Pops 70 indexes from the top of theStack, bricks 199 down to 130. x steps by 64
                // from 192 and wraps once it passes 1087, which first happens at 192 + 14 * 64 =
                // 1088. So each row holds 14 bricks, and the 70 bricks fill five rows at Y 104,
                // 136, 168, 200 and 232.
                for (int i = 0; i < 70; i++)
                {
                    tempStack = theStack[noStack];
                    bricks[tempStack].alive = true;
                    bricks[tempStack].position.X = x;
                    bricks[tempStack].position.Y = y;
                    bricks[tempStack].velocity.X = 0;//immobile
                    bricks[tempStack].velocity.Y = 0;
                    bricks[tempStack].col = Color.Red;
                    bricks[tempStack].counter5 = 1;

                    x = x + 64;
                    if (x > 1087)
                    {
                        x = 192;//center
                        y += 32;
                    }
                    noStack--;
                }
                player.position.X = 600;
                player.position.Y = 622;
                player.velocity.X = 0;
                player.velocity.Y = 0;
                player.col = Color.Yellow;
                // Every pBullet starts dead but already has its speed set, so one turned on later
                // falls at 4.
                foreach (GameObject obj in pBullet)
                {
                    obj.alive = false;
                    obj.speed = 4;//fall speed!
                }
                killEBullets();
                killSplatter();
                leftToCome = 0;
                leftToKill = 70;//and 10 lost = 80 Total
                counter[4] = 10000;
                MediaPlayer.Play(gameMusic);
                NLcounter = 200;
                gameState=GameRunning.GS_NEXTLEVEL;
            }
            if (gamePlaying == GameRunning.ETMD_EARTHDEFENCE)
            {//poop
                bankCount = 0;
                counter[1] = 100;
                counter[2] = 0;
                counter[3] = 750;//seconds per game
                // Only mPlayer 1 is alive at the start. Players 2 to 4 share its spot at
                // (400,550), each with its own colour.
                mPlayer[1].alive = true;
                mPlayer[1].position.X = 400;
                mPlayer[1].position.Y = 550;
                mPlayer[1].col = Color.Yellow;
                mPlayer[2].alive = false;
                mPlayer[2].position.X = 400;
                mPlayer[2].position.Y = 550;
                mPlayer[2].col = Color.Blue;
                mPlayer[3].alive = false;
                mPlayer[3].position.X = 400;
                mPlayer[3].position.Y = 550;
                mPlayer[3].col = Color.Red;
                mPlayer[4].alive = false;
                mPlayer[4].position.X = 400;
                mPlayer[4].position.Y = 550;
                mPlayer[4].col = Color.Green;
                for (int j = 1; j < 5; j++)
                {
                    mPlayer[j].counter1 = 0;
                    mPlayer[j].counter2 = 1;//4 per poop
                    mPlayer[j].counter3 = 15;//PoopAMMO
                    mPlayer[j].counter4 = 15;//PoopRemaining
                }
                killPBullets();
                killEBullets();
                killCollectables();
                score = 0;
                wave = 1;
                killEnemies();
                MediaPlayer.Play(gameMusic);


                gNum[2] = 0;
                gNum[3] = 0;
                gNum[4] = 0;
                for (int j = 1; j < 5; j++) padIn[j] = false;
                padIn[gNum[1]] = true;
                numPlayers = 1;
                gameState = GameRunning.GS_PLAYERS;
            }

        }

        /// <summary>
        /// Builds the grid in two passes. First every cell in columns 1 to 25 and rows 1 to 18 is
        /// set to 1. Then the inner block, columns 2 to 24 and rows 2 to 17, is cleared to 0,
        /// leaving a wall of 1s one cell thick. duration is zeroed throughout, so both arrays need
        /// at least 26 by 19 entries.
        /// </summary>
        public void updateResetWorm()
        {//for quick restart
            for (int i = 1; i < 26; i++)
            {
                for (int j = 1; j < 19; j++)
                {
                    cell[i, j] = 1;
                    duration[i, j] = 0;
                }
            }
            for (int i = 2; i < 25; i++)
            {
                for (int j = 2; j < 18; j++)
                {
                    cell[i, j] = 0;
                    duration[i, j] = 0;
                }
            }
            // The two start cells get 12 and 24 (1*10+2 and 2*10+4). The tens digit matches worm 1
            // or 2, and the units digit matches the starting direction given to that worm in
            // updateTitleScreenStartSolo.
            cell[2, 2] = 1 * 10 + 2;
            cell[24, 17] = 2 * 10 + 4;
            bonusPresent = false;
        }

        /// <summary>
        /// Places 40 beans at random on empty inner cells, never on the two worm start cells.
        /// The loop only ends when that many free cells are found.
        /// </summary>
        public void resetBean()
        {
            int placed = 0;
            while (placed < 40)
            {
                // r1 ranges from 2 to 24 and r2 from 2 to 17, the inner block cleared by
                // updateResetWorm. A pick on a start cell or on a non-zero cell is simply retried.
                int r1 = random.Next(23) + 2;
                int r2 = random.Next(16) + 2;
                if (r1 != 2 || r2 != 2)
                {
                    if (r1 != 24 || r2 != 17)
                    {
                        if (cell[r1, r2] == 0)
                        {
                            // The mark 2 lasts only until the scan below, and it stops the same
                            // cell from being counted twice.
                            cell[r1, r2] = 2;
                            placed++;
                        }
                    }
                }
            }


            // The scan runs column by column, so pBullet 1 gets the bean in the leftmost column,
            // topmost first. Each marked cell is set back to 0 as its pBullet is turned on.
            int j = 1;
            for (int i = 2; i < 25; i++)
            {
                for (int k = 2; k < 18; k++)
                {
                    if (cell[i, k] == 2)
                    {
                        cell[i, k] = 0;
                        // pBullet indexes start at 1, so pBullet needs at least 41
                        // slots. The cell-to-pixel mapping is X = 136 + (i-1)*32 and Y = 83 +
                        // (k-1)*32; for example, cell (2,2) maps to (168,115).
                        pBullet[j].alive = true;
                        pBullet[j].position.X = 136 + (i - 1) * 32;
                        pBullet[j].position.Y = 83 + (k - 1) * 32;
                        j++;
                    }
                }
            }
            player.alive = true;
            player.position.X = 868;
            player.position.Y = 588;


            // All enemies are killed first. Then enemies 1 to wave are revived at (160,104) with
            // velocity (4,4) and a zeroed destination, so wave 1 gives a single enemy in slot 1.
            foreach (GameObject obj in enemies) obj.alive = false;
            for (int i = 1; i <= wave; i++)
            {
                enemies[i].alive = true;
                enemies[i].position.X = 5 * 32;
                enemies[i].position.Y = 3 * 32 + 8;
                enemies[i].velocity.X = 4;
                enemies[i].velocity.Y = 4;
                enemies[i].destination.X = 0;
                enemies[i].destination.Y = 0;
            }
            badBanked = 1;//for bank buster
            bankCount = 1;
        }
    }
}
