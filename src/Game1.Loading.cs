/*
 * Prepares and runs whichever of the ten games the code branches on is named by gamePlaying.
 * updateLoading loads that game's textures into shared fields such as player, enemies, the bullet
 * pools, tile, banner, the extraTex slots and tBank, and resets its counters. It then loads sound
 * and moves gameState to the title screen. updatePlaying and drawGame send each frame to that
 * game's own update and draw methods. The same shared fields hold different things for each game,
 * so a game's update and draw code depends on what its own loading branch left in them.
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
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Runs one loading branch, picked by gamePlaying. Each branch overwrites only the shared
        /// fields its game uses, so fields a branch leaves alone keep whatever the previously
        /// loaded game put there. ContentManager caches assets by name, so the repeated
        /// Content.Load calls inside the loops hand the same texture instance to every object in a
        /// pool.
        /// </summary>
        public void updateLoading()
        {
            // Cleared first so that a gamePlaying value matching no branch leaves gotBanner false,
            // even though banner still holds the last game's texture.
            gotBanner = false;

            if (gamePlaying == GameRunning.LAME_INVADERS)
            {
                // The player is fully reset here (sprite, position, zero velocity, alive), so a
                // new run never starts from the state of an earlier one.
                player.sprite = Content.Load<Texture2D>("Game1//ship");
                player.position = new Vector2(150, 300);
                player.velocity = new Vector2(0, 0);
                player.alive = true;

                extraTex1 = Content.Load<Texture2D>("Game1//ball1");
                extraTex2 = Content.Load<Texture2D>("Game1//lame2");
                extraTex3 = Content.Load<Texture2D>("Game1//lstatus");
                extraTex4 = Content.Load<Texture2D>("Game1//lame3");
                extraTex5 = Content.Load<Texture2D>("Game1//lame4");

                // Every pool object is marked not alive, so play starts with empty pools; enemies
                // share extraTex1, the same instance as the ball1 texture just loaded.
                foreach (GameObject anEnemy in enemies)
                {
                    anEnemy.alive = false;
                    anEnemy.sprite = extraTex1;
                }

                foreach (GameObject aBullet in pBullet)
                {
                    aBullet.alive = false;
                    aBullet.sprite = Content.Load<Texture2D>("Game1//pBullet");
                }

                foreach (GameObject aBullet in eBullet)
                {
                    aBullet.alive = false;
                    aBullet.sprite = Content.Load<Texture2D>("Game1//eBullet");
                }

                foreach (GameObject aBang in bang)
                {
                    aBang.alive = false;
                    aBang.sprite = Content.Load<Texture2D>("Game1//bang");
                }

                foreach (GameObject aPowerUp in collectables)
                {
                    aPowerUp.alive = false;
                    aPowerUp.sprite = Content.Load<Texture2D>("Game1//orb");
                }

                tile = Content.Load<Texture2D>("Game1//1tile");
                tileOffset = new Vector2(0, 0);

                // The starting wave counters: 30 enemies to kill, 30 still to arrive, a speed of
                // 2.0 and a bank of 60.
                wave = 1;
                leftToKill = 30;
                leftToCome = 30;
                theSpeed = 2.0f;
                badBanked = 60;

                score = 0;
                lives = 3;

                counter[4] = 1;

                // This loop only changes the splatter entries that already exist, unlike the two
                // branches further down that build 300 new entries.
                foreach (GameObject sBlood in splatter)
                {
                    sBlood.alive = false;
                    sBlood.sprite = Content.Load<Texture2D>("Game11//0_blood");
                }

                banner = Content.Load<Texture2D>("Game1//banner1");
                gotBanner = true;

                gameState = GameRunning.GS_TITLESCREEN;
            }

            if (gamePlaying == GameRunning.GREEDY_WORM)
            {
                // Only fixed slots of the eBullet pool get sprites. Slots 10 to 14, 20 to 24, 30
                // to 34 and 40 to 44 form four groups of five. Each group holds gt_wbody followed
                // by the four gt_whead_ textures in U, R, D, L order, so the same offset within a
                // group always maps to the same texture.
                eBullet[1].sprite = Content.Load<Texture2D>("Game3//gt_brick");
                eBullet[2].sprite = Content.Load<Texture2D>("Game3//cupcake");
                eBullet[10].sprite = Content.Load<Texture2D>("Game3//gt_wbody");
                eBullet[11].sprite = Content.Load<Texture2D>("Game3//gt_whead_U");
                eBullet[12].sprite = Content.Load<Texture2D>("Game3//gt_whead_R");
                eBullet[13].sprite = Content.Load<Texture2D>("Game3//gt_whead_D");
                eBullet[14].sprite = Content.Load<Texture2D>("Game3//gt_whead_L");
                eBullet[20].sprite = Content.Load<Texture2D>("Game3//gt_wbody");
                eBullet[21].sprite = Content.Load<Texture2D>("Game3//gt_whead_U");
                eBullet[22].sprite = Content.Load<Texture2D>("Game3//gt_whead_R");
                eBullet[23].sprite = Content.Load<Texture2D>("Game3//gt_whead_D");
                eBullet[24].sprite = Content.Load<Texture2D>("Game3//gt_whead_L");
                eBullet[30].sprite = Content.Load<Texture2D>("Game3//gt_wbody");
                eBullet[31].sprite = Content.Load<Texture2D>("Game3//gt_whead_U");
                eBullet[32].sprite = Content.Load<Texture2D>("Game3//gt_whead_R");
                eBullet[33].sprite = Content.Load<Texture2D>("Game3//gt_whead_D");
                eBullet[34].sprite = Content.Load<Texture2D>("Game3//gt_whead_L");
                eBullet[40].sprite = Content.Load<Texture2D>("Game3//gt_wbody");
                eBullet[41].sprite = Content.Load<Texture2D>("Game3//gt_whead_U");
                eBullet[42].sprite = Content.Load<Texture2D>("Game3//gt_whead_R");
                eBullet[43].sprite = Content.Load<Texture2D>("Game3//gt_whead_D");
                eBullet[44].sprite = Content.Load<Texture2D>("Game3//gt_whead_L");

                tile = Content.Load<Texture2D>("Game3//3_mud");

                // The four starts are the corners of the range 2 to 24 by 2 to 17. counter1 is 2
                // for the two starts at x 2 and 4 for the two at x 24.
                enemies[0].position = new Vector2(2, 2);
                enemies[0].counter1 = 2;
                enemies[1].position = new Vector2(24, 17);
                enemies[1].counter1 = 4;
                enemies[2].position = new Vector2(24, 2);
                enemies[2].counter1 = 4;
                enemies[3].position = new Vector2(2, 17);
                enemies[3].counter1 = 2;

                banner = Content.Load<Texture2D>("Game3//banner3");
                gotBanner = true;

                lives = 9;
                wave = 5;
                score = 0;

                // These match the counter1 values set just above, slot for slot: 2, 4, 4, 2.
                direction[0] = 2;
                direction[1] = 4;
                direction[2] = 4;
                direction[3] = 2;

                sidePanel = Content.Load<Texture2D>("Game3//hwormside");
                extraTex1 = Content.Load<Texture2D>("Game3//hwormsidem");

                quickInit = true;
                gameState = GameRunning.GS_TITLESCREEN;
            }

            if (gamePlaying == GameRunning.DESERT_RACE)
            {
                extraTex1 = Content.Load<Texture2D>("Game4//drStatus");

                // The cactus sprite goes onto every eBullet, but alive is left unchanged, unlike
                // the bang and road pools below, which are cleared.
                foreach (GameObject aBullet in eBullet)
                    aBullet.sprite = Content.Load<Texture2D>("Game4//4_cactus");

                foreach (GameObject aBang in bang)
                {
                    aBang.alive = false;
                    aBang.sprite = Content.Load<Texture2D>("Game1//bang");
                }

                foreach (GameObject aBrick in bricks)
                {
                    aBrick.alive = false;
                    aBrick.sprite = Content.Load<Texture2D>("Game4//4_road");
                }

                foreach (GameObject anEnemy in enemies)
                    anEnemy.sprite = Content.Load<Texture2D>("Game4//4_Car");

                // The player bullets reuse a texture from the Game15 folder.
                foreach (GameObject aBullet in pBullet)
                    aBullet.sprite = Content.Load<Texture2D>("Game15//pbullet0");

                player.sprite = Content.Load<Texture2D>("Game4//4_Car");
                tile = Content.Load<Texture2D>("Game4//4_desert");
                tileOffset = new Vector2(0, 0);

                // Only slot 0 of collectables gets the Flag sprite.
                collectables[0].sprite = Content.Load<Texture2D>("Game4//Flag");

                banner = Content.Load<Texture2D>("Game4//banner4");
                gotBanner = true;

                gameState = GameRunning.GS_TITLESCREEN;
            }

            if (gamePlaying == GameRunning.HUNGRY_HUNGRY_TOILET)
            {
                foreach (GameObject aBullet in eBullet)
                    aBullet.sprite = Content.Load<Texture2D>("Game5//5_orange");

                mPlayer[1].sprite = Content.Load<Texture2D>("Game5//5_toilet");
                tile = Content.Load<Texture2D>("Game5//5_tile");

                // Slots 1 to 4 share one texture instance. Slot 0 of mPlayer is not touched here.
                mPlayer[2].sprite = mPlayer[1].sprite;
                mPlayer[3].sprite = mPlayer[1].sprite;
                mPlayer[4].sprite = mPlayer[1].sprite;

                // player.sprite holds the 3_status texture in this game.
                player.sprite = Content.Load<Texture2D>("Game5//3_status");

                banner = Content.Load<Texture2D>("Game5//banner5");
                gotBanner = true;

                gameState = GameRunning.GS_TITLESCREEN;
            }

            if (gamePlaying == GameRunning.ALL_YOUR_BEANS)
            {
                // viewType is set to 1 only in this branch.
                viewType = 1;
                // Slots 0 to 7 of tBank get the _M textures.
                tBank[0] = Content.Load<Texture2D>("Game6//6_bean_M");
                tBank[1] = Content.Load<Texture2D>("Game6//6_blob1_M");
                tBank[2] = Content.Load<Texture2D>("Game6//6_blob2_M");
                tBank[3] = Content.Load<Texture2D>("Game6//6_brick_M");
                tBank[4] = Content.Load<Texture2D>("Game6//6_man1_M");
                tBank[5] = Content.Load<Texture2D>("Game6//6_man2_M");
                tBank[6] = Content.Load<Texture2D>("Game6//6_tile_M");
                tBank[7] = Content.Load<Texture2D>("Game6//Fart_M");

                banner = Content.Load<Texture2D>("Game6//banner6");
                gotBanner = true;

                lives = 3;
                wave = 1;
                score = 0;

                sidePanel = Content.Load<Texture2D>("Game6//6_beanside");

                player.sprite = Content.Load<Texture2D>("Game6//6_man1");
                extraTex1 = Content.Load<Texture2D>("Game6//6_man2");

                foreach (GameObject anEnemy in enemies)
                {
                    anEnemy.sprite = Content.Load<Texture2D>("Game6//6_blob1");
                    anEnemy.alive = false;
                }

                extraTex2 = Content.Load<Texture2D>("Game6//6_blob2");

                foreach (GameObject aBullet in pBullet)
                {
                    aBullet.alive = false;
                    aBullet.sprite = Content.Load<Texture2D>("Game6//6_bean");
                }

                eBullet[1].sprite = Content.Load<Texture2D>("Game6//6_brick");
                collectables[0].sprite = Content.Load<Texture2D>("Game6//Fart");
                tile = Content.Load<Texture2D>("Game6//6_tile");
                tileOffset = new Vector2(0, 0);

                // The maze is written as text. Index 0 and indexes 19 to 25 of line stay null, and
                // the loop below only reads 1 to 18.
                string[] line = new string[26];

                line[1] = "1111111111111111111111111";
                line[2] = "1000000000000000000000001";
                line[3] = "1011111011111011101110111";
                line[4] = "1011111011000000001110111";
                line[5] = "1011111011011110101110001";
                line[6] = "1000000000011110100011101";
                line[7] = "1011011010111010001011101";
                line[8] = "1011011010111010101000001";
                line[9] = "1011000010000010001011101";
                line[10] = "1011011010111010101000001";
                line[11] = "1011000010111000101010101";
                line[12] = "1011011000011101101000101";
                line[13] = "1000011101000000000010101";
                line[14] = "1011011101110111011110101";
                line[15] = "1011011100000000000000001";
                line[16] = "1011011111011110111101101";
                line[17] = "1000000000000000000000001";
                line[18] = "1111111111111111111111111";

                // Copies the text maze into cell, with x from 1 to 25 and y from 1 to 18. Column x
                // reads character x-1, because Substring counts from 0. For example, line[3] at x
                // 2 reads index 1, which is "0", so cell[2,3] is 0; at x 3 it reads "1", so
                // cell[3,3] is 1. Every row string is 25 characters long, so x 25 reads the last
                // character, index 24.
                for (int x = 1; x < 26; x++)
                {
                    for (int y = 1; y < 19; y++)
                    {
                        // Each cell is set to 0 first, so any cell not marked "1" is cleared even
                        // if an earlier game left a value there.
                        cell[x, y] = 0;
                        if (line[y].Substring(x - 1, 1) == "1")
                            cell[x, y] = 1;
                    }
                }

                gameState = GameRunning.GS_TITLESCREEN;
            }

            if (gamePlaying == GameRunning.POKER_GAME)
            {
                // extraTex3 reuses the cupcake texture from the Game3 folder.
                extraTex1 = Content.Load<Texture2D>("Game7//7_card");
                extraTex2 = Content.Load<Texture2D>("Game7//7_button");
                extraTex3 = Content.Load<Texture2D>("Game3//cupcake");
                // The four suit textures go into enemies 1 to 4; enemies[0] keeps its earlier
                // sprite.
                enemies[1].sprite = Content.Load<Texture2D>("Game7//7_club");
                enemies[2].sprite = Content.Load<Texture2D>("Game7//7_diamond");
                enemies[3].sprite = Content.Load<Texture2D>("Game7//7_heart");
                enemies[4].sprite = Content.Load<Texture2D>("Game7//7_spade");
                tile = Content.Load<Texture2D>("Game7//pokerBack");
                
                banner = Content.Load<Texture2D>("Game7//banner7");
                gotBanner = true;
            }

            if (gamePlaying == GameRunning.JET_PACK_JACK)
            {
                player.sprite = Content.Load<Texture2D>("Game11//16_jack_L");
                extraTex1 = Content.Load<Texture2D>("Game11//16_jack_R");

                foreach (GameObject anEnemy in enemies)
                    anEnemy.sprite = Content.Load<Texture2D>("Game11//16_alien1_1");

                extraTex2 = Content.Load<Texture2D>("Game11//16_alien1_2");

                foreach (GameObject aBrick in bricks)
                    aBrick.sprite = Content.Load<Texture2D>("Game11//16_platform");

                extraTex3 = Content.Load<Texture2D>("Game11//16_plat_bot");
                extraTex4 = Content.Load<Texture2D>("Game11//16_teleporter");
                extraTex5 = Content.Load<Texture2D>("Game11//0_status2");

                // tBank pairs the textures: the warp frames and three alien kinds, each with a _1
                // and a _2 image.
                tBank[0] = Content.Load<Texture2D>("Game11//0_warp1");
                tBank[1] = Content.Load<Texture2D>("Game11/0_warp2");
                tBank[2] = Content.Load<Texture2D>("Game11/16_alien2_1");
                tBank[3] = Content.Load<Texture2D>("Game11/16_alien2_2");
                tBank[4] = Content.Load<Texture2D>("Game11/16_alien3_1");
                tBank[5] = Content.Load<Texture2D>("Game11/16_alien3_2");
                tBank[6] = Content.Load<Texture2D>("Game11/16_alien4_1");
                tBank[7] = Content.Load<Texture2D>("Game11/16_alien4_2");

                foreach (GameObject aCrate in collectables)
                    aCrate.sprite = Content.Load<Texture2D>("Game11//16_crate");

                foreach (GameObject aStar in star)
                {
                    aStar.alive = false;
                    aStar.sprite = Content.Load<Texture2D>("Game1//star");
                }

                // Slots 0 to 299 are replaced with new GameObject instances, so splatter must have
                // at least 300 slots or this loop throws IndexOutOfRangeException.
                for (int k = 0; k < 300; k++)
                {
                    splatter[k] = new GameObject();
                    splatter[k].sprite = Content.Load<Texture2D>("Game11//0_blood");
                }

                foreach (GameObject aLaser in pBullet)
                {
                    aLaser.alive = false;
                    aLaser.sprite = Content.Load<Texture2D>("Game11//SideLaser");
                }

                tile = Content.Load<Texture2D>("Game11//11_tile");

                banner = Content.Load<Texture2D>("Game11/banner11");
                gotBanner = true;
            }

            if (gamePlaying == GameRunning.FISHY_FISHY)
            {
                player.sprite = Content.Load<Texture2D>("Game12//17_pFish");

                foreach (GameObject anEnemy in enemies)
                    anEnemy.sprite = Content.Load<Texture2D>("Game12//17_bFish");

                foreach (GameObject aCollectable in collectables)
                    aCollectable.sprite = Content.Load<Texture2D>("Game12//17_sFish");

                extraTex1 = Content.Load<Texture2D>("Game12//17_sea");

                // Sets ToxicSpill and counter6 0 on the whole pool first. The two special slots
                // are assigned after the loop so that it cannot overwrite them.
                foreach (GameObject aBullet in eBullet)
                {
                    aBullet.sprite = Content.Load<Texture2D>("Game12//ToxicSpill");
                    aBullet.counter6 = 0;
                }

                eBullet[0].sprite = Content.Load<Texture2D>("Game12//ToxicBarrel");
                eBullet[31].sprite = Content.Load<Texture2D>("Game12//f_anchor");
                // Slot 31 is the only one with counter6 1.
                eBullet[31].counter6 = 1;

                extraTex2 = Content.Load<Texture2D>("Game12//f_ship");
                extraTex3 = Content.Load<Texture2D>("Game12//f_scoral");
                extraTex4 = Content.Load<Texture2D>("Game12//f_mcoral");
                extraTex5 = Content.Load<Texture2D>("Game12//f_lcoral");
                // bricks[0] starts at x 1280 with a velocity of -0.1 in y. If that velocity is
                // added once per update, after 100 updates it has risen from y 136 to 126.
                bricks[0].position = new Vector2(1280, 136);
                bricks[0].velocity = new Vector2(0, -0.1f);

                tBank[0] = Content.Load<Texture2D>("Game12//f_status");
                tBank[1] = Content.Load<Texture2D>("Game12//f_hbar");

                banner = Content.Load<Texture2D>("Game12//banner12");
                gotBanner = true;
            }

            if (gamePlaying == GameRunning.REVENGE_OF_THE_BLOCKS)
            {
                // The background tile reuses gt_brick from the Game3 folder, while extraTex1 gets
                // this game's own 13_tile.
                tile = Content.Load<Texture2D>("Game3//gt_brick");

                foreach (GameObject aBrick in bricks)
                    aBrick.sprite = Content.Load<Texture2D>("Game13//18_brick");

                foreach (GameObject aBullet in pBullet)
                    aBullet.sprite = Content.Load<Texture2D>("Game13//18_ball");

                foreach (GameObject aBullet in eBullet)
                    aBullet.sprite = Content.Load<Texture2D>("Game13//18_laser");

                player.sprite = Content.Load<Texture2D>("Game13//18_bat");
                extraTex1 = Content.Load<Texture2D>("Game13//13_tile");
                extraTex2 = Content.Load<Texture2D>("Game13//0_status");
                tileOffset = new Vector2(0, 0);

                // As in the branch above, slots 0 to 299 are rebuilt, here with the 0_bit sprite.
                for (int k = 0; k < 300; k++)
                {
                    splatter[k] = new GameObject();
                    splatter[k].sprite = Content.Load<Texture2D>("Game13//0_bit");
                }

                banner = Content.Load<Texture2D>("Game13//banner13");
                gotBanner = true;
            }

            if (gamePlaying == GameRunning.ETMD_EARTHDEFENCE)
            {
                // tBank is filled before anything else in this branch, because the mPlayer,
                // pBullet, enemy and eBullet assignments below copy textures out of it.
                tBank[0] = Content.Load<Texture2D>("Game15//ashipl");
                tBank[1] = Content.Load<Texture2D>("Game15//aships");
                tBank[2] = Content.Load<Texture2D>("Game15//ashipr");
                tBank[3] = Content.Load<Texture2D>("Game15//pbullet0");
                tBank[4] = Content.Load<Texture2D>("Game15//pbullet1");
                tBank[5] = Content.Load<Texture2D>("Game15//pbullet2");
                tBank[6] = Content.Load<Texture2D>("Game15//reaper");
                tBank[7] = Content.Load<Texture2D>("Game15//spectre");
                tBank[8] = Content.Load<Texture2D>("Game15//15_miniAlien");
                tBank[9] = Content.Load<Texture2D>("Game15//alien1");
                tBank[10] = Content.Load<Texture2D>("Game15//ufo");
                tBank[11] = Content.Load<Texture2D>("Game15//ufobul");
                tBank[12] = Content.Load<Texture2D>("Game15//15_miniAlien2");
                tBank[13] = Content.Load<Texture2D>("Game15//15_miniAlien3");
                tBank[14] = Content.Load<Texture2D>("Game15//15_miniAlien4");
                tBank[15] = Content.Load<Texture2D>("Game15//15_miniAlien5");
                tBank[16] = Content.Load<Texture2D>("Game15//15_miniAlien6");
                tBank[17] = Content.Load<Texture2D>("Game15//15_miniAlien7");
                tBank[18] = Content.Load<Texture2D>("Game15//speeders");

                // k runs from 1 to 4, so mPlayer[0] keeps its previous sprite.
                for (int k = 1; k < 5; k++)
                    mPlayer[k].sprite = tBank[1];

                tile = Content.Load<Texture2D>("Game15//15_ETBack");
                extraTex1 = Content.Load<Texture2D>("Game15//0_sidey");

                foreach (GameObject aBullet in pBullet)
                {
                    aBullet.alive = false;
                    aBullet.sprite = tBank[3];
                }

                foreach (GameObject aBang in bang)
                {
                    aBang.alive = false;
                    aBang.sprite = Content.Load<Texture2D>("Game1//bang");
                }

                foreach (GameObject anEnemy in enemies)
                {
                    anEnemy.alive = false;
                    anEnemy.sprite = tBank[8];
                }

                foreach (GameObject aBullet in eBullet)
                {
                    aBullet.alive = false;
                    aBullet.sprite = tBank[11];
                }

                foreach (GameObject aPowerUp in collectables)
                {
                    aPowerUp.alive = false;
                    aPowerUp.sprite = Content.Load<Texture2D>("Game15//pow");
                }

                banner = Content.Load<Texture2D>("Game15//banner15");
                gotBanner = true;
            }

            // Runs for every value of gamePlaying, after the textures have been loaded.
            updateLoadSound();

            // Set here for every value of gamePlaying, so the same assignments inside the
            // branches only repeat it. It comes after updateLoadSound so that play starts with the
            // sound already loaded.
            gameState = GameRunning.GS_TITLESCREEN;
        }

        /// <summary>
        /// Called each frame while playing. It sends the frame to the update method of the game
        /// named by gamePlaying. Each if tests a different constant, and a value that matches none
        /// of them runs no update.
        /// </summary>
        public void updatePlaying()
        {
            if (gamePlaying == GameRunning.LAME_INVADERS)
                updateLameInvaders();

            if (gamePlaying == GameRunning.GREEDY_WORM)
                updateGreedyWorm();

            if (gamePlaying == GameRunning.DESERT_RACE)
                updateDesertRace();

            if (gamePlaying == GameRunning.HUNGRY_HUNGRY_TOILET)
                updateHungryToilet();

            if (gamePlaying == GameRunning.ALL_YOUR_BEANS)
                updateAllYourBeans();

            if (gamePlaying == GameRunning.POKER_GAME)
                updatePokerGame();

            if (gamePlaying == GameRunning.JET_PACK_JACK)
                updateJetPackJack();

            if (gamePlaying == GameRunning.FISHY_FISHY)
                updateFishyFishy();

            if (gamePlaying == GameRunning.REVENGE_OF_THE_BLOCKS)
                updateRevengeBlocks();

            if (gamePlaying == GameRunning.ETMD_EARTHDEFENCE)
                updateETMD();
        }

        /// <summary>
        /// Draws the chosen minigame's scene for the playing, lost-life and game-over states, so
        /// the scene stays in view, frozen, behind the last two. Draw opens the sprite batch and
        /// puts the border and the pause image on top.
        /// </summary>
        public void drawGame()
        {
            if (gamePlaying == GameRunning.LAME_INVADERS)
                drawLameInvaders();

            if (gamePlaying == GameRunning.GREEDY_WORM)
                drawGreedyWorm();

            if (gamePlaying == GameRunning.DESERT_RACE)
                drawDesertRace();

            if (gamePlaying == GameRunning.HUNGRY_HUNGRY_TOILET)
                drawHungryToilet();

            if (gamePlaying == GameRunning.ALL_YOUR_BEANS)
                drawAllYourBeans();

            if (gamePlaying == GameRunning.POKER_GAME)
                drawPokerGame();

            if (gamePlaying == GameRunning.JET_PACK_JACK)
                drawJetPackJack();

            if (gamePlaying == GameRunning.FISHY_FISHY)
                drawFishyFishy();

            if (gamePlaying == GameRunning.REVENGE_OF_THE_BLOCKS)
                drawRevengeBlocks();

            if (gamePlaying == GameRunning.ETMD_EARTHDEFENCE)
                drawETMD();

            // Drawn after the game's scene, so the text sits on top of the frozen scene.
            if (gameState == GameRunning.GS_GAMEOVER)
                CentreText(bigFont, "GAME OVER", 308, 640, Color.PaleGoldenrod);
        }
    }	
}
