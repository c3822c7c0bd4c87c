namespace _ellaVio
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // Disposing the game on exit releases its graphics and content resources even if Run
            // throws.
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
