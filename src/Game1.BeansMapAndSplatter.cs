/*
 * Fills a 25 by 18 grid of 0s and 1s from one of six hard-coded layouts picked by levelCycle,
 * spawns and moves falling splatter particles, and fills the table of game entries. updateBeansMap
 * writes cell only at x 1 to 25 and y 1 to 18. splatterDown and splatterDownCol reuse slots 0 to
 * 299 of the splatter pool in circular order, giving each an origin and a random velocity. The
 * particles only move when updateSplatterDown runs, which retires them once they pass Y 720.
 * initGameInfo writes gameInfo slots 1 to 50.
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
        // BEANS //
        public void updateBeansMap()
        {
            // Each level block is a separate if, so only the block matching levelCycle runs. A
            // levelCycle outside 1 to 6 leaves cell exactly as it was.
            if (levelCycle == 1)
            {
                // Rows are 1-based: only lines[1] to lines[18] are filled, and each holds 25
                // characters, one per column.
                string[] lines = new string[26];
                lines[1] =  "1111111111111111111111111";
                lines[2] =  "1000000000000000000000001";
                lines[3] =  "1011111011111011101110111";
                lines[4] =  "1011111011000000001110111";
                lines[5] =  "1011111011011110101110001";
                lines[6] =  "1000000000011110100011101";
                lines[7] =  "1011011010111010001011101";
                lines[8] =  "1011011010111010101000001";
                lines[9] =  "1011000010000010001011101";
                lines[10] = "1011011010111010101000001";
                lines[11] = "1011000010111000101010101";
                lines[12] = "1011011000011101101000101";
                lines[13] = "1000011101000000000010101";
                lines[14] = "1011011101110111011110101";
                lines[15] = "1011011100000000000000001";
                lines[16] = "1011011111011110111101101";
                lines[17] = "1000000000000000000000001";
                lines[18] = "1111111111111111111111111";
                // Columns run 1 to 25 and rows 1 to 18, so the string index is x - 1. For example,
                // in level 2 row 3 "1011011011011011011011101", x = 2 reads index 1, a '0', giving
                // cell[2, 3] = 0, and x = 3 reads a '1'.
                for (int x = 1; x < 26; x++)
                {
                    for (int y = 1; y < 19; y++)
                    {
                        // Resetting to 0 first stops 1s from the previous layout staying behind
                        // where this layout has a 0.
                        cell[x, y] = 0;
                        if (lines[y].Substring(x - 1, 1) == "1")
                        {
                            cell[x, y] = 1;
                        }
                    }
                }
            }

            if (levelCycle == 2)
            {
                string[] lines = new string[26];
                lines[1] =  "1111111111111111111111111";
                lines[2] =  "1000000000000000000000001";
                lines[3] =  "1011011011011011011011101";
                lines[4] =  "1011011011011011011011101";
                lines[5] =  "1000000000000000000000001";
                lines[6] =  "1011101101101101101101101";
                lines[7] =  "1011101101101101101101101";
                lines[8] =  "1000000000000000000000001";
                lines[9] =  "1011011011011101101101101";
                lines[10] = "1011011011011101101101101";
                lines[11] = "1000000000000000000000001";
                lines[12] = "1011011011011011011011101";
                lines[13] = "1011011011011011011011101";
                lines[14] = "1000000000000000000000001";
                lines[15] = "1011101101101101101101101";
                lines[16] = "1011101101101101101101101";
                lines[17] = "1000000000000000000000001";
                lines[18] = "1111111111111111111111111";
                for (int x = 1; x < 26; x++)
                {
                    for (int y = 1; y < 19; y++)
                    {
                        cell[x, y] = 0;
                        if (lines[y].Substring(x - 1, 1) == "1")
                        {
                            cell[x, y] = 1;
                        }
                    }
                }
            }

            if (levelCycle == 3)
            {
                string[] lines = new string[26];
                lines[1] =  "1111111111111111111111111";
                lines[2] =  "1000000000000000000000001";
                lines[3] =  "1011111111110111111111101";
                lines[4] =  "1010000000000000000000101";
                lines[5] =  "1010111111110111111110101";
                lines[6] =  "1010100000000000000010101";
                lines[7] =  "1010101111110111111010101";
                lines[8] =  "1010101000000000001010101";
                lines[9] =  "1000101011011101101010001";
                lines[10] = "1010100011011101100010101";
                lines[11] = "1010001000000000001000101";
                lines[12] = "1010101111110111111010101";
                lines[13] = "1010100000000000000010101";
                lines[14] = "1010111111110111111110101";
                lines[15] = "1010000000000000000000101";
                lines[16] = "1011111111110111111111101";
                lines[17] = "1000000000000000000000001";
                lines[18] = "1111111111111111111111111";
                for (int x = 1; x < 26; x++)
                {
                    for (int y = 1; y < 19; y++)
                    {
                        cell[x, y] = 0;
                        if (lines[y].Substring(x - 1, 1) == "1")
                        {
                            cell[x, y] = 1;
                        }
                    }
                }
            }

            if (levelCycle == 4)
            {
                string[] lines = new string[26];
                lines[1] =  "1111111111111111111111111";
                lines[2] =  "1000001000001000001000011";
                lines[3] =  "1011101011101011100011111";
                lines[4] =  "1011101011101011101011101";
                lines[5] =  "1011101011101011101011101";
                lines[6] =  "1000001000001011101000001";
                lines[7] =  "1011101011101011101011101";
                lines[8] =  "1011101011100011101011101";
                lines[9] =  "1011101011101011101011101";
                lines[10] = "1000001000001011101000001";
                lines[11] = "1011101011101011101011101";
                lines[12] = "1011100011101011101011101";
                lines[13] = "1011101011101011101011101";
                lines[14] = "1000001000001011101000001";
                lines[15] = "1011101011101011100011101";
                lines[16] = "1011101011101011101011101";
                lines[17] = "1000000000000000000000001";
                lines[18] = "1111111111111111111111111"; 
                for (int x = 1; x < 26; x++)
                {
                    for (int y = 1; y < 19; y++)
                    {
                        cell[x, y] = 0;
                        if (lines[y].Substring(x - 1, 1) == "1")
                        {
                            cell[x, y] = 1;
                        }
                    }
                }
            }

            // Level 5 uses level 1's rows in reverse order, so lines[18] gets level 1's row 1 and
            // so on, which flips the level 1 map top to bottom.
            if (levelCycle == 5)
            {
                string[] lines = new string[26];
                lines[18] = "1111111111111111111111111";
                lines[17] = "1000000000000000000000001";
                lines[16] = "1011111011111011101110111";
                lines[15] = "1011111011000000001110111";
                lines[14] = "1011111011011110101110001";
                lines[13] = "1000000000011110100011101";
                lines[12] = "1011011010111010001011101";
                lines[11] = "1011011010111010101000001";
                lines[10] = "1011000010000010001011101";
                lines[9] = "1011011010111010101000001"; 
                lines[8] = "1011000010111000101010101";
                lines[7] = "1011011000011101101000101";
                lines[6] = "1000011101000000000010101";
                lines[5] = "1011011101110111011110101";
                lines[4] = "1011011100000000000000001";
                lines[3] = "1011011111011110111101101";
                lines[2] = "1000000000000000000000001";
                lines[1] = "1111111111111111111111111";
                for (int x = 1; x < 26; x++)
                {
                    for (int y = 1; y < 19; y++)
                    {
                        cell[x, y] = 0;
                        if (lines[y].Substring(x - 1, 1) == "1")
                        {
                            cell[x, y] = 1;
                        }
                    }
                }
            }

            // Rows 2 to 9 repeat in reverse as rows 17 to 10, so this layout is symmetric from top
            // to bottom.
            if (levelCycle == 6)
            {
                string[] lines = new string[26];
                lines[1] =  "1111111111111111111111111";
                lines[2] =  "1000101010000000101010001";
                lines[3] =  "1010101010110110101010101";
                lines[4] =  "1000001010110110101000001";
                lines[5] =  "1110101010110110101010111";
                lines[6] =  "1000000010000000100000001";
                lines[7] =  "1111101010111110101011111";
                lines[8] =  "1000000000000000000000001";
                lines[9] =  "1111111011110111101111111";
                lines[10] = "1111111011110111101111111";
                lines[11] = "1000000000000000000000001";
                lines[12] = "1111101010111110101011111";
                lines[13] = "1000000010000000100000001";
                lines[14] = "1110101010110110101010111";
                lines[15] = "1000001010110110101000001";
                lines[16] = "1010101010110110101010101";
                lines[17] = "1000101010000000101010001";
                lines[18] = "1111111111111111111111111";
                for (int x = 1; x < 26; x++)
                {
                    for (int y = 1; y < 19; y++)
                    {
                        cell[x, y] = 0;
                        if (lines[y].Substring(x - 1, 1) == "1")
                        {
                            cell[x, y] = 1;
                        }
                    }
                }
            }
        }

        // SPLATTER FUNCTION //
        public void splatterDown(int num, Vector2 origin)
        {
            // Each pass takes the next slot of the pool and launches one particle from origin. A
            // num of zero or less spawns nothing. The slot keeps whatever col it already had.
            for (int x = 0; x < num; x++)
            {
                // DEFINE INDEX //
                // new index //
                splatIndex = splatIndex + 1;
                // cycle //
                if (splatIndex > 299)
                {
                    // The index is advanced before use and wraps after 299, so slot 299 is
                    // followed by slot 0. When more than 300 particles are spawned before earlier
                    // ones die, the oldest slots are overwritten while still in flight.
                    splatIndex = 0;
                }

                // Only slots with alive set are moved by updateSplatterDown.
                splatter[splatIndex].alive = true;

                splatter[splatIndex].position = origin;

                float rand;

                // random.Next(70) returns 0 to 69. Dividing by 10 and subtracting 3.5 gives a
                // sideways speed from -3.5 to 3.4 in steps of 0.1, for example 12 becomes 1.2 -
                // 3.5 = -2.3.
                rand = random.Next(70);
                rand = rand / 10;
                rand = rand - 3.5f;

                splatter[splatIndex].velocity.X = rand;

                // random.Next(60) returns 0 to 59, so Y speed ends up from 0.1 to 0.69. It is
                // never zero or negative, so every particle moves down.
                rand = random.Next(60);
                rand = rand / 100;
                rand = rand + 0.1f;

                splatter[splatIndex].velocity.Y = rand;
            }
        }


        // SPLATTER-COLOUR FUNCTION //
        public void splatterDownCol(int num, Vector2 origin, Color col)
        {
            // Same spawning and random velocity as splatterDown. It also uses the same splatIndex,
            // so both functions share one pool and one circular order.
            for (int x = 0; x < num; x++)
            {
                // DEFINE INDEX //
                // new index //
                splatIndex = splatIndex + 1;
                // cycle //
                if (splatIndex > 299)
                {
                    splatIndex = 0;
                }

                splatter[splatIndex].alive = true;

                // Setting col here replaces the colour left by any earlier particle in this slot.
                splatter[splatIndex].col = col;

                splatter[splatIndex].position = origin;

                float rand;

                rand = random.Next(70);
                rand = rand / 10;
                rand = rand - 3.5f;

                splatter[splatIndex].velocity.X = rand;

                rand = random.Next(60);
                rand = rand / 100;
                rand = rand + 0.1f;

                splatter[splatIndex].velocity.Y = rand;
            }
        }


        // MAIN SPLATTER UPDATE FUNCTION (DRIPPING DOWN) //
        public void updateSplatterDown()
        {
            // GameObject is a class, so the foreach variable refers to the pool's own object and
            // the changes below stick.
            foreach (GameObject splat in splatter)
            {
                if (splat.alive)
                {
                    // Position moves by the current velocity before Y speed grows by 10 percent,
                    // so the fall speeds up on every update while X speed stays fixed. A particle
                    // starting at Y 0 with Y speed 0.1 has fallen 1.1^n - 1 after n updates: about
                    // 716.6 after 69 updates and about 788 after 70, so it passes 720 on update
                    // 70.
                    splat.position = splat.position + splat.velocity;
                    splat.velocity.Y = splat.velocity.Y * 1.1f;

                    // Only Y is checked, so a particle that drifts off the left or right edge
                    // stays alive until it falls past 720.
                    if (splat.position.Y > 720)
                    {
                        splat.alive = false;
                    }
                }
            }
        }


        /// <summary>
        /// Slots 1 to 10 get a title, a number and a GameRunning value through setMain, plus four
        /// empty strings through setDesc. Slot 0 is never written here.
        /// </summary>
        public void initGameInfo()
        {
            int index = 1;
            gameInfo[index].setMain("ALL YOUR BEANS ARE BELONG TO US", 1, GameRunning.ALL_YOUR_BEANS);
            gameInfo[index].setDesc("", "", "", "");
            index = index + 1;
            gameInfo[index].setMain("DESERT RACE", 1, GameRunning.DESERT_RACE);
            gameInfo[index].setDesc("", "", "", "");
            index = index + 1;
            gameInfo[index].setMain("ETMD - EARTH DEFENCE", 4, GameRunning.ETMD_EARTHDEFENCE);
            gameInfo[index].setDesc("", "", "", "");
            index = index + 1;
            gameInfo[index].setMain("FISHY FISHY", 1, GameRunning.FISHY_FISHY);
            gameInfo[index].setDesc("", "", "", "");
            index = index + 1;
            gameInfo[index].setMain("GREEDY WORM", 4, GameRunning.GREEDY_WORM);
            gameInfo[index].setDesc("", "", "", "");
            index = index + 1;
            gameInfo[index].setMain("HUNGRY HUNGRY TOILETS", 4, GameRunning.HUNGRY_HUNGRY_TOILET);
            gameInfo[index].setDesc("", "", "", "");
            index = index + 1;
            gameInfo[index].setMain("JET PACK JACK", 1, GameRunning.JET_PACK_JACK);
            gameInfo[index].setDesc("", "", "", "");
            index = index + 1;
            gameInfo[index].setMain("LAME INVADERS", 1, GameRunning.LAME_INVADERS);
            gameInfo[index].setDesc("", "", "", "");
            index = index + 1;
            gameInfo[index].setMain("POOR MAN'S VIDEO POKER", 1, GameRunning.POKER_GAME);
            gameInfo[index].setDesc("", "", "", "");
            index = index + 1;
            gameInfo[index].setMain("REVENGE OF THE BLOCKS", 1, GameRunning.REVENGE_OF_THE_BLOCKS);
            gameInfo[index].setDesc("", "", "", "");
            index = index + 1;
            // After the ten entries index is 11, so slots 11 to 50 get a "!!!!!!!!!" entry with
            // GameRunning.NO_GAME.
            if (index < 51)
            {
                for (int s2 = index; s2 <= 50; s2++)
                {
                    gameInfo[s2].setMain("!!!!!!!!!", 1, GameRunning.NO_GAME);
                    gameInfo[s2].setDesc("", "", "", "");
                }
            }
        }
    }
}
