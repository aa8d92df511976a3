using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace JalvoLor.Utils
{
    /// <summary>
    /// Wrapper class for Texture2D storage and full or partial drawing.
    /// </summary>
    public class Sprite
    {
        /// <summary>
        /// Texture2D reference.
        /// </summary>
        public Texture2D Texture { get; set; }

        /// <summary>
        /// Util for vector-based calculations.
        /// </summary>
        protected Vector2 position;

        /// <summary>
        /// Position corresponding to the top-left corner of the texture visual representation.
        /// </summary>
        public Vector2 Position 
        { 
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }

        /// <summary>
        /// Rectangle reference for drawing this sprite partially.
        /// </summary>
        public Rectangle? DestinationRectangle { get; set; }

        /// <summary>
        /// Texture width in pixels.
        /// </summary>
        public int Width 
        {
            get
            {
                return Texture.Width;
            }
        }

        /// <summary>
        /// Texture height in pixels.
        /// </summary>
        public int Height 
        {
            get
            {
                return Texture.Height;
            }
        }

        /// <summary>
        /// Texture Alpha level [0-1].
        /// </summary>
        public float Alpha { get; set; }

        /// <summary>
        /// Sprite center on screen in vector form.
        /// </summary>
        public Vector2 Center
        {
            get
            {
                // Integer division of the texture size rounds the center down by half a pixel for
                // odd sizes.
                return new Vector2(position.X + Texture.Width / 2, position.Y + Texture.Height / 2);
            }
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="texture">Texture prepared to be drawn.</param>
        /// <param name="position">Starting position on screen.</param>
        public Sprite(Texture2D texture, Vector2 position)
        {
            Texture = texture;
            Position = position;
            DestinationRectangle = null;
            Alpha = 1;
        }

        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="texture">Texture prepared to be drawn.</param>
        /// <param name="destinationRectangle">Destinatinon Rectangle of the drawing for displaying partially the texture.</param>
        public Sprite(Texture2D texture, Rectangle destinationRectangle)
        {
            // This constructor leaves Position at zero. Center is then only meaningful if Position
            // is set later.
            Texture = texture;
            DestinationRectangle = destinationRectangle;
            Alpha = 1;
        }

        /// <summary>
        /// Draws the texture.
        /// </summary>
        /// <param name="spriteBatch">A SpriteBatch reference.</param>
        public void Draw(SpriteBatch spriteBatch)
        {
            // A destination rectangle, when set, overrides Position and scales the whole texture
            // into it.
            if (!DestinationRectangle.HasValue)
                spriteBatch.Draw(Texture, Position, Color.White * Alpha);
            else
                spriteBatch.Draw(Texture, DestinationRectangle.Value, Color.White * Alpha);
        }
    }
}
