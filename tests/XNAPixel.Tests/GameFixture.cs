using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using JalvoLor.ScreenManager;
using XNAPixel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XNAPixel.Tests
{
	/// <summary>
	/// One started GamePage (under Xvfb) for every test, with its save kept in a file of its own.
	/// </summary>
	public class GameFixture
	{
		public static readonly string SaveFile = Path.Combine(Path.GetTempPath(), "xnapixel-tests-" + Guid.NewGuid() + ".bin");
		public GamePage Game;
		public ScreenManager Screens;

		public GameFixture()
		{
			Environment.SetEnvironmentVariable("PERSISTENT_MEMORY_FILE", SaveFile);
			Game = new GamePage();
			Game.RunOneFrame();
			Screens = (ScreenManager)typeof(GamePage).GetField("screenManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
		}

		public GameScreen Top
		{
			get { return Screens.GetScreens().Last(); }
		}

		public T Show<T>(T screen) where T : GameScreen
		{
			foreach (var s in Screens.GetScreens())
				Screens.RemoveScreen(s);
			Screens.AddScreen(screen);
			return screen;
		}

		public void Update(double milliseconds = 16)
		{
			Screens.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds)));
		}

		/// <summary>
		/// A finger pressed and released at (x, y), handed to the top screen as its touch state.
		/// </summary>
		public void Tap(int x, int y)
		{
			var top = Top;
			foreach (var state in new[] { TouchLocationState.Pressed, TouchLocationState.Released })
			{
				Screens.InputState.TouchState = new TouchCollection(new[] { new TouchLocation(1, state, new Vector2(x, y)) });
				top.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16)));
			}
			Screens.InputState.TouchState = new TouchCollection();
		}

		/// <summary>
		/// A private field of the object or of one of its base classes.
		/// </summary>
		public static T Field<T>(object target, string name)
		{
			for (var type = target.GetType(); ; type = type.BaseType)
			{
				var field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				if (field != null)
					return (T)field.GetValue(target);
			}
		}
	}

	[CollectionDefinition("game")]
	public class GameCollection : ICollectionFixture<GameFixture>
	{
	}
}
