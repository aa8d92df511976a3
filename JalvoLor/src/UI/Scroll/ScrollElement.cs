/*
 * Serves as the base for items in a scroll list. Subclasses supply the size and the drawing. This
 * class keeps an ID, a public position and a touch area derived from both, and reports a click
 * when a touch is released inside that area.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using JalvoLor.Utils;

namespace JalvoLor.UI.Scroll
{
    public abstract class ScrollElement
    {
        protected float actualWidth;
        protected float actualHeight;
        /// <summary>
        /// Because it is a field, its X and Y can be changed in place, which a struct returned by a
        /// property would not allow.
        /// </summary>
        public Vector2 Position;	//can't be a property because result position should be affected
        protected Rectangle touchArea = new Rectangle();
        
        private int id;

        public abstract float ActualWidth
        {
            get;
        }

        public abstract float ActualHeight
        {
            get;
        }

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        protected Rectangle TouchArea
        {
            get
            {
                touchArea.X = (int)Position.X;
                touchArea.Y = (int)Position.Y;
                touchArea.Width = (int)ActualWidth;
                touchArea.Height = (int)ActualHeight;
                return touchArea;
            }
        }

        protected Button.ButtonStatus Status = Button.ButtonStatus.Up;

        public ScrollElement(int ID)
        {
            this.ID = ID;
        }

        /// <summary>
        /// Every touch is examined: clicked is true if any touch is released inside, Status ends
        /// with the last touch found inside, and Status keeps its previous value when no touch is
        /// inside.
        /// </summary>
        public virtual void Update(GameTime gameTime, InputState inputState, out bool clicked)
        {
            clicked = false;
            foreach (TouchLocation touch in inputState.TouchState)
            {


                if (TouchArea.Contains((int)touch.Position.X, (int)touch.Position.Y))
                {

                    if (touch.State == TouchLocationState.Released)
                    {
                        Status = Button.ButtonStatus.Clicked;
                        clicked = true;
                    } 
                    if (touch.State != TouchLocationState.Released)
                        Status = Button.ButtonStatus.Down;
                }
            }
        }

        public abstract void Draw(SpriteBatch spriteBatch);
    }
}
