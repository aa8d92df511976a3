using System.Collections.Generic;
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
        /// Class Constructor
        /// </summary>
        public InputState()
        {
            // The list is only ever appended to in this class. Whoever consumes the gestures must
            // clear it, or old gestures are replayed every frame.
            Gestures = new List<GestureSample>();
        }
        /// <summary>
        /// Update Input Info.
        /// </summary>
        public void Update()
        {
            TouchState = TouchPanel.GetState();

            // Every pending gesture is drained. Gestures left unread would queue up in the touch
            // panel.
            while (TouchPanel.IsGestureAvailable)
            {
                Gestures.Add(TouchPanel.ReadGesture());
            }
        }
    }
}
