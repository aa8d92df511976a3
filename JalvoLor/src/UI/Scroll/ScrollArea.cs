using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using JalvoLor.Utils;

namespace JalvoLor.UI.Scroll
{
    /// <summary>
    /// Represents a one directional on line scrollable area.
    /// Horizontal or vertical.
    /// Also support features like "rubber band effect" when arriving to the edges of the scrolling area. Listening to the user input,
    /// it will create a fricction-like scroll speed modification when dragging element to the edges, holding the dragging or
    /// not dragging at all.
    /// </summary>
    public abstract class ScrollArea
    {
        /// <summary>
        /// All elements this area has.
        /// </summary>
        protected ScrollElement[] scrollElements;
        /// <summary>
        /// The direction the area will scroll.
        /// </summary>
        protected Orientation supportedOrientation;
        /// <summary>
        /// Orientation an enum to indicate what orientation the area should support: Horizontal or Vertical.
        /// </summary>
        public enum Orientation { Horizontal, Vertical };
        /// <summary>
        /// State enum for indicating the current state of the scrollable area.
        /// </summary>
        protected enum State{ Idle, Dragging, Dragged, RecoveringPosition };

        /// <summary>
        /// Current scroll position of the whole area on screen.
        /// </summary>
        protected Vector2 currentScrollPosition;

        /// <summary>
        /// Area starting position.
        /// </summary>
        protected Vector2 position;
        /// <summary>
        /// Space offset between elements.
        /// </summary>
        protected float elementsOffset;
        /// <summary>
        /// Margin offset between the area first element and the margin of the area.
        /// </summary>
        protected Vector2 marginOffset;
        /// <summary>
        /// Total usable area where elements will slide through.
        /// </summary>
        protected float maxLength;

        /// <summary>
        /// Current ScrollArea State
        /// </summary>
        protected State currentState;
        /// <summary>
        /// Size of the area perpendicular to the scroll direction.
        /// </summary>
        protected float altitude;
        /// <summary>
        /// Max reachable Speed.
        /// </summary>
        public float MaxSpeed { get; set; }
        /// <summary>
        /// A value to multiply the speed by, since it is too slow for the area movement.
        /// </summary>
        protected float SpeedMultiplier { get; set; }
        /// <summary>
        /// Deceleration value to be multiplied by the correspondent speed, providing to different behaviours: faster
        /// scrolling or slower, and precise select of elements or less precise but smoother.
        /// </summary>
        protected float Deceleration { get; set; }
        /// <summary>
        /// Speed in progress.
        /// </summary>
        protected float speed = 0;
        /// <summary>
        /// Visibility & clippment area of the whole scrollable section.
        /// </summary>
        protected Rectangle scrollableArea;
        /// <summary>
        /// If any, the scrollbar. Shows were the user is represented in the whole area.
        /// </summary>
        protected ScrollBar scrollBar;
        /// <summary>
        /// Will be used to perform all drawings related to this area and its elements.
        /// </summary>
        protected SpriteBatch spriteBatch;
        /// <summary>
        /// Graphics Device to perform all visualization
        /// </summary>
        private GraphicsDevice graphics;
        /// <summary>
        /// Rasterizer state that clips drawing to the area, made once and bound on every Draw.
        /// </summary>
        private RasterizerState scissorState = new RasterizerState { ScissorTestEnable = true };

        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="supportedOrientation">Orientation supported by the area: horizontal </param>
        public ScrollArea(Orientation supportedOrientation, Vector2 position, float elementsOffset, Vector2 marginOffset, float maxLength, float altitude, ScrollElement[] scrollElements, GraphicsDevice graphics)
        {
            this.supportedOrientation = supportedOrientation;
            this.position = position;
            // Scrolling starts with the first element at the area origin. Bounds checks measure
            // from position, not from currentScrollPosition.
            currentScrollPosition = position;
            this.elementsOffset = elementsOffset;
            this.marginOffset = marginOffset;
            this.scrollElements = scrollElements;
            this.maxLength = maxLength;
            this.altitude = altitude;

            this.graphics = graphics;

            // Speed is in pixels per second, scaled by elapsed time in Update, so the clamp bounds
            // fling strength to 1250 px/s.
            MaxSpeed = 1250;
            SpeedMultiplier = 10;
            Deceleration = 0.95f;

            spriteBatch = new SpriteBatch(graphics);

            currentState = State.Idle;

            // The clip rectangle swaps width and height by orientation. maxLength always runs
            // along the scroll axis and altitude across it.
            if (this.supportedOrientation == Orientation.Horizontal)
                scrollableArea = new Rectangle((int)position.X, (int)position.Y, (int)maxLength, (int)altitude);
            else
                scrollableArea = new Rectangle((int)position.X, (int)position.Y, (int)altitude, (int)maxLength);
        }

