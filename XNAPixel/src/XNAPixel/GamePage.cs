using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using JalvoLor.ScreenManager;
using Sce.PlayStation.Core.Graphics;

namespace XNAPixel
{
	/// <summary>
	/// This is the main type for your game
	/// </summary>
	public class GamePage : Game
	{
		/// <summary>
		/// Set in the constructor so other code can reach the running game. It stays null until a
		/// GamePage has been built.
		/// </summary>
		private static GamePage instance;

		public static GamePage Instance {
			get { return instance; }
			private set { instance = value; }
		}
		
		
		private ContentManager contentManager;
		private SpriteBatch spriteBatch;
		private ScreenManager screenManager;
		private GraphicsDeviceManager graphics;
		private bool backDown;

		public GamePage ()
		{	
			contentManager = Content;
			graphics = new GraphicsDeviceManager(this);
			// The back buffer is sized to the first screen size the device reports.
			graphics.PreferredBackBufferHeight = GraphicsContext.ScreenSizes[0].Height;
			graphics.PreferredBackBufferWidth = GraphicsContext.ScreenSizes[0].Width;
			Content.RootDirectory = "Content";
			GamePage.Instance = this;
		}

		/// <summary>
		/// Allows the game to perform any initialization it needs to before starting to run.
		/// Calling base.Initialize will enumerate through any components
		/// and initialize them as well.
		/// </summary>
		protected override void Initialize ()
		{
			// Only tap gestures are turned on, so screens should not expect drags or other
			// gestures.
			TouchPanel.EnabledGestures = GestureType.Tap;
			
			base.Initialize ();
		}
		
		protected override void LoadContent ()
		{
			// Create a new SpriteBatch, which can be used to draw textures.
			spriteBatch = new SpriteBatch (GraphicsDevice);
			
			// The null check stops the splash screen from being added again if content is loaded a
			// second time.
			if (screenManager == null) {
				screenManager = new ScreenManager (graphics.GraphicsDevice, Content.ServiceProvider);
				screenManager.AddScreen(new SplashScreen ());
			}
			
			// This runs on every content load, including loads after the first, so the screens get
			// a fresh sprite batch.
			screenManager.InitSpriteBatch ();
		}

		protected override void Update (GameTime gameTime)
		{
			// The back control (GamePad Back or Escape) asks the screens once per press; the game
			// exits when none of them cancels it.
			bool back = GamePad.GetState (PlayerIndex.One).Buttons.Back == ButtonState.Pressed || Keyboard.GetState ().IsKeyDown (Keys.Escape);
			if (back && !backDown) {
				bool cancelGoBack;
				screenManager.BackButtonPressed (out cancelGoBack);
				if (!cancelGoBack)
					Exit ();
			}
			backDown = back;
			screenManager.Update (gameTime);
			base.Update (gameTime);
		}

		protected override void Draw (GameTime gameTime)
		{
			// The frame is cleared before the screens draw. Any part a screen does not cover shows
			// this colour.
			graphics.GraphicsDevice.Clear (Microsoft.Xna.Framework.Color.CornflowerBlue);
			screenManager.Draw (gameTime);
			base.Draw (gameTime);
		}
	}
}
