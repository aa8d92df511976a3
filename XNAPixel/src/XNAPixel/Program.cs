/*
 * Entry point: constructs a GamePage, keeps it statically, calls Run.
 */
namespace XNAPixel
{
    static class Program
    {
        private static GamePage game;
        
        [System.STAThread()]
        static void Main()
        {
            game = new GamePage();
            game.Run();
        }
    }
}
