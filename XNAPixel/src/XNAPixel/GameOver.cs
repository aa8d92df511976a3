/*
 * Shows the game-over screen for a level: a resolution-specific background, the level number and
 * two centred buttons. LoadContent must run before Update or Draw, since it creates the buttons
 * and font they use. Update hands the input state to both buttons; their Clicked handlers add
 * either a fresh PixelPage for the same level or the MainPage, then close this screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalvoLor.ScreenManager;
using JalvoLor.UI;
using JalvoLor.Utils;

namespace XNAPixel
{
	public class GameOver : GameScreen
	{
		private const int BUTTON_OFFSET = 75;
		private int level;
		private string lblLevel;
		private Sprite background;
		private SpriteFont hudTopFont;
		private Button buttonTryAgain;
		private Button buttonMainMenu;

		/// <summary>
		/// Base Y for both buttons; LoadContent adds 190 on 1280x800, putting try-again at 240 + 75
		/// = 315 normally and 430 + 75 = 505 there. The addition changes the field itself, so a
		/// second LoadContent on the same instance would shift it again.
		/// </summary>
		private int initial_Button = 240;

		public GameOver (int level)
		{
			this.level = level;
			lblLevel = "Level: " + level;
		}

		public override void LoadContent ()
		{
			Content.RootDirectory = "Content";

			String root = findResolution ();

			if (root == "1280x800") {
				initial_Button = initial_Button + 190;
			}

			background = new Sprite (Content.Load<Texture2D> (root + "/Assets/gameover"), Vector2.Zero);

			//Carga las texturas
			Texture2D texture_button_try_again_on = Content.Load<Texture2D> (root + "/Button/try_again_on");
			Texture2D texture_button_go_back_on = Content.Load<Texture2D> (root + "/Button/go_back_on");
			Texture2D texture_button_try_again_off = Content.Load<Texture2D> (root + "/Button/try_again_off");
			Texture2D texture_button_go_back_off = Content.Load<Texture2D> (root + "/Button/go_back_off");
	
			// Centred horizontally with x = (viewport width − texture width) / 2, e.g. a 960
			// viewport and a 300-wide texture give x = 330.
			buttonTryAgain = new Button (texture_button_try_again_off, texture_button_try_again_on, 
				new Rectangle ((GraphicsDevice.Viewport.Width - texture_button_try_again_on.Width) / 2, 
					initial_Button + BUTTON_OFFSET, texture_button_try_again_on.Width, texture_button_try_again_on.Height), GraphicsDevice);

			// Sits 150 below the base, which is 75 below the try-again button.
			buttonMainMenu = new Button (texture_button_go_back_off, texture_button_go_back_on, 
				new Rectangle ((GraphicsDevice.Viewport.Width - texture_button_go_back_on.Width) / 2, 
					initial_Button + 150, texture_button_go_back_on.Width, texture_button_go_back_on.Height), GraphicsDevice);


			buttonTryAgain.Clicked += buttonTryAgain_Clicked;
			buttonMainMenu.Clicked += buttonGoBack_Clicked;

			hudTopFont = Content.Load<SpriteFont> ("Fonts/GamePlayHudFont");
		}

		public override void Update (GameTime gameTime)
		{
			buttonTryAgain.Update (InputState);
			buttonMainMenu.Update (InputState);
		}

		public override void Draw (GameTime gameTime, SpriteBatch spriteBatch)
		{
			background.Draw (spriteBatch);

			buttonTryAgain.Draw (spriteBatch);
			buttonMainMenu.Draw (spriteBatch);

			// x is half the viewport width minus 50, e.g. 430 on a 960-wide viewport.
			spriteBatch.DrawString (hudTopFont, lblLevel, new Vector2 (GraphicsDevice.Viewport.Width / 2 - 50, 100), Color.White);
		}


		public override bool AllowBack ()
		{
			ExitScreen ();
			return false;
		}

		public override void Unload ()
		{
			Content.Unload ();
		}

		private void buttonTryAgain_Clicked (object sender, EventArgs e)
		{
			ScreenManager.AddScreen (new PixelPage (level));
			ExitScreen ();
		}

		private void buttonGoBack_Clicked (object sender, EventArgs e)
		{
			ScreenManager.AddScreen (new MainPage ());
			ExitScreen ();
		}
	}
}
