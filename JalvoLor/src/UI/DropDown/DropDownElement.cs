/*
 * Represents one item of a drop-down menu as a texture drawn at its top-left position, with a hit
 * area that follows that position and the texture's size. The menu moves items by setting X and Y
 * and asks IsClicked each frame. Subclasses may override these members to keep extra drawing
 * aligned with the item.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalvoLor.Utils;

namespace JalvoLor.UI.DropDown
{
    public class DropDownElement
    {
        float actualWidth;
        float actualHeight;

        Texture2D elementTexture;
        protected Vector2 position;
        Rectangle touchArea = new Rectangle();

        private int id;

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public float ActualWidth 
        {
            get
            {
                // Zero marks the size as not read yet, so the texture width is cached on first
                // use; a texture of width zero is read again on every call.
                if (actualWidth == 0)
                {
                    actualWidth = elementTexture.Width;
                }
                return actualWidth;
            }
        }

        public float ActualHeight
        {
            get
            {
                if (actualHeight == 0)
                {
                    actualHeight = elementTexture.Height;
                }
                return actualHeight;
            }
        }

        public virtual float X
        {
            get { return position.X; }
            set
            {
                position.X = value;
            }
        }

        public virtual float Y
        {
            get { return position.Y; }
            set
            {
                position.Y = value;
            }
        }


        Rectangle TouchArea
        {
            get 
            {
                touchArea.X = (int)position.X;
                touchArea.Y = (int)position.Y;
                touchArea.Width = (int)ActualWidth;
                touchArea.Height = (int)ActualHeight;
                return touchArea; 
            } 
        }

        protected Button.ButtonStatus Status = Button.ButtonStatus.Up;

        public DropDownElement(Texture2D elementTexture, int ID)
        {
            this.elementTexture = elementTexture;
            this.ID = ID;
        }

        public virtual bool IsClicked(InputState inputState)
        {
            foreach (Microsoft.Xna.Framework.Input.Touch.TouchLocation touch in inputState.TouchState)
            {

                // Returns true on the first touch released inside the area and skips any later
                // touches; touches inside that are not released only set Status to Down, and
                // Status keeps its last value when no touch is inside.
                if (TouchArea.Contains((int)touch.Position.X, (int)touch.Position.Y))
                {

                    if (touch.State == Microsoft.Xna.Framework.Input.Touch.TouchLocationState.Released)
                    {
                        Status = Button.ButtonStatus.Clicked;
                        return true;
                    }
                    else
                    {
                        Status = Button.ButtonStatus.Down;
                    }
                }
            }
            return false;
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            // Drawn at natural size with the position as its top-left corner, matching the touch
            // area above.
            spriteBatch.Draw(elementTexture, position, Color.White);
        }
    }
}
