using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace JalvoLor.Utils
{
    /// <summary>
    /// Simple class to show fps. used to debug for reference.
    /// </summary>
    public class FrameRateCounter
    {
        ContentManager content;
        SpriteFont spriteFont;

        int frameRate = 0;
        int frameCounter = 0;
        TimeSpan elapsedTime = TimeSpan.Zero;

        StringBuilder fpsString = new StringBuilder();

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="services">Services to be run alongside the game.</param>
        /// <param name="graphics">Graphics device.</param>
        public FrameRateCounter(IServiceProvider services, GraphicsDevice graphics)
        {
            content = new ContentManager(services, "Content");
            spriteFont = content.Load<SpriteFont>("Fonts/GamePlayHudFont");
        }
        
        /// <summary>
        /// Calculates the FPS.
        /// </summary>
        /// <param name="gameTime">current GameTime.</param>
        public void Update(GameTime gameTime)
        {
            // Time accumulates in Update, but frames are counted in Draw. This way the number
            // reflects rendered frames even when updates are skipped or doubled.
            elapsedTime += gameTime.ElapsedGameTime;

            if (elapsedTime > TimeSpan.FromSeconds(1))
            {
                // Only one second is subtracted, so any leftover time carries into the next window
                // rather than being lost.
                elapsedTime -= TimeSpan.FromSeconds(1);
                frameRate = frameCounter;
                frameCounter = 0;
            }
        }

        /// <summary>
        /// Draws the counter.
        /// </summary>
        /// <param name="spriteBatch">A SpriteBatch reference.</param>
        public void Draw(SpriteBatch spriteBatch)
        {
            frameCounter++;

            fpsString.Clear();
            fpsString.Append("fps: ").Append(frameRate);

            // The text is drawn twice with a 2px offset, black first, to give a shadow. spriteFont
            // must be loaded before Draw is called.
            spriteBatch.DrawString(spriteFont, fpsString, new Vector2(220f, 10f), Color.Black);
            spriteBatch.DrawString(spriteFont, fpsString, new Vector2(222f, 12f), Color.White);
        }
    }
}
