/*
 * Runs the library's screen system as a MonoGame Game. The constructor asks for a 960x544 back
 * buffer, and LoadContent builds the ScreenManager from the graphics device and the content
 * services, then adds one ExampleScreen. Each Update and Draw goes to the manager before the base
 * Game call. The manager exists only once LoadContent has run, which Game.Run does before the
 * first Update, so the constructor must not touch it.
 */
using Microsoft.Xna.Framework;
using JalvoLor.ScreenManager;

namespace JalvoLor.Example
{
    /// <summary>
    /// A caller of the library: a Game that creates the ScreenManager and adds one screen.
    /// </summary>
    public class ExampleGame : Game
    {
        private GraphicsDeviceManager graphics;
        private ScreenManager.ScreenManager screenManager;

        public ExampleGame()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 960;
            graphics.PreferredBackBufferHeight = 544;
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
        }

        protected override void LoadContent()
        {
            screenManager = new ScreenManager.ScreenManager(GraphicsDevice, Content.ServiceProvider);
            screenManager.AddScreen(new ExampleScreen());
        }

        protected override void Update(GameTime gameTime)
        {
            screenManager.Update(gameTime);
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            screenManager.Draw(gameTime);
            base.Draw(gameTime);
        }

        static void Main()
        {
            using (var game = new ExampleGame())
                game.Run();
        }
    }
}