        /// <summary>
        /// Creates and configures the scrollbar.
        /// </summary>
        /// <param name="scrollTexture">Texture to be used by the scrollbar.</param>
        public void SetScrollBar(Texture2D scrollTexture)
        {
            if (supportedOrientation == Orientation.Horizontal)
                scrollBar = new ScrollBar(scrollTexture, scrollElements.Length * (scrollElements[0].ActualWidth + elementsOffset) - elementsOffset, scrollableArea.Width, supportedOrientation, marginOffset, position);
            else
                scrollBar = new ScrollBar(scrollTexture, scrollElements.Length * (scrollElements[0].ActualHeight + elementsOffset) - elementsOffset, scrollableArea.Height, supportedOrientation, marginOffset, position);
        }

        /// <summary>
        /// Updates the corresponding element position whats held by the current scroll position.
        /// </summary>
        /// <param name="elementIndex">Element position index.</param>
        protected void RecalculateScrollElementPosition(int elementIndex)
        {
            // The struct Position is assigned first and then shifted along the axis, so the
            // cross-axis coordinate always equals the scroll position's.
            scrollElements[elementIndex].Position = currentScrollPosition;

            if (supportedOrientation == Orientation.Horizontal)
                scrollElements[elementIndex].Position.X += elementIndex * (scrollElements[elementIndex].ActualWidth + elementsOffset);
            else
                scrollElements[elementIndex].Position.Y += elementIndex * (scrollElements[elementIndex].ActualHeight + elementsOffset);
        }
        /// <summary>
        /// Listen to current InputState to determine what to do.
        /// </summary>
        /// <param name="gameTime">Game tiem</param>
        /// <param name="inputState">current InputState</param>
        protected void HandleInput(GameTime gameTime, InputState inputState)
        {
            // Only drag samples inside the clip rectangle move the area. DragComplete carries no
            // position, so it ends a drag wherever the finger is lifted.
            Point clickedArea = new Point();

            foreach (GestureSample sample in inputState.Gestures)
            {
                clickedArea.X = (int)sample.Position.X;
                clickedArea.Y = (int)sample.Position.Y;

                if (scrollableArea.Contains(clickedArea) || sample.GestureType == GestureType.DragComplete)
                {
                    // Horizontal
                    if (supportedOrientation == Orientation.Horizontal && sample.GestureType == GestureType.HorizontalDrag)
                    {
                        // Drag deltas accumulate into speed rather than moving the area directly.
                        // This is what gives momentum after release.
                        speed += SpeedMultiplier * sample.Delta.X;
                        currentState = State.Dragging;
                    }
                    // Vertical
                    else if (supportedOrientation == Orientation.Vertical && sample.GestureType == GestureType.VerticalDrag)
                    {
                        speed += SpeedMultiplier * sample.Delta.Y;
                        currentState = State.Dragging;
                    }
                    else if (sample.GestureType == GestureType.DragComplete)
                        currentState = State.Dragged;

                    // The clamp runs once per sample, so a burst of deltas within one frame cannot
                    // exceed MaxSpeed.
                    speed = MathHelper.Clamp(speed, -MaxSpeed, MaxSpeed);
                }
            }
        }

