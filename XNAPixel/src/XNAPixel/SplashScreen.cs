/*
 * Fades a centred logo in and out, then hands over to MainPage. Update adds the elapsed
 * milliseconds to timer. Up to 1000 ms the alpha rises by 0.05 per update, and from 2500 ms it
 * falls by 0.05. Once timer passes 3000 ms with alpha at or below 0, the screen adds MainPage and
 * exits.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using JalvoLor.ScreenManager;
using JalvoLor.Utils;

namespace XNAPixel
{
	/// <summary>
	/// Clase encargada de mostrar la primera pantalla de presentación
	/// </summary>
	public class SplashScreen : GameScreen
    {
        // Constantes
        private const float LOGO_FADEIN = 1000;
        private const float LOGO_FADEOUT = 2500;

        // Sprites
        private Sprite plungeLogo;

		// Temporizador
		private float timer;

		public SplashScreen()
        {}
		  
		public override  void LoadContent()
        {
            Texture2D logo = Content.Load<Texture2D>("Splash/logoPlunge");
			plungeLogo = new Sprite(
                logo, 
                new Vector2(
                    GraphicsDevice.Viewport.Width / 2 - logo.Width / 2, 
                    GraphicsDevice.Viewport.Height / 2 - logo.Height / 2)); 
            plungeLogo.Alpha = 0;



        }

		public override void Update (GameTime gameTime)
        {
			timer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            // The steps are per update, not per millisecond: at 60 updates a second, the roughly
            // 20 steps to full alpha take about a third of a second.
            if (plungeLogo.Alpha < 1 && timer <= LOGO_FADEIN)
                plungeLogo.Alpha += 0.05f;

            if (plungeLogo.Alpha > 0 && timer >= LOGO_FADEOUT)
                plungeLogo.Alpha -= 0.05f;

            // Both checks must hold, so at a slow frame rate the switch waits until the fade-out
            // has actually finished.
            if (plungeLogo.Alpha <= 0 && timer >= 3000)
            {
                ScreenManager.AddScreen(new MainPage());
                ExitScreen();
            }
          }

		public override void Draw (GameTime gameTime, SpriteBatch spriteBatch)
         { 
                plungeLogo.Draw(spriteBatch);  
		}

		public override bool AllowBack ()
		{
			return true;
		}

		public override void Unload ()
		{
			Content.Unload ();
		}
	}
}
