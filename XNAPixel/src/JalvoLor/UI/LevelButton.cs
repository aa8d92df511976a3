/*
 * Positions a button's label so the text sits centred horizontally and slightly above the vertical
 * centre of the button rectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace JalvoLor.UI {
    public class LevelButton : Button {
        private const float marginY = 10.0f;
        public int level;

        public LevelButton(int level, Texture2D texture, Texture2D touchOverlay, Rectangle destinationRectangle, SpriteFont font, string text, Color textColorUp, Color textColorDown, Vector2 postext, GraphicsDevice graphics) : base(texture, touchOverlay, destinationRectangle, font, text, textColorUp, textColorDown, graphics) {
            this.level = level;
            // The text position is recomputed here from the rectangle, so the label does not
            // follow the postext argument.
            textPosition = center_Text_Button(text, font, destinationRectangle);
        }

        public LevelButton(Texture2D texture, Texture2D touchOverlay, Rectangle destinationRectangle, GraphicsDevice graphics) : base(texture, touchOverlay, destinationRectangle, graphics) {
        }

        /// <summary>
        /// Example: a button at (100, 50) of size 81x60 with text measuring 20x16 gives a centre of
        /// (140, 70), because 81 / 2 is 40 in integer division and marginY lifts it by 10.
        /// Subtracting half the text size gives (130, 62).
        /// </summary>
        private Vector2 center_Text_Button(string text, SpriteFont font, Rectangle r_button) {
            Vector2 textTemp = font.MeasureString(text);

            Vector2 pos = new Vector2(
                (r_button.X + r_button.Width / 2),
                r_button.Y + r_button.Height / 2 - marginY);

            return pos - textTemp * 0.5f;
        }

    }
}