        /// <summary>
        /// Update the Scroll area and its elements.
        /// </summary>
        public void Update(GameTime gameTime, InputState inputState, out int clickedElementID)
        {
            HandleInput(gameTime, inputState);

            // Zero means nothing was clicked, so element IDs should not use zero.
            clickedElementID = 0;

            if (supportedOrientation == Orientation.Horizontal)
            {
                // Calculate the size of the area we are moving
                float areaBound = position.X + maxLength;
                // elementsLength must match the formula in SetScrollBar so the bar and the bounds
                // agree.
                float elementsLength = scrollElements.Length * (scrollElements[0].ActualWidth + elementsOffset) - elementsOffset;

                // Sliding logic
                if (currentState == State.RecoveringPosition)
                {
                    //if the elements are located on the left area of the scrollable area Bound
                    if (currentScrollPosition.X > position.X + marginOffset.X)
                    {
                        //Calculate how near is
                        float howFar = (currentScrollPosition.X - position.X) / (maxLength - marginOffset.X);
                        speed = MathHelper.SmoothStep(-MaxSpeed / 10, -MaxSpeed, howFar);
                    }
                    // if the elements are located on the right area of the scrollable area Bound 
                    else if (currentScrollPosition.X + elementsLength < areaBound - marginOffset.X)
                    {
                        float howFar = ((areaBound - currentScrollPosition.X) - elementsLength) / (maxLength - marginOffset.X);
                        speed = MathHelper.SmoothStep(MaxSpeed / 10, MaxSpeed, howFar);
                    }
                    // elements are in range
                    else
                    {
                        speed = 0;
                        currentState = State.Idle;
                    }
                }
                else if (currentState == State.Dragged
                    // Check out of bounds for right
                    && ((currentScrollPosition.X >= position.X + marginOffset.X)
                    // and left
                    || (currentScrollPosition.X + elementsLength <= areaBound - marginOffset.X)))
                {
                    // fix the position recalculating it to its new pos
                    currentState = State.RecoveringPosition;
                }
                else
                {
                    // decelerate
                    speed *= Deceleration;
                    // check if its too low
                    if (Math.Abs(speed) < MaxSpeed / 20)
                    {
                        //stop movement
                        speed = 0;
                        currentState = State.Idle;
                    }
                }
                // Movement is scaled by frame time, so scroll distance does not depend on frame
                // rate.
                currentScrollPosition.X += (float)(speed * gameTime.ElapsedGameTime.TotalSeconds);

                // Check out of bounds for right and left with a further margin offset
                if (currentScrollPosition.X >= areaBound - 10 * marginOffset.X)
                {
                    currentScrollPosition.X = areaBound - 10 * marginOffset.X;
                }
                else if (currentScrollPosition.X + elementsLength <= position.X + 10 * marginOffset.X)
                {
                    currentScrollPosition.X = position.X + 10 * marginOffset.X - elementsLength;
                }
            }
            else
            {
                // Calculate the size of the area we are moving
                float areaBound = position.Y + maxLength;
                float elementsLength = scrollElements.Length * (scrollElements[0].ActualHeight + elementsOffset) - elementsOffset;

                // Sliding logic
                switch (currentState)
                {
                    // Unlike the horizontal branch, the vertical branch also decelerates on the
                    // frame that enters recovery.
                    case State.Dragged:
                        // Check out of bounds for up
                        if ((currentScrollPosition.Y >= position.Y + marginOffset.Y)
                            // and down
                            || (currentScrollPosition.Y + elementsLength <= areaBound - marginOffset.Y))
                        {
                            // fix the position recalculating it to its new pos
                            currentState = State.RecoveringPosition;
                        }

                        speed *= Deceleration;

                        if (Math.Abs(speed) < MaxSpeed / 20)
                        {
                            speed = 0;
                            if (currentState != State.RecoveringPosition)
                                currentState = State.Idle;
                        }
                        break;
                    case State.RecoveringPosition:
                        //if the elements are located on the upper side of the scrollable area Bound
                        if (currentScrollPosition.Y > position.Y + marginOffset.Y)
                        {
                            //Calculate how near is
                            float howFar = (currentScrollPosition.Y - position.Y) / (maxLength - marginOffset.Y);
                            speed = MathHelper.SmoothStep(-MaxSpeed / 10, -MaxSpeed, howFar);
                        }
                        // if the elements are located on the lower side of the scrollable area Bound 
                        else if (currentScrollPosition.Y + elementsLength < areaBound - marginOffset.Y)
                        {
                            float howFar = ((areaBound - currentScrollPosition.Y) - elementsLength) / (maxLength - marginOffset.Y);
                            speed = MathHelper.SmoothStep(MaxSpeed / 10, MaxSpeed, howFar);
                        }
                        // elements are in range
                        else
                        {
                            speed = 0;
                            currentState = State.Idle;
                        }
                        break;
                    default:
                        // decelerate
                        speed *= Deceleration;

                        if (Math.Abs(speed) < MaxSpeed / 20)
                        {
                            speed = 0;
                            if (currentState != State.RecoveringPosition)
                                currentState = State.Idle;
                        }
                        break;
                }
                // Vertical scrolling has no hard clamp, so an overshoot is limited only by speed
                // and recovery.
                currentScrollPosition.Y += (float)(speed * gameTime.ElapsedGameTime.TotalSeconds);
            }

            // Positions are recomputed before each element handles input, so hit tests use this
            // frame's scroll. Elements after a clicked one keep last frame's position until the
            // next update.
            for (int i = 0; i < scrollElements.Length; i++)
            {
                bool elementClicked;
                RecalculateScrollElementPosition(i);
                scrollElements[i].Update(gameTime, inputState, out elementClicked);
                if (elementClicked)
                {
                    clickedElementID = scrollElements[i].ID;
                    break;
                }
            }

            // Update scroll bar
            if (scrollBar != null)
                scrollBar.Update(currentScrollPosition);
        }
        /// <summary>
        /// Draws the ScrollArea and all its element.
        /// </summary>
        public void Draw()
        {
            // The scissor clips elements and the bar to the area.
            graphics.RasterizerState = scissorState;
            graphics.ScissorRectangle = scrollableArea;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None, graphics.RasterizerState);
            for (int i = 0; i < scrollElements.Length; i++)
            {
                scrollElements[i].Draw(spriteBatch);
            }

            if (scrollBar != null)
                scrollBar.Draw(spriteBatch);
            
            spriteBatch.End();
            // Scissor is switched off again so later drawing is not clipped to this area.
            graphics.RasterizerState = RasterizerState.CullCounterClockwise;
        }
    }
}
