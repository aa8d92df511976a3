/*
 * Collects each frame's input: Update reads the touch panel state and drains its queued gestures
 * into Gestures. Without a connected touch panel, ReadMouse builds one-finger touches and drag
 * gestures from the left mouse button. Nothing here removes entries from Gestures, so each Update
 * appends after whatever the list already holds.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace JalvoLor.Utils
{
    /// <summary>
    /// Wrapper class for managing Input
    /// </summary>
    public class InputState
    {
        /// <summary>
        /// Current TouchState
        /// </summary>
        public TouchCollection TouchState;

        /// <summary>
        /// Current available Gestures
        /// </summary>
        public readonly List<GestureSample> Gestures;

        /// <summary>
        /// The previous call's mouse state, compared with the current one to tell press, hold and
        /// release apart and to measure movement.
        /// </summary>
        private MouseState lastMouse;

        /// <summary>
        /// Class Constructor
        /// </summary>
        public InputState()
        {
            Gestures = new List<GestureSample>();
        }
        /// <summary>
        /// Update Input Info.
        /// </summary>
        public void Update()
        {
            TouchState = TouchPanel.GetState();

            while (TouchPanel.IsGestureAvailable)
            {
                Gestures.Add(TouchPanel.ReadGesture());
            }

            if (!TouchPanel.GetCapabilities().IsConnected)
                ReadMouse();
        }

        /// <summary>
        /// Without a touch device the left mouse button is one finger (Id 1), with drag gestures
        /// when the enabled gestures ask for them.
        /// </summary>
        private void ReadMouse()
        {
            MouseState mouse = Mouse.GetState();
            bool down = mouse.LeftButton == ButtonState.Pressed;
            bool wasDown = lastMouse.LeftButton == ButtonState.Pressed;
            Vector2 position = new Vector2(mouse.X, mouse.Y);
            // Moving from (100, 50) to (112, 47) gives delta (12, -3), which becomes a
            // HorizontalDrag of 12 and a VerticalDrag of -3 when both are enabled.
            Vector2 delta = position - new Vector2(lastMouse.X, lastMouse.Y);
            lastMouse = mouse;
            // With the button up both now and on the last call there is no touch, so TouchState
            // stays as the touch panel reported it.
            if (!down && !wasDown)
                return;

            // Up before means Pressed, down both times means Moved, and down before but up now
            // means Released.
            TouchLocationState state = !wasDown ? TouchLocationState.Pressed : down ? TouchLocationState.Moved : TouchLocationState.Released;
            TouchState = new TouchCollection(new[] { new TouchLocation(1, state, position) });

            GestureType gestures = TouchPanel.EnabledGestures;
            if (state == TouchLocationState.Moved && (gestures & GestureType.HorizontalDrag) != 0 && delta.X != 0)
                Gestures.Add(new GestureSample(GestureType.HorizontalDrag, TimeSpan.Zero, position, Vector2.Zero, new Vector2(delta.X, 0), Vector2.Zero));
            if (state == TouchLocationState.Moved && (gestures & GestureType.VerticalDrag) != 0 && delta.Y != 0)
                Gestures.Add(new GestureSample(GestureType.VerticalDrag, TimeSpan.Zero, position, Vector2.Zero, new Vector2(0, delta.Y), Vector2.Zero));
            // A release ends the drag with DragComplete if either drag gesture is enabled.
            if (state == TouchLocationState.Released && (gestures & (GestureType.HorizontalDrag | GestureType.VerticalDrag)) != 0)
                Gestures.Add(new GestureSample(GestureType.DragComplete, TimeSpan.Zero, position, Vector2.Zero, Vector2.Zero, Vector2.Zero));
        }
    }
}
