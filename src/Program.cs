/*
 * Starts the game: creates one Game1, runs its loop until the game exits, then disposes it through
 * the using block.
 */

namespace Sprite_testing
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }


}
