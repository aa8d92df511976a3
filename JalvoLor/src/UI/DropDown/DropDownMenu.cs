/*
 * Runs a drop-down menu in which a square toggle button at the menu position opens or closes a
 * column of elements that slide down from it over 200 milliseconds. Update first repositions every
 * element from the elapsed transition time and checks the elements for clicks. It then updates the
 * button, whose Clicked handler switches the direction of the transition, and finally advances the
 * animation and forces the button's look to match the state. Elements report clicks only while the
 * menu is fully expanded.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalvoLor.Utils;

namespace JalvoLor.UI.DropDown
{
    public class DropDownMenu
    {
        enum TransitionState
        {
            Collapsed,
            Expanding,
            Expanded,
            Collapsing
        }

        /// <summary>
        /// Full length of the slide in either direction; elapsedTransitionTime stays between 0 and
        /// this value.
        /// </summary>
        private const float TOTAL_TRANSITION_TIME = 200; //In miliseconds

        List<DropDownElement> menuElements;
        Vector2 position;

        Button collapseButton;
        float elementsOffset;

        TransitionState transitionState;
        float elapsedTransitionTime;

        /// <summary>
        /// The button is square, with both sides taken from the normal texture's width.
        /// </summary>
        int collapseButtonSize;


        public DropDownMenu(Vector2 position, float elementsOffset, Texture2D normalTexture, Texture2D overlayTexture, GraphicsDevice graphics)
        {
            this.position = position;
            this.elementsOffset = elementsOffset;
            menuElements = new List<DropDownElement>();
            elapsedTransitionTime = 0;
            transitionState = TransitionState.Collapsed;

            collapseButtonSize = normalTexture.Width;

            collapseButton = new Button(normalTexture,
                                        overlayTexture,
                                        new Rectangle((int)position.X, (int)position.Y, collapseButtonSize, collapseButtonSize),
                                        graphics);

            collapseButton.Clicked += new EventHandler(collapseButton_Clicked);
        }

        void RecalculateScrollElementPosition(int elementIndex)
        {
            float factor = elapsedTransitionTime / TOTAL_TRANSITION_TIME;
            // Only Y changes; X stays as the caller set it. With the menu at Y 50, an offset of 10
            // and elements 100 high, 100 of 200 milliseconds give a factor of 0.5, so element 0
            // sits at 50 + 0.5 × 1 × 110 = 105 and element 1 at 160; fully expanded they reach 160
            // and 270.
            menuElements[elementIndex].Y = position.Y + factor * (elementIndex + 1) * (elementsOffset + menuElements[elementIndex].ActualHeight);
        }

        public void Update(GameTime gameTime, InputState inputState, out int clickedElementID)
        {
            // Zero means that no element was clicked, so an element whose ID is 0 cannot be told
            // apart from no click.
            clickedElementID = 0;

            for (int i = 0; i < menuElements.Count; i++)
            {
                RecalculateScrollElementPosition(i);

                // Only the first clicked element is reported; later elements are not checked in
                // that frame.
                if (transitionState == TransitionState.Expanded && menuElements[i].IsClicked(inputState))
                {
                    clickedElementID = menuElements[i].ID;
                    break;
                }
            }
            
            collapseButton.Update(inputState);

            switch (transitionState)
            {
                case TransitionState.Collapsed:
                    // The switch overrides whatever Status the button's own Update produced, so
                    // the button looks pressed exactly while the menu is expanding or expanded.
                    collapseButton.Status = Button.ButtonStatus.Up;
                    break;

                case TransitionState.Expanding:
                    elapsedTransitionTime += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                    if (elapsedTransitionTime >= TOTAL_TRANSITION_TIME)
                    {
                        elapsedTransitionTime = TOTAL_TRANSITION_TIME;
                        transitionState = TransitionState.Expanded;
                    }
                    collapseButton.Status = Button.ButtonStatus.Down;

                    break;

                case TransitionState.Expanded:
                    collapseButton.Status = Button.ButtonStatus.Down;
                    break;

                case TransitionState.Collapsing:
                    // Counting down from the current elapsed time makes a collapse started
                    // mid-expansion reverse from where it was, for example from 120 down to 0.
                    elapsedTransitionTime -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                    if (elapsedTransitionTime <= 0)
                    {
                        elapsedTransitionTime = 0;
                        transitionState = TransitionState.Collapsed;
                    }
                    collapseButton.Status = Button.ButtonStatus.Up;
                    break;
            }
        }

        void collapseButton_Clicked(object sender, EventArgs e)
        {
            // Switches direction from any state, so a tap during a transition reverses it instead
            // of restarting it.
            if (transitionState == TransitionState.Collapsed || transitionState == TransitionState.Collapsing)
            {
                transitionState = TransitionState.Expanding;
            }
            else if (transitionState == TransitionState.Expanded || transitionState == TransitionState.Expanding)
            {
                transitionState = TransitionState.Collapsing;
                collapseButton.Status = Button.ButtonStatus.Up;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (transitionState != TransitionState.Collapsed)
            {
                // Drawn from last to first so that upper elements cover lower ones where they
                // overlap during the slide; the button is drawn after all of them.
                for (int i = menuElements.Count - 1; i >= 0; i--)
                {
                    menuElements[i].Draw(spriteBatch);
                }
            }
            collapseButton.Draw(spriteBatch);
        }

        public void Add(DropDownElement element)
        {
            // The new element gets its position on the next Update.
            menuElements.Add(element);
        }
    }
}
