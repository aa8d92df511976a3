using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace JalvoLor.Utils
{
    /// <summary>
    /// General purpose extension methods
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// The 1x1 white texture RenderRectangle tints, made once for its graphics device.
        /// </summary>
        private static Texture2D whiteTexture;

        public static Texture2D ResizeTexture(Texture2D originalTexture, int desiredWidth, int desiredHeight, GraphicsDevice graphics)
        {
            RenderTarget2D renderTarget = new RenderTarget2D(graphics, desiredWidth, desiredHeight);
            // Drawing goes into an offscreen target, and the target itself is returned as the
            // texture. The caller owns it and the GPU memory behind it.
            graphics.SetRenderTarget(renderTarget);

            using (var sb = new SpriteBatch(graphics))
            {
                sb.Begin();
                sb.Draw(originalTexture,
                        new Rectangle(0, 0, desiredWidth, desiredHeight), Color.White);
                sb.End();
            }
            // The back buffer is restored. Any render target the caller had set is not restored.
            graphics.SetRenderTarget(null);

            return renderTarget;
        }

        public static void RenderRectangle(Rectangle rectangle, Color color, SpriteBatch spriteBatch, GraphicsDevice graphics)
        {
            RenderRectangle(rectangle, color,spriteBatch, 1f, graphics);
        }

        public static void RenderRectangle(Rectangle rectangle, Color color, SpriteBatch spriteBatch, float alpha,GraphicsDevice graphics)
        {
            // A 1x1 white texture, made on the first call for this device, is tinted by color
            // times alpha to fill the rectangle.
            if (whiteTexture == null || whiteTexture.GraphicsDevice != graphics)
            {
                whiteTexture = new Texture2D(graphics, 1, 1);
                whiteTexture.SetData<Color>(new Color[] { Color.White });
            }
            spriteBatch.Draw(whiteTexture, rectangle, null, color * alpha);
        }
    }
}
