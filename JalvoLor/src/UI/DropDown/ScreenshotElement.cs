/*
 * Shows a drop-down element as a screenshot inside a frame. The screenshot is scaled into a
 * centred square and drawn first, and the element's own texture is drawn over it. The X and Y
 * setters move the square with the element so that it stays centred.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalvoLor.Utils;

namespace JalvoLor.UI.DropDown
{
    public class ScreenshotElement : DropDownElement
    {
        Texture2D screenshot;
        Rectangle destinationRectangle;

        public override float X
        {
            get
            {
                return position.X;
            }
            set
            {
                position.X = value;
                // Re-centres the square from its side: an element 200 wide with a side of 113
                // gives (200 - 113) / 2 = 43.5, truncated to 43 plus the new X.
                destinationRectangle.X = (int)((ActualWidth - destinationRectangle.Width) / 2 + value);
            }
        }

        public override float Y
        {
            get
            {
                return position.Y;
            }
            set
            {
                position.Y = value;
                destinationRectangle.Y = (int)((ActualHeight - destinationRectangle.Height) / 2 + value);
            }
        }

        public ScreenshotElement(Texture2D overlayTexture, Texture2D screenshotTexture, int ID, GraphicsDevice graphics)
            : base(overlayTexture, ID)
        {
            // We must see some of the background behind the screenshot
            double offsetFactor = 0.2;
            destinationRectangle = new Rectangle();

            // A side of sin(45°) times the smaller dimension gives a square whose diagonal equals
            // that dimension, and the factor shrinks it by another 20 percent: a 200 by 200
            // texture gives 0.7071 × 200 × 0.8 ≈ 113.
            double length = Math.Sin(MathHelper.PiOver4)* Math.Min(this.ActualWidth, this.ActualHeight) * (1 - offsetFactor);
            destinationRectangle.X = (int)((ActualWidth - length) / 2 + position.X);
            destinationRectangle.Y = (int)((ActualHeight - length) / 2 + position.Y);
            destinationRectangle.Width = destinationRectangle.Height = (int) length;
            // The screenshot is resized once to the side of the square, so Draw can use it without
            // further scaling.
            screenshot = Helper.ResizeTexture(screenshotTexture, destinationRectangle.Height, destinationRectangle.Height, graphics);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(screenshot, destinationRectangle, Color.White);
            base.Draw(spriteBatch);
        }
    }
}
