/*
 * Checks start-up through the shared GameFixture: the 960x544 viewport, the splash screen handing
 * over to the main menu, a main-menu frame read back from the back buffer, and saved progress
 * loaded by a new Memory.
 */
using System.Reflection;
using Microsoft.Xna.Framework;
using JalvoLor.ScreenManager;
using Xunit;

namespace XNAPixel.Tests
{
	[Collection("game")]
	public class StartTests
	{
		private readonly GameFixture game;

		public StartTests(GameFixture game)
		{
			this.game = game;
		}

		[Fact]
		public void SplashFadesForThreeSecondsThenShowsTheMainMenu()
		{
			Assert.Equal(960, game.Game.GraphicsDevice.Viewport.Width);
			Assert.Equal(544, game.Game.GraphicsDevice.Viewport.Height);
			game.Show(new SplashScreen());
			// Fifty updates of 50 ms make 2.5 s and leave the splash up. Twenty more bring the
			// total to 3.5 s, past the three seconds, and the main menu takes its place.
			for (int i = 0; i < 50; i++)
				game.Update(50);
			Assert.IsType<SplashScreen>(game.Top);
			for (int i = 0; i < 20; i++)
				game.Update(50);
			Assert.IsType<MainPage>(game.Top);
		}

		[Fact]
		public void MainMenuIsDrawnTheRightWayUpWithTheFrameRateCounter()
		{
			game.Show(new MainPage());
			var fps = typeof(ScreenManager).GetField("traceFPSEnabled", BindingFlags.NonPublic | BindingFlags.Instance);
			// Switches the frame-rate counter on through its private field for one Draw, then off
			// again so later draws run without it.
			fps.SetValue(game.Screens, true);
			game.Screens.Draw(new GameTime());
			fps.SetValue(game.Screens, false);
			var pixel = new Color[1];
			// The sound button sits at the top left.
			game.Game.GraphicsDevice.GetBackBufferData(new Rectangle(50, 50, 1, 1), pixel, 0, 1);
			Assert.Equal(new Color(60, 180, 60), pixel[0]);
		}

		[Fact]
		public void SavedProgressSurvivesANewMemory()
		{
			Memory.GetSingleton().reset();
			Memory.GetSingleton().addScore(0, 3);
			Memory.GetSingleton().addScore(1, 2);
			// With nonPublic set to true, CreateInstance builds a second Memory outside the
			// singleton, which can only know the scores through the save file that addScore wrote.
			var fresh = (Memory)System.Activator.CreateInstance(typeof(Memory), true);
			Assert.Equal(2, fresh.get_Levels_Saved());
			Assert.Equal(1, fresh.get_Max_Level_Available());
			Assert.Equal(3, fresh.get_Score_Level(0));
			Assert.Equal(2, fresh.get_Score_Level(1));
			Memory.GetSingleton().reset();
		}
	}
}
