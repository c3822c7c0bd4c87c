// PENDING the game issues: updateAllYourBeans (game 5) and updatePokerGame (game 6) are empty
// here so the program builds; each game issue replaces its body and this file goes when the last
// one does.
namespace _ellaVio
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        public void updateAllYourBeans()
        {
        }

        public void updatePokerGame()
        {
        }
    }
}
