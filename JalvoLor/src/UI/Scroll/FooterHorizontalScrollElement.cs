using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace JalvoLor.UI.Scroll
{
    /// <summary>
    /// Represents an Horizontal element for a HorizontalScrollArea.
    /// The Footer has two states: normal and selected. Normal Footer is shown by default,
    /// meaning it has the same length and position that the rest of the elements. If the user selects
    /// the element, it will be shown scaled and slided to the left. At the end, all Footer assets will be 
    /// replaced by a selected Footer version of them.
    /// </summary>
    public class FooterHorizontalScrollElement : ScrollElement
    {
        /// <summary>
        /// Footer texture
        /// </summary>
        Texture2D elementTexture;
        /// <summary>
        /// Selected Footer texture
        /// </summary>
        Texture2D selectedElementTexture;

        /// <summary>
        /// Returns the actual width of an element.
        /// </summary>
        public override float ActualWidth
        {
            get
            {
                // The size is read lazily from the texture on first use, because the constructor
                // stores the texture after the base constructor has run. A cached zero counts as
                // not yet read, so a zero-sized texture is looked up again on every call.
                if (actualWidth == 0)
                {
                    actualWidth = elementTexture.Width;
                }

                return actualWidth;
            }
        }

        /// <summary>
        /// Returns the actual height of an element.
        /// </summary>
        public override float ActualHeight
        {
            get
            {
                if (actualHeight == 0)
                {
                    // Height is cached the same way as width. The texture must be set before this
                    // is first read, or the access fails.
                    actualHeight = elementTexture.Height;
                }

                return actualHeight;
            }
        }

        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="elementTexture">Normal Footer format texture</param>
        /// <param name="ID">Footer ID</param>
        public FooterHorizontalScrollElement(Texture2D elementTexture, int ID) : base(ID)
        {
            this.elementTexture = elementTexture;
        }

        /// <summary>
        /// Draws the element on screen.
        /// </summary>
        /// <param name="spriteBatch">A SpriteBatch reference.</param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Only the normal texture is drawn. The position comes from the owning area on each
            // update, so it must not be set here.
            spriteBatch.Draw(elementTexture, this.Position, Color.White);
        }
    }
}
