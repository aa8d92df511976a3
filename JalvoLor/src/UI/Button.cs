/*
 * Implements a touch button that follows one finger from press to release. Update captures the
 * first touch pressed inside the rectangle, shows Down while that finger is reported inside, and
 * raises Clicked when the same finger is released inside. Status is recomputed on every Update and
 * Draw chooses the texture and text colour from it, so Update should run before Draw each frame.
 * Outside code may also set Status directly, as the drop-down menu does.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;
using JalvoLor.Utils;

namespace JalvoLor.UI
{
    public class Button
    {
        /// <summary>
        /// Default and Focused are aliases that compare equal to Up and Down.
        /// </summary>
        public enum ButtonStatus
        {
            Up,
            Down,
            Clicked,
            Default = Up,
            Focused = Down
        }

        //Graphics
        private GraphicsDevice graphics;
        private Texture2D texture;
        private Texture2D touchOverlay;
        private Rectangle destinationRectangle;

        //Text
        private SpriteFont font;
        private string text;
        protected Vector2 textPosition;
        private Color textColorUp;
        private Color textColorDown;

        //Events
        public event EventHandler Clicked;
        public event EventHandler Down;

        //Properties
        public ButtonStatus Status = ButtonStatus.Up;
        private bool enabled = true;
        /// <summary>
        /// Zero means no finger is tracked; any other value is the Id of the touch that pressed
        /// inside the button.
        /// </summary>
        int touchID = 0;		//The finger that touched the button

        #region Constructors

        public Button(Texture2D texture, Texture2D touchOverlay, Rectangle destinationRectangle, GraphicsDevice graphics)
		{
			this.texture = texture;
			this.touchOverlay = touchOverlay;
			this.destinationRectangle = destinationRectangle;
			font = null;
			text = null;
            this.graphics = graphics;
		}

        public Button(Texture2D texture, Texture2D touchOverlay, Rectangle destinationRectangle, SpriteFont font, string text, Color textColorUp, Color textColorDown, GraphicsDevice graphics)
        {
            this.texture = texture;
            this.touchOverlay = touchOverlay;
            this.font = font;
			this.text = text;
            this.textColorUp = textColorUp;
            this.textColorDown = textColorDown;
			this.destinationRectangle = destinationRectangle;
            this.graphics = graphics;
            Vector2 size = font.MeasureString(text);
			// Text is centred on the whole viewport width rather than on the button, and
			// vertically on the button's middle: with a 960 wide viewport, text measuring 200 by
			// 30 and a rectangle at Y 100 with height 80, the text lands at (380, 125).
			textPosition = new Vector2(graphics.Viewport.Width/2f - size.X/2,
				destinationRectangle.Y + destinationRectangle.Height/2 - size.Y/2);
        }

        #endregion

        #region methods

        public void Update(InputState inputState)
        {
            if (!enabled)
                return;

            // Reset every frame, so Down lasts only while the tracked finger is reported inside
            // the rectangle.
            Status = ButtonStatus.Up;

            foreach (TouchLocation touch in inputState.TouchState)
            {
                if (touch.State == TouchLocationState.Pressed)
                {
                    // A press is captured only when no finger is tracked yet, so a second finger
                    // cannot take over the button.
                    if (touchID == 0 && destinationRectangle.Contains((int)touch.Position.X, (int)touch.Position.Y))
                    {
                        touchID = touch.Id;
                        Status = ButtonStatus.Down;
                        break;
                    }
                }
                else if (touch.State == TouchLocationState.Released)
                {
					if(touchID == touch.Id)
					{
	                    // The capture is dropped on release wherever the finger is, so releasing
	                    // outside the rectangle gives no click.
	                    touchID = 0;
						if( destinationRectangle.Contains((int)touch.Position.X, (int)touch.Position.Y))
						{
							// Without subscribers the release still ends the capture, but Status
							// stays Up.
							if(Clicked!=null)
							{
								Status = ButtonStatus.Clicked;
								Clicked(this, EventArgs.Empty);
							}
						    break;
						}
						else
							Status = ButtonStatus.Up;
					}
				}
                else if (touchID == touch.Id && destinationRectangle.Contains((int)touch.Position.X, (int)touch.Position.Y))
                    Status = ButtonStatus.Down;  				
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if(Status == ButtonStatus.Down || Status == ButtonStatus.Clicked)
            {
                //Touch overlay
                spriteBatch.Draw(touchOverlay, destinationRectangle, Color.White);
            }
            else
                spriteBatch.Draw(texture, destinationRectangle, Color.White);

            if(font!=null)
            {
				// Only Up uses the up colour; Down and Clicked both use the down colour.
				if(Status == ButtonStatus.Up)
                	spriteBatch.DrawString(font, text, textPosition, textColorUp);
				else
                	spriteBatch.DrawString(font, text, textPosition, textColorDown);
			}
        }
        #endregion
    }
}
