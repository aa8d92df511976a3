/*
 * Exercises the JalvoLor drop-down, scroll area, scroll bar, rectangle helper and label directly
 * on the fixture's graphics device, outside any screen. Each control is fed a private InputState:
 * Touch replaces its touches with one finger, and Tap sends a press and then a release over two
 * Update calls before clearing the touches. Frame gives one update's elapsed time. Positions and
 * sizes are read back from fields and compared with numbers worked out from the controls'
 * settings.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using JalvoLor.UI;
using JalvoLor.UI.DropDown;
using JalvoLor.UI.Scroll;
using JalvoLor.Utils;
using Xunit;

namespace XNAPixel.Tests
{
	/// <summary>
	/// The JalvoLor controls that the game doesn't use, driven through InputState as a caller would.
	/// </summary>
	[Collection("game")]
	public class LibraryTests
	{
		/// <summary>
		/// A horizontal ScrollArea at (0, 400), 960 long, set up like the example screen's strip
		/// but with no vertical margin.
		/// </summary>
		private class Strip : ScrollArea
		{
			public Strip(ScrollElement[] elements, GraphicsDevice graphics)
				: base(Orientation.Horizontal, new Vector2(0, 400), 20, new Vector2(10, 0), 960, 100, elements, graphics)
			{
			}
		}

		private readonly GraphicsDevice graphics;
		private readonly InputState input = new InputState();

		public LibraryTests(GameFixture game)
		{
			graphics = game.Game.GraphicsDevice;
		}

		private static GameTime Frame(double milliseconds = 16)
		{
			return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds));
		}

		private void Touch(TouchLocationState state, int x, int y)
		{
			input.TouchState = new TouchCollection(new[] { new TouchLocation(1, state, new Vector2(x, y)) });
		}

		/// <summary>
		/// Returns the id reported on the release frame, whose elapsed time is milliseconds, so a
		/// long release frame can carry the menu's animation forward.
		/// </summary>
		private int Tap(DropDownMenu menu, int x, int y, double milliseconds = 16)
		{
			int clicked;
			Touch(TouchLocationState.Pressed, x, y);
			menu.Update(Frame(), input, out clicked);
			Touch(TouchLocationState.Released, x, y);
			menu.Update(Frame(milliseconds), input, out clicked);
			input.TouchState = new TouchCollection();
			return clicked;
		}

		[Fact]
		public void DropDownOpensOverTwoHundredMillisecondsReportsAnEntryAndCloses()
		{
			var texture = new Texture2D(graphics, 64, 64);
			var menu = new DropDownMenu(new Vector2(40, 100), 10, texture, texture, graphics);
			var entry = new DropDownElement(texture, 7) { X = 40 };
			menu.Add(entry);
			menu.Add(new ScreenshotElement(texture, new Texture2D(graphics, 96, 54), 8, graphics) { X = 40 });
			int clicked;

			// A tap on the button at (72, 132) opens the menu, and the 100 ms release frame is
			// half of its 200 ms opening. The first entry is then about halfway down its 74-pixel
			// drop: 100 + 0.5 * 74 = 137.
			Assert.Equal(0, Tap(menu, 72, 132, 100));
			menu.Update(Frame(), input, out clicked);
			Assert.Equal(100 + 0.5f * 74, entry.Y, 1);
			// A tap on the entry while it is still moving reports nothing, and the next 100 ms
			// finish the drop at 174.
			Assert.Equal(0, Tap(menu, 72, (int)entry.Y + 32, 100));
			menu.Update(Frame(), input, out clicked);
			Assert.Equal(174, entry.Y);
			// Fully open, a tap inside an entry returns its id: y 200 falls in the first entry (7)
			// and y 280 in the screenshot entry (8).
			Assert.Equal(7, Tap(menu, 72, 200));
			Assert.Equal(8, Tap(menu, 72, 280));

			// A 200 ms tap on the button closes the whole menu in one frame, back to 100, after
			// which taps where the entries were return 0.
			Tap(menu, 72, 132, 200);
			menu.Update(Frame(), input, out clicked);
			Assert.Equal(100, entry.Y);
			Assert.Equal(0, Tap(menu, 72, 200));
		}

		[Fact]
		public void ScrollAreaFollowsADragSpringsBackAndReportsAClickedElement()
		{
			var elements = new ScrollElement[8];
			for (int i = 0; i < elements.Length; i++)
				elements[i] = new FooterHorizontalScrollElement(new Texture2D(graphics, 120, 50), 10 + i);
			var strip = new Strip(elements, graphics);
			int clicked;

			// Ten drags of 20 pixels each to the right pull the strip past its start, so the first
			// element ends beyond x 60.
			for (int i = 0; i < 10; i++)
			{
				input.Gestures.Add(new GestureSample(GestureType.HorizontalDrag, TimeSpan.Zero, new Vector2(500, 425), Vector2.Zero, new Vector2(20, 0), Vector2.Zero));
				strip.Update(Frame(), input, out clicked);
				input.Gestures.Clear();
			}
			Assert.True(elements[0].Position.X > 60);

			// A touch panel's DragComplete has no position.
			input.Gestures.Add(new GestureSample(GestureType.DragComplete, TimeSpan.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero));
			// 120 frames with no touch let the strip spring back, leaving the first element
			// between -140 and 10.
			for (int i = 0; i < 120; i++)
			{
				strip.Update(Frame(), input, out clicked);
				input.Gestures.Clear();
			}
			Assert.InRange(elements[0].Position.X, -140, 10);

			// A release over the middle of the third element (its x plus half of 120) reports its
			// id, 10 + 2 = 12.
			Touch(TouchLocationState.Released, (int)elements[2].Position.X + 60, 425);
			strip.Update(Frame(), input, out clicked);
			Assert.Equal(12, clicked);
		}

		[Fact]
		public void ScrollBarShowsTheVisibleShareBesideItsAreaInEitherOrientation()
		{
			var texture = new Texture2D(graphics, 1, 1);
			// Elements 1000 long in a 500 long area at (100, 300), the bar 20 across from it.
			var bar = new ScrollBar(texture, 1000, 500, ScrollArea.Orientation.Horizontal, new Vector2(10, 20), new Vector2(100, 300));
			// The bar's length is the visible share, 500 / 1000 of 500 = 250. With the content at
			// the area's own x of 100, the bar starts at x 100, 20 below the area at y 320. Moved
			// 500 left to x -400, the content pushes the bar 500 * 500 / 1000 = 250 right, to 350.
			bar.Update(new Vector2(100, 300));
			Assert.Equal(new Rectangle(100, 320, 250, 9), GameFixture.Field<Rectangle>(bar, "destinationRectangle"));
			bar.Update(new Vector2(-400, 300));
			Assert.Equal(new Rectangle(350, 320, 250, 9), GameFixture.Field<Rectangle>(bar, "destinationRectangle"));

			// Vertical swaps the axes: the bar sits 20 across at x 120 and is 250 tall, and
			// content moved 500 up to y -200 puts it at 300 + 250 = 550.
			bar = new ScrollBar(texture, 1000, 500, ScrollArea.Orientation.Vertical, new Vector2(20, 10), new Vector2(100, 300));
			bar.Update(new Vector2(100, -200));
			Assert.Equal(new Rectangle(120, 550, 9, 250), GameFixture.Field<Rectangle>(bar, "destinationRectangle"));
		}

		[Fact]
		public void RenderRectangleMakesItsTextureOnlyOnce()
		{
			// MonoGame keeps a reference to each graphics resource the device has made.
			var resources = GameFixture.Field<System.Collections.ICollection>(graphics, "_resources");
			var spriteBatch = new SpriteBatch(graphics);
			spriteBatch.Begin();
			Helper.RenderRectangle(new Rectangle(0, 0, 10, 10), Color.Red, spriteBatch, graphics);
			// The count after the first call includes any texture RenderRectangle made, so an
			// unchanged count after the second call means the texture was reused.
			int made = resources.Count;
			Helper.RenderRectangle(new Rectangle(0, 0, 10, 10), Color.Red, spriteBatch, graphics);
			spriteBatch.End();
			Assert.Equal(made, resources.Count);
		}

		[Fact]
		public void LabelCentresEachLineOnTheScreen()
		{
			var font = GlobalContent.Content.Load<SpriteFont>("Fonts/GamePlayHudFont");
			// At scale 1.5 each line's left edge is the screen centre, 480, minus half its scaled
			// width: width * 1.5 / 2 = width * 0.75.
			var label = new Label(font, "A\nA longer line", Color.White, new Vector2(0, 10), 1.5f, graphics);
			label.CenterHorizontally();
			var positions = GameFixture.Field<float[]>(label, "centeredPositions");
			Assert.Equal(480 - font.MeasureString("A").X * 0.75f, positions[0]);
			Assert.Equal(480 - font.MeasureString("A longer line").X * 0.75f, positions[1]);
		}
	}
}
