using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace JalvoLor.UI.Scroll
{
    /// <summary>
    /// Represents a small visual indicator in an Scrollable Area.
    /// </summary>
    public class ScrollBar
    {
        /// <summary>
        /// ScrollBar texture.
        /// </summary>
        private Texture2D texture;
        /// <summary>
        /// Rectangle where the scrollbar must be drawn proportionally to the scrollable area lenth.
        /// </summary>
        private Rectangle destinationRectangle;
        /// <summary>
        /// Total length of the scroll area elements.
        /// </summary>
        private float scrollBarElementstLength;
        /// <summary>
        /// Visible usable length of the scroll area.
        /// </summary>
        private float scrollAreaVisibleLength;
        /// <summary>
        /// Orientation of the scroll area.
        /// </summary>
        private ScrollArea.Orientation scrollOrientation;

        /// <summary>
        /// ScrollBar size.
        /// </summary>
        protected float scrollBarLength;
        /// <summary>
        /// Displacement perpendicular to the scroll area direction.
        /// </summary>
        protected float displacement;
        /// <summary>
        /// Offset between the scollarea margin and this.
        /// </summary>
        protected Vector2 scrollAreaOffset;

        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="texture">ScrollBar texture.</param>
        /// <param name="scrollBarElementstLength">ScrollBar Length.</param>
        /// <param name="scrollAreaVisibleLength">visible usable length of the scroll area.</param>
        /// <param name="scrollOrientation">Current orientation of the area to display this bar.</param>
        /// <param name="scrollAreaOffset">Current scroll area position.</param>
        /// <param name="initialPosition">Stating positiion of the area previous to any scroll movement.</param>
        public ScrollBar(Texture2D texture, float scrollBarElementstLength, float scrollAreaVisibleLength, ScrollArea.Orientation scrollOrientation, Vector2 scrollAreaOffset, Vector2 initialPosition)
        {
            this.texture = texture;
            this.scrollBarElementstLength = scrollBarElementstLength;
            this.scrollAreaVisibleLength = scrollAreaVisibleLength;
            this.scrollOrientation = scrollOrientation;
            this.scrollAreaOffset = scrollAreaOffset;

            if (scrollOrientation == ScrollArea.Orientation.Horizontal)
                displacement = initialPosition.X;
            else
                displacement = initialPosition.Y;

            destinationRectangle = new Rectangle();
        }

        /// <summary>
        /// Updates the position of the scrollbar depending on the Scroll Position.
        /// </summary>
        private void RecalculatePosition(Vector2 scrollAreaPosition)
        {
            float howFar;
            int scrollbarLength = 50;
            int ScrollbarWidth= 9;

            if (scrollOrientation == ScrollArea.Orientation.Horizontal)
            {
                // The scroll offset is mapped to bar travel. Note that the position is absolute,
                // not relative to the area start, and the 50px bar length pads the divisor.
                howFar = scrollAreaPosition.X / (scrollAreaVisibleLength + scrollbarLength);
                destinationRectangle.X = -(int)(howFar * scrollAreaVisibleLength) + (int)displacement;
                // The cross-axis placement is a fixed screen coordinate and does not follow the
                // area's position or altitude.
                destinationRectangle.Y = 460;
            }
            else
            {
                howFar = scrollAreaPosition.Y/ (scrollAreaVisibleLength + scrollbarLength);
                destinationRectangle.X = 400;
                destinationRectangle.Y = -(int)(howFar * scrollAreaVisibleLength) + (int)displacement;
            }

            destinationRectangle.Width = scrollbarLength;
            destinationRectangle.Height = ScrollbarWidth;
        }

        /// <summary>
        /// Update the position of the scrollbar.
        /// </summary>
        /// <param name="scrollAreaPosition">current scroll area position.</param>
        public void Update(Vector2 scrollAreaPosition)
        {
            RecalculatePosition(scrollAreaPosition);
        }

        /// <summary>
        /// Draws the scrollbar.
        /// </summary>
        /// <param name="spriteBatch">A SpriteBatch reference.</param>
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, destinationRectangle, Color.White);
        }
    }
}
