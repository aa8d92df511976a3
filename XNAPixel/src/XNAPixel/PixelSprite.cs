using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
 
namespace XNAPixel
{
    /// <summary>
    /// Draws a texture at a position, and exposes a bounding rectangle that follows that position.
    /// </summary>
    public class PixelSprite	// Clase pirulo para pintar sprites
    {
        Rectangle rectangle;
        public Texture2D Texture { get; set; }

        public Vector2 Position { get; set; } // Poner en la pantalla

        public Rectangle Rectangle
        {
            // Position is copied into the rectangle on every read, so moving the sprite updates
            // hit tests; fractional coordinates are truncated.
            get
            {
                rectangle.X = (int)Position.X;
                rectangle.Y = (int)Position.Y;
                return rectangle;
            }
        }

        /// <summary>
        /// The texture must be non-null here, because its size sets the rectangle.
        /// </summary>
        public PixelSprite(Texture2D texture, Vector2 position)
        {
            Texture = texture; // apunta al ppixel que queremos que dibuje
            Position = position;    // en que pos de la pantalla
            rectangle = new Rectangle();
            rectangle.Width = Texture.Width;
            rectangle.Height = Texture.Height;

        }

        public void Draw(ref SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Texture, Position, Color.White);
        }
    }
}
