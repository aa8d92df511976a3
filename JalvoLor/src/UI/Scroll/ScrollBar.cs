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
        private float scrollBarElementsLength;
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
        /// Starting position of the area previous to any scroll movement.
        /// </summary>
        private Vector2 initialPosition;

        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="texture">ScrollBar texture.</param>
        /// <param name="scrollBarElementsLength">ScrollBar Length.</param>
        /// <param name="scrollAreaVisibleLength">visible usable length of the scroll area.</param>
        /// <param name="scrollOrientation">Current orientation of the area to display this bar.</param>
        /// <param name="scrollAreaOffset">Offset of the bar from the area position.</param>
        /// <param name="initialPosition">Stating positiion of the area previous to any scroll movement.</param>
        public ScrollBar(Texture2D texture, float scrollBarElementsLength, float scrollAreaVisibleLength, ScrollArea.Orientation scrollOrientation, Vector2 scrollAreaOffset, Vector2 initialPosition)
        {
            this.texture = texture;
            this.scrollBarElementsLength = scrollBarElementsLength;
            this.scrollAreaVisibleLength = scrollAreaVisibleLength;
            this.scrollOrientation = scrollOrientation;
            this.scrollAreaOffset = scrollAreaOffset;
            this.initialPosition = initialPosition;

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
            // The bar takes the share of the visible length that the visible length takes of
            // the elements' whole length.
            int scrollbarLength = (int)(scrollAreaVisibleLength * scrollAreaVisibleLength / scrollBarElementsLength);
            int ScrollbarWidth= 9;

            if (scrollOrientation == ScrollArea.Orientation.Horizontal)
            {
                // The scroll offset from the area start, as a share of the elements' whole length,
                // is mapped to bar travel, so the bar ends at the area's end with the last element.
                howFar = (scrollAreaPosition.X - displacement) / scrollBarElementsLength;
                destinationRectangle.X = -(int)(howFar * scrollAreaVisibleLength) + (int)displacement;
                // Across the scroll direction the bar sits at the area's position plus its offset.
                destinationRectangle.Y = (int)(initialPosition.Y + scrollAreaOffset.Y);
                destinationRectangle.Width = scrollbarLength;
                destinationRectangle.Height = ScrollbarWidth;
            }
            else
            {
                howFar = (scrollAreaPosition.Y - displacement) / scrollBarElementsLength;
                destinationRectangle.X = (int)(initialPosition.X + scrollAreaOffset.X);
                destinationRectangle.Y = -(int)(howFar * scrollAreaVisibleLength) + (int)displacement;
                destinationRectangle.Width = ScrollbarWidth;
                destinationRectangle.Height = scrollbarLength;
            }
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
