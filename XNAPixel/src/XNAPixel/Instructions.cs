/*
 * Shows a full-image instructions screen with one small button near the top-right corner. Pressing
 * that button or going back replaces this screen with a fresh MainPage. Assets come from the
 * resolution folder in LoadContent and are released in Unload.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JalvoLor.ScreenManager;
using JalvoLor.UI;
using JalvoLor.Utils;


namespace XNAPixel
{
    public class Instructions : GameScreen
    {
        Sprite instructions;
        Button buttonHome;        

        public override void LoadContent()
        {
            String resolution = findResolution();

            Texture2D instructionsTexture = Content.Load<Texture2D>(resolution + "/Assets/instruction");
            Texture2D gobackOut = Content.Load<Texture2D>(resolution + "/Button/menu_small_on");
            Texture2D gobackIn = Content.Load<Texture2D>(resolution + "/Button/menu_small_off");
            
            instructions = new Sprite(instructionsTexture, new Rectangle(0, 0, instructionsTexture.Width, instructionsTexture.Height));
            // The x position is the viewport width minus twice the button width, which leaves one
            // button-width of margin on the right. For example, a 960-wide view with an 80-pixel
            // texture puts the button at x 800, spanning 800 to 880. The y position is fixed at
            // 45.
            buttonHome = new Button(gobackIn, gobackOut,
                new Rectangle(GraphicsDevice.Viewport.Width - gobackOut.Width * 2, 45, gobackOut.Width, gobackOut.Height), GraphicsDevice);
            buttonHome.Clicked += buttonHome_Clicked;
        }
        /// <summary>
        /// Back is handled like the home button: MainPage is pushed before this screen exits, and
        /// false is returned.
        /// </summary>
        public override bool AllowBack()
        {
            ScreenManager.AddScreen(new MainPage());
            ExitScreen();
            return false;
        }

        public override void Unload()
        {
            Content.Unload();
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            instructions.Draw(spriteBatch);
            buttonHome.Draw(spriteBatch);
        }

        public override void Update(GameTime gameTime)
        {
            // Only the home button reads input here, and base.Update still runs afterwards.
            buttonHome.Update(InputState);

            base.Update(gameTime);
        }
                
        private void buttonHome_Clicked(object sender, System.EventArgs e)
        {
            ScreenManager.AddScreen(new MainPage());
            ExitScreen();
        }
    }
}
