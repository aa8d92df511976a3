/*
 * Builds a demo screen from the library's controls and feeds them input every frame. LoadContent
 * makes each texture in code through MakeTexture, places three drop-down entries and eight scroll
 * elements, picks random colours and starts the music. Update lets the drop-down and then the
 * scroll area read the shared InputState, keeps the last nonzero id either one reports, and clears
 * the gestures afterwards. Draw paints the controls and that id. HorizontalScrollArea only fixes
 * the base ScrollArea's orientation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using JalvoLor.ScreenManager;
using JalvoLor.UI;
using JalvoLor.UI.DropDown;
using JalvoLor.UI.Scroll;
using JalvoLor.Utils;
using MathTestsLib.Utils;

namespace JalvoLor.Example
{
    /// <summary>
    /// The caller's horizontal ScrollArea.
    /// </summary>
    public class HorizontalScrollArea : ScrollArea
    {
        public HorizontalScrollArea(Vector2 position, float elementsOffset, Vector2 marginOffset, float maxLength, float altitude, ScrollElement[] scrollElements, GraphicsDevice graphics)
            : base(Orientation.Horizontal, position, elementsOffset, marginOffset, maxLength, altitude, scrollElements, graphics)
        {
        }
    }

    /// <summary>
    /// Shows the library's controls: a label, a drop-down menu, a scroll area, a rectangle and
    /// music that S stops.
    /// </summary>
    public class ExampleScreen : GameScreen
    {
        private SpriteFont font;
        private Label label;
        private DropDownMenu dropDown;
        private HorizontalScrollArea scrollArea;
        private Rectangle rectangle;
        private Color rectangleColor;
        private int lastClicked;

        public ExampleScreen()
        {
            EnabledGestures = GestureType.Tap | GestureType.HorizontalDrag | GestureType.DragComplete;
        }

        /// <summary>
        /// Fills a width by height texture from color(x, y), walking the flat array row by row:
        /// index i gives x = i % width and y = i / width, so with width 64 the index 130 is (2, 2).
        /// </summary>
        private Texture2D MakeTexture(int width, int height, System.Func<int, int, Color> color)
        {
            Texture2D texture = new Texture2D(GraphicsDevice, width, height);
            Color[] data = new Color[width * height];
            for (int i = 0; i < data.Length; i++)
                data[i] = color(i % width, i / width);
            texture.SetData(data);
            return texture;
        }

        private Texture2D Flat(int width, int height, Color color)
        {
            return MakeTexture(width, height, (x, y) => color);
        }

        private Color RandomColor()
        {
            return new Color(RandomHelper.Instance.Next(64, 256), RandomHelper.Instance.Next(64, 256), RandomHelper.Instance.Next(64, 256));
        }

        public override void LoadContent()
        {
            font = Content.Load<SpriteFont>("Fonts/GamePlayHudFont");
            label = new Label(font, "JalvoLor example\nOpen the menu, drag the strip, press S to stop the music", Color.White, new Vector2(0, 10), 1f, GraphicsDevice);
            label.CenterHorizontally();

            dropDown = new DropDownMenu(new Vector2(40, 100), 10, Flat(64, 64, Color.Orange), Flat(64, 64, Color.Gold), GraphicsDevice);
            // The middle entry's 64x64 texture is a 4-pixel white frame on a clear ground. A pixel
            // is white when x < 4, y < 4, x >= 60 or y >= 60, so (2, 30) is white and (30, 30) is
            // transparent. Its id, 2, sits between the other two entries' ids.
            DropDownElement[] entries = {
                new DropDownElement(Flat(64, 64, Color.SteelBlue), 1),
                new ScreenshotElement(MakeTexture(64, 64, (x, y) => x < 4 || y < 4 || x >= 60 || y >= 60 ? Color.White : Color.Transparent), Flat(96, 54, Color.SeaGreen), 2, GraphicsDevice),
                new DropDownElement(Flat(64, 64, Color.Purple), 3) };
            foreach (DropDownElement entry in entries)
            {
                // The menu only moves its entries down, so they are placed under its button.
                entry.X = 40;
                dropDown.Add(entry);
            }

            // Eight 120x50 strip elements in random colours, reporting the ids 10 to 17.
            ScrollElement[] elements = new ScrollElement[8];
            for (int i = 0; i < elements.Length; i++)
                elements[i] = new FooterHorizontalScrollElement(Flat(120, 50, RandomColor()), 10 + i);
            // The area sits at (0, 400) with a maxLength of 960, the back-buffer width that
            // ExampleGame asks for.
            scrollArea = new HorizontalScrollArea(new Vector2(0, 400), 20, new Vector2(10, 60), 960, 100, elements, GraphicsDevice);
            scrollArea.SetScrollBar(Flat(50, 9, Color.White));

            rectangle = new Rectangle(RandomHelper.Instance.Next(300, 700), 120, 160, 100);
            rectangleColor = RandomColor();

            AudioManager.Instance.PlayMusic(Content.Load<Song>("Audio/song"), true);
        }

        public override void Update(GameTime gameTime)
        {
            int clicked;
            // Both controls report through out, and 0 counts as no click, so lastClicked keeps the
            // previous id through frames with no click.
            dropDown.Update(gameTime, InputState, out clicked);
            if (clicked != 0)
                lastClicked = clicked;
            // The scroll area runs after the drop-down, so if both report in one frame, its id is
            // the one kept.
            scrollArea.Update(gameTime, InputState, out clicked);
            if (clicked != 0)
                lastClicked = clicked;
            // InputState leaves clearing the gestures to whoever reads them.
            InputState.Gestures.Clear();

            // The key is read straight from the keyboard rather than through InputState, and
            // StopMusic is called on every frame while S is held.
            if (Keyboard.GetState().IsKeyDown(Keys.S))
                AudioManager.Instance.StopMusic();
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            label.Draw(spriteBatch);
            dropDown.Draw(spriteBatch);
            Helper.RenderRectangle(rectangle, rectangleColor, spriteBatch, GraphicsDevice);
            spriteBatch.DrawString(font, "Clicked: " + lastClicked, new Vector2(300, 250), Color.White);
            // Unlike the other controls, the scroll area's Draw takes no sprite batch.
            scrollArea.Draw();
        }

        public override bool AllowBack()
        {
            return true;
        }

        public override void Unload()
        {
            // Unloads everything this screen loaded through Content, including the font and the
            // song.
            Content.Unload();
        }
    }
}
