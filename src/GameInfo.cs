/*
 * Holds one game's display data: a name, four description lines, a player limit and an integer
 * identifier in gamePointer. The constructor sets defaults, and setMain and setDesc later
 * overwrite those fields without any checks.
 */
namespace _ellaVio
{
    public class GameInfo
    {
        public string name;
        public string desc1;
        public string desc2;
        public string desc3;
        public string desc4;
        public int maxPlayers;
        public int gamePointer;

        public GameInfo() {
            name = "UNNAMED";
            desc1 = "";
            desc2 = "";
            desc3 = "";
            desc4 = "";
            // Starts at one player and identifier zero.
            maxPlayers = 1;
            gamePointer = 0;
        }
        public void setMain(string aName, int maxPlayer,int gameplay) {
            name = aName;
            maxPlayers = maxPlayer;
            gamePointer = gameplay;
        }
        public void setDesc(string a,string b,string c, string d) {
            desc1 = a;
            desc2 = b;
            desc3 = c;            
            desc4 = d;
        }
    }
}
