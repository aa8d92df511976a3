/*
 * Draws multi-line text in one colour and scale, with one line for each part between line feeds.
 * Lines start at the given position and step down by the font's scaled line spacing. Once
 * CenterHorizontally has been called, each line is instead centred on the viewport width.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace JalvoLor.UI
{
    public class Label
    {
        private SpriteFont font;
        private Color textColor;
        private Vector2 position;
        private float scale;
        private GraphicsDevice graphics;
        private float[] centeredPositions;
        private String[] sentences;

        public Label(SpriteFont font, string text, Color textColor, Vector2 position, float scale, GraphicsDevice graphics)
        {
            this.font = font;
            this.textColor = textColor;
            this.position = position;
            this.scale = scale;
            this.graphics = graphics;
            // StringSplitOptions.None keeps empty parts, so blank lines still take up vertical
            // space.
            this.sentences = text.Split(new string[] { "\n" }, StringSplitOptions.None);
        }

        public void CenterHorizontally()
        {
            centeredPositions = new float[sentences.Length];
            Vector2 size = Vector2.Zero;
            for (int i = 0; i < sentences.Length; i++)
            {
                size = font.MeasureString(sentences[i]);
                centeredPositions[i] = graphics.Viewport.Width / 2 - size.X * scale / 2;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            Vector2 pos = Vector2.Zero;
            for (int i = 0; i < sentences.Length; i++)
            {
                if (centeredPositions != null)
                {
                    pos.Y = font.LineSpacing * i * scale + position.Y;
                    pos.X = centeredPositions[i];
                }
                else
                {
                    pos.X = position.X;
                    pos.Y = font.LineSpacing * i * scale + position.Y;
                }
                spriteBatch.DrawString(font, sentences[i], pos, textColor, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
            } 
        }
    }
}
