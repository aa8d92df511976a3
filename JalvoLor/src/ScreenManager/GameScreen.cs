/*
 * Defines the base for game screens that a ScreenManager stacks, updates and draws. A screen
 * reaches graphics and input only through the manager assigned to it, so that property must be set
 * before GraphicsDevice or InputState is used. The manager calls LoadContent right after assigning
 * itself and Unload when the screen is removed, and ExitScreen hands the screen to that removal.
 * Each screen owns a content manager built from the manager's static service provider.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using JalvoLor.Utils;

namespace JalvoLor.ScreenManager
{
    public abstract class GameScreen
    {
        private ContentManager content;

        public ContentManager Content
        {
            get { return content; }
        }

        private ScreenManager screenManager;

        public ScreenManager ScreenManager
        {
            get { return screenManager; }
            internal set { screenManager = value; }
        }

        public InputState InputState
        {
            get { return ScreenManager.InputState; }
        }

        public GraphicsDevice GraphicsDevice
        {
            get { return ScreenManager.Graphics; }
        }
        
        /// <summary>
        /// Defaults to Tap; the setter pushes a new value straight to the touch panel, and the
        /// manager reapplies it whenever this screen becomes the topmost.
        /// </summary>
        private GestureType enabledGestures = GestureType.Tap;

        public GestureType EnabledGestures
        {
            get { return enabledGestures; }
            protected set 
            { 
                enabledGestures = value;
                TouchPanel.EnabledGestures = value;
            }
        }

        public GameScreen()
	    {
		    // Services is the static provider stored by the ScreenManager constructor, so a
		    // manager must be constructed before any screen is.
		    content = new ContentManager(ScreenManager.Services, "Content");
	    }

        #region methods
	    ///<summary>
	    ///Updates current game state, screen by screen
	    ///</summary>
	    public virtual void Update(GameTime gameTime)
	    {

	    }

        ///<summary>
        ///Handling input for current game state
        ///</summary>
        public virtual void HandleInput(GameTime gameTime)
        {
		    
	    }

        ///<summary>
        ///Drawing current game state on screen.
        ///</summary>
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {

	    }

        ///<summary>
        ///Loads game content/resources.
        ///Every screen must implement this function.
        ///</summary>
        public abstract void LoadContent();


	    public abstract bool AllowBack();

        protected void SetUp3DGraphics()
        {
            // Restores opaque blending and the default depth test that SpriteBatch drawing
            // changes, so 3D drawing after sprites is depth-tested again.
            GraphicsDevice.BlendState = BlendState.Opaque;
            GraphicsDevice.DepthStencilState = DepthStencilState.Default;
        }

        ///<summary>
        ///Unloads resources
        ///</summary>
        public abstract void Unload();


        public void ExitScreen()
        {
            ScreenManager.RemoveScreen(this);
        }

        protected string findResolution()
        {
            // Maps the viewport width to a resolution name; any width other than 960, 800 or 1280
            // falls back to "960x544", so a 1024 wide viewport gives "960x544".
            if (GraphicsDevice.Viewport.Width == 960) return "960x544";
            if (GraphicsDevice.Viewport.Width == 800) return "800x480";
            if (GraphicsDevice.Viewport.Width == 1280) return "1280x800";
            return "960x544"; //safe with PSM render as back buffer
        }
        #endregion
    }
}
