/*
 * Game subclass whose constructor creates a static graphics context and sets the content root
 * folder.
 */
using Sce.PlayStation.Core.Graphics;
using Microsoft.Xna.Framework;

namespace PixelColors
{
    public class Drawer : Game
    {
        private static GraphicsContext graphics;

        public Drawer()
        {
            graphics = new GraphicsContext();
			Content.RootDirectory = "Content";
        }

    }
}
