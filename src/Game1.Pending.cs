// PENDING the game 6 issue: updatePokerGame is empty here so the program builds; that issue
// replaces its body and this file goes.
namespace _ellaVio
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        public void updatePokerGame()
        {
        }
    }
}
