/*
 * Defines integer constants in two sets: game identifiers 1 to 10 with NO_GAME at 51, and
 * game-state codes 100 to 108 named with a GS_ prefix. No value appears in both sets.
 */
namespace _ellaVio
{
    public class GameRunning
    {
        public const int LAME_INVADERS = 1;
        public const int GREEDY_WORM = 2;
        public const int DESERT_RACE = 3;
        public const int HUNGRY_HUNGRY_TOILET = 4;
        public const int ALL_YOUR_BEANS = 5;
        public const int POKER_GAME = 6;
        public const int JET_PACK_JACK = 7;
        public const int FISHY_FISHY = 8;
        public const int REVENGE_OF_THE_BLOCKS = 9;
        public const int ETMD_EARTHDEFENCE = 10;
        public const int NO_GAME = 51;
        /// <summary>
        /// Declared out of numeric order; GS_TITLESCREEN, at 100, is the lowest state code.
        /// </summary>
        public const int GS_GAMERUNNING = 101;
        public const int GS_TITLESCREEN = 100;

        public const int GS_GAMEOVER = 102;
        public const int GS_LOADING = 103;
        public const int GS_LOSTLIFE = 104;

        public const int GS_TITLESTARTSOLO = 105;
        public const int GS_NEXTLEVEL = 106;

        public const int GS_PLAYERS = 107;

        public const int GS_TRIALUP = 108;
    }
}
