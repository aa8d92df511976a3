/*
 * Drives the game's screens end to end through the shared GameFixture. Each test pushes a screen
 * with Show, taps buttons found by private field name at the centre of their destinationRectangle,
 * and checks which screen ends on top and what Memory holds. Colour moves are taps at x 905 and
 * the height given in ColourButtonY. The constructor resets the Memory singleton, so every test
 * starts with nothing saved, whatever ran before.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalvoLor.UI;
using JalvoLor.Utils;
using Sce.PlayStation.Core.Audio;
using Xunit;

namespace XNAPixel.Tests
{
	/// <summary>
	/// Each job of the game, clicked through the screens that GamePage's ScreenManager holds.
	/// </summary>
	[Collection("game")]
	public class JobTests
	{
		/// <summary>
		/// Heights of the six colour buttons that Press taps at x 905, going down in steps of 80
		/// from blue at 80 to violet at 480.
		/// </summary>
		private static readonly Dictionary<TableCell.colors, int> ColourButtonY = new Dictionary<TableCell.colors, int> {
			{ TableCell.colors.blue, 80 }, { TableCell.colors.green, 160 }, { TableCell.colors.red, 240 },
			{ TableCell.colors.yellow, 320 }, { TableCell.colors.orange, 400 }, { TableCell.colors.violet, 480 } };

		private readonly GameFixture game;
		/// <summary>
		/// The screens read and write this same singleton. xUnit builds a new instance of the class
		/// for each test, so the reset in the constructor runs before every test.
		/// </summary>
		private readonly Memory memo = Memory.GetSingleton();

		public JobTests(GameFixture game)
		{
			this.game = game;
			memo.reset();
		}

		private void Press(TableCell.colors colour)
		{
			game.Tap(905, ColourButtonY[colour]);
		}

		private void Tap(Button button)
		{
			// Taps the centre of the button's private destinationRectangle: a rectangle at (100,
			// 40), 200 wide and 60 tall, is tapped at (200, 70).
			var r = GameFixture.Field<Rectangle>(button, "destinationRectangle");
			game.Tap(r.Center.X, r.Center.Y);
		}

		private void TapButton(object screen, string name)
		{
			Tap(GameFixture.Field<Button>(screen, name));
		}

		/// <summary>
		/// Colours every cell blue by hand and then presses blue, so one move leaves a single
		/// region and the page gives way to LevelFinished, which is returned after its type is
		/// checked.
		/// </summary>
		private LevelFinished WinLevel(int level)
		{
			var page = game.Show(new PixelPage(level));
			var table = GameFixture.Field<Table>(page, "table");
			foreach (var cell in table.Cells)
				cell.Color = TableCell.colors.blue;
			Press(TableCell.colors.blue);
			return Assert.IsType<LevelFinished>(game.Top);
		}

		[Fact]
		public void PlayOpensLevelZeroAndEachColourIsAMoveThatFloodsFromTheCorner()
		{
			var menu = game.Show(new MainPage());
			TapButton(menu, "buttonPlayGame");
			var page = Assert.IsType<PixelPage>(game.Top);
			var table = GameFixture.Field<Table>(page, "table");
			Assert.Equal(0, GameFixture.Field<int>(page, "level"));
			Assert.Equal(30, GameFixture.Field<int>(page, "maxMoves"));
			Assert.Equal(17, table.Cells.GetLength(0));
			Assert.Equal(10, table.Cells.GetLength(1));

			// Picks a colour that differs from the corner so the press counts as a move: red,
			// unless the corner is already red, in which case green.
			var colour = table.Cells[0, 0].Color == TableCell.colors.red ? TableCell.colors.green : TableCell.colors.red;
			Press(colour);
			Assert.Equal(1, GameFixture.Field<int>(page, "totalMoves"));
			Assert.Equal(colour, table.Cells[0, 0].Color);
		}

		[Fact]
		public void MenuDialogCancelResumesAndAcceptGoesToTheMainMenu()
		{
			var page = game.Show(new PixelPage(0));
			var table = GameFixture.Field<Table>(page, "table");
			// The tap at (900, 20) opens the menu dialog, and while the dialog shows, a colour
			// press makes no move.
			game.Tap(900, 20);
			Assert.True(GameFixture.Field<bool>(page, "showDialog"));
			Press(TableCell.colors.blue);
			Assert.Equal(0, GameFixture.Field<int>(page, "totalMoves"));
			TapButton(page, "button_cancel_alert");
			Assert.False(GameFixture.Field<bool>(page, "showDialog"));
			Assert.Same(page, game.Top);
			// Cancel resumes with the same Table object, so the board is not rebuilt.
			Assert.Same(table, GameFixture.Field<Table>(page, "table"));

			game.Tap(900, 20);
			TapButton(page, "button_accept_alert");
			Assert.IsType<MainPage>(game.Top);
		}

		[Fact]
		public void WinningSavesTheStarsAndOffersNextAgainAndMenu()
		{
			var finished = WinLevel(0);
			// One move against a limit of 30 gives 3 stars, and they are saved for level 0
			// straight away.
			Assert.Equal(3, GameFixture.Field<int>(finished, "numStars"));
			Assert.Equal(3, memo.get_Score_Level(0));
			TapButton(finished, "buttonNextLevel");
			Assert.Equal(1, GameFixture.Field<int>(Assert.IsType<PixelPage>(game.Top), "level"));

			finished = WinLevel(1);
			TapButton(finished, "buttonAgainLevel");
			Assert.Equal(1, GameFixture.Field<int>(Assert.IsType<PixelPage>(game.Top), "level"));

			finished = WinLevel(1);
			TapButton(finished, "buttonMainMenu");
			// With levels 0 and 1 saved, Play from the menu opens level 2.
			var menu = Assert.IsType<MainPage>(game.Top);
			TapButton(menu, "buttonPlayGame");
			Assert.Equal(2, GameFixture.Field<int>(Assert.IsType<PixelPage>(game.Top), "level"));
		}

		[Fact]
		public void RunningOutOfMovesShowsGameOverWhoseTryAgainRestartsTheLevel()
		{
			var page = game.Show(new PixelPage(4));
			var colour = GameFixture.Field<Table>(page, "table").Cells[0, 0].Color;
			// Pressing the corner's own colour 25 times, which is level 4's move limit, ends the
			// level lost, and the loss leaves level 4's score at -1.
			for (int i = 0; i < 25; i++)
				Press(colour);
			var over = Assert.IsType<GameOver>(game.Top);
			Assert.Equal(-1, memo.get_Score_Level(4));
			TapButton(over, "buttonTryAgain");
			page = Assert.IsType<PixelPage>(game.Top);
			Assert.Equal(4, GameFixture.Field<int>(page, "level"));
			Assert.Equal(0, GameFixture.Field<int>(page, "totalMoves"));

			game.Show(new GameOver(4));
			TapButton(game.Top, "buttonMainMenu");
			Assert.IsType<MainPage>(game.Top);
		}

		[Fact]
		public void ChooseLevelOpensOnlyAfterWinsAndPlaysAnOpenLevel()
		{
			var menu = game.Show(new MainPage());
			TapButton(menu, "buttonChooseLevel");
			// With nothing saved, Choose Level leaves the menu on top.
			Assert.Same(menu, game.Top);

			// Level 0 won with 3 stars and level 1 with 1 make the first page show those star
			// textures, with level 2 as the next playable slot and level 3 locked with level -1.
			memo.addScore(0, 3);
			memo.addScore(1, 1);
			menu = game.Show(new MainPage());
			TapButton(menu, "buttonChooseLevel");
			var select = Assert.IsType<SelectLevel>(game.Top);
			var buttons = GameFixture.Field<Button[,]>(select, "buttons_levels");
			var won = GameFixture.Field<Texture2D[]>(select, "level_button_stars_off");
			Assert.Same(won[3], GameFixture.Field<Texture2D>(buttons[0, 0], "texture"));
			Assert.Same(won[1], GameFixture.Field<Texture2D>(buttons[1, 0], "texture"));
			Assert.Equal(2, ((LevelButton)buttons[2, 0]).level);
			Assert.Equal(-1, ((LevelButton)buttons[3, 0]).level);

			Tap(buttons[3, 0]);
			Assert.Same(select, game.Top);
			// The right arrow has no Clicked handler while the next page's first level is still
			// closed.
			Assert.Null(GameFixture.Field<System.EventHandler>(GameFixture.Field<Button>(select, "button_arrow_right"), "Clicked"));
			Tap(buttons[2, 0]);
			Assert.Equal(2, GameFixture.Field<int>(Assert.IsType<PixelPage>(game.Top), "level"));

			select = game.Show(new SelectLevel(0, 0));
			TapButton(select, "buttonHome");
			Assert.IsType<MainPage>(game.Top);
		}

		[Fact]
		public void RightArrowPagesOnOnlyOnceTheNextPagesFirstLevelIsOpen()
		{
			// Scores for levels 0 to 23 make level 24 the newest open level, still on page 0, so
			// the arrow stays put. Page 1 starts at level 25 and opens only once level 24 has a
			// score.
			for (int level = 0; level <= 23; level++)
				memo.addScore(level, 2);
			var select = game.Show(new SelectLevel(0, 0));
			TapButton(select, "button_arrow_right");
			Assert.Same(select, game.Top);

			memo.addScore(24, 2);
			select = game.Show(new SelectLevel(0, 0));
			TapButton(select, "button_arrow_right");
			var next = Assert.IsType<SelectLevel>(game.Top);
			Assert.Equal(1, GameFixture.Field<int>(next, "page"));
			var slots = GameFixture.Field<Button[,]>(next, "buttons_levels");
			Assert.Equal(25, ((LevelButton)slots[0, 0]).level);
			Assert.Equal(-1, ((LevelButton)slots[1, 0]).level);
		}

		[Fact]
		public void InstructionsShowsItsScreenAndHomeReturns()
		{
			var menu = game.Show(new MainPage());
			TapButton(menu, "buttonInstructions");
			var instructions = Assert.IsType<Instructions>(game.Top);
			TapButton(instructions, "buttonHome");
			Assert.IsType<MainPage>(game.Top);
		}

		[Fact]
		public void ResetProgressAsksAndClearsOnlyOnAccept()
		{
			memo.addScore(0, 3);
			var menu = game.Show(new MainPage());
			TapButton(menu, "buttonResetProgress");
			Assert.True(GameFixture.Field<bool>(menu, "showDialog"));
			TapButton(menu, "button_cancel_alert");
			// Cancel leaves the one saved level in place.
			Assert.Equal(1, memo.get_Levels_Saved());

			TapButton(menu, "buttonResetProgress");
			TapButton(menu, "button_accept_alert");
			Assert.Equal(0, memo.get_Levels_Saved());
			TapButton(menu, "buttonChooseLevel");
			// After the reset, Choose Level is closed again, as it is with nothing saved.
			Assert.Same(menu, game.Top);
		}

		[Fact]
		public void SoundButtonTogglesSoundAndMusic()
		{
			var menu = game.Show(new MainPage());
			// One tap switches AudioManager's SoundOn, the menu's music and the button's Focused
			// look together, and a second tap brings all three back.
			var music = GameFixture.Field<MusicPlayer>(menu, "music");
			var sound = GameFixture.Field<Button>(menu, "soundButton");
			TapButton(menu, "soundButton");
			Assert.False(AudioManager.Instance.SoundOn);
			Assert.NotEqual(BgmStatus.Playing, music.getStatus());
			Assert.Equal(Button.ButtonStatus.Focused, sound.Status);
			TapButton(menu, "soundButton");
			Assert.True(AudioManager.Instance.SoundOn);
			Assert.Equal(BgmStatus.Playing, music.getStatus());
			Assert.Equal(Button.ButtonStatus.Default, sound.Status);
		}

		[Fact]
		public void BackReturnsToTheMenuFromEachScreenAndLetsTheSplashClose()
		{
			bool cancel;
			// Back from each inner screen lands on the main menu with cancel true. From the main
			// menu it empties the screen list, and from the splash it reports false.
			foreach (var screen in new JalvoLor.ScreenManager.GameScreen[] { new PixelPage(0), new SelectLevel(0, 0), new Instructions(), new LevelFinished(0, 30, 30) })
			{
				game.Show(screen);
				game.Screens.BackButtonPressed(out cancel);
				Assert.True(cancel);
				Assert.IsType<MainPage>(game.Top);
			}
			game.Show(new MainPage());
			game.Screens.BackButtonPressed(out cancel);
			Assert.True(cancel);
			Assert.Empty(game.Screens.GetScreens());

			game.Show(new SplashScreen());
			game.Screens.BackButtonPressed(out cancel);
			Assert.False(cancel);
		}
	}
}
