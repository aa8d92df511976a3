/*
 * Checks the rules under the jobs on their own: Table's flood fill and finish checks, the move
 * limit and board size per level, LevelFinished's stars and messages, and the save's byte layout.
 * Board builds a table with level -1, and its Cells run 17 by 10 as in the picture test. The
 * constructor resets the Memory singleton, so scores saved by other tests don't count.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace XNAPixel.Tests
{
	/// <summary>
	/// The rules the jobs rest on: the flood and finish check, the level table, stars and messages,
	/// and the save layout.
	/// </summary>
	[Collection("game")]
	public class RuleTests
	{
		private readonly GameFixture game;

		public RuleTests(GameFixture game)
		{
			this.game = game;
			Memory.GetSingleton().reset();
		}

		private static Table Board()
		{
			// Level -1 has no picture.
			return new Table(null, 50, 50, 0, 0, 10, 17, -1);
		}

		[Fact]
		public void FloodTakesInTheSameColouredNeighbourAndKeepsItInTheRegion()
		{
			Table table;
			// A board whose starting region is the corner alone.
			do
				table = Board();
			while (table.Cells[1, 0].Color == table.Cells[0, 0].Color || table.Cells[0, 1].Color == table.Cells[0, 0].Color);
			var first = table.Cells[0, 0].Color;
			var neighbour = first == TableCell.colors.blue ? TableCell.colors.red : TableCell.colors.blue;
			// Flooding with neighbour takes in (1, 0) only, while (2, 0) keeps the first colour.
			// The next flood, with first, reaches (2, 0) through (1, 0), which has to stay in the
			// region.
			table.Cells[1, 0].Color = neighbour;
			table.Cells[2, 0].Color = first;
			table.myPutColor(neighbour);
			Assert.Equal(neighbour, table.Cells[0, 0].Color);
			Assert.Equal(first, table.Cells[2, 0].Color);
			table.myPutColor(first);
			Assert.Equal(first, table.Cells[1, 0].Color);
		}

		[Fact]
		public void BoardIsFinishedOnlyOnceItIsOneRegion()
		{
			var table = Board();
			Assert.False(table.myCheckFinishLevel());
			int moves = 0;
			// Cycling through colours 0 to 4 must finish within 500 moves, and CheckFinishLevel
			// must agree with myCheckFinishLevel at every step.
			while (!table.myCheckFinishLevel())
			{
				Assert.False(table.CheckFinishLevel());
				table.myPutColor((TableCell.colors)(moves++ % 5));
				Assert.True(moves < 500);
			}
			Assert.True(table.CheckFinishLevel());
		}

		[Fact]
		public void OpaquePixelsOfTheLevelPictureTurnTheirCellsYellow()
		{
			// Swaps picture.png in for the bird picture that the table with level 119 reads, and
			// finally writes the old bytes back so that other tests see the file unchanged.
			string file = Path.Combine(AppContext.BaseDirectory, "Application/Content/LevelDraw/Small/bird.png");
			byte[] blank = File.ReadAllBytes(file);
			File.Copy(Path.Combine(AppContext.BaseDirectory, "picture.png"), file, true);
			try
			{
				var table = new Table(null, 50, 50, 0, 0, 10, 17, 119);
				Assert.Equal(TableCell.colors.yellow, table.Cells[3, 2].Color);
				Assert.Equal(TableCell.colors.yellow, table.Cells[16, 9].Color);
				// The board has three yellow cells, among them (3, 2) and the far corner (16, 9).
				Assert.Equal(3, table.Cells.Cast<TableCell>().Count(c => c.Color == TableCell.colors.yellow));
				// The picture covers the corner, so the flood starts from its yellow cell.
				table.myPutColor(TableCell.colors.blue);
				Assert.Equal(TableCell.colors.blue, table.Cells[0, 0].Color);
				Assert.Equal(TableCell.colors.yellow, table.Cells[3, 2].Color);
			}
			finally
			{
				File.WriteAllBytes(file, blank);
			}
		}

		/// <summary>
		/// Each row gives the level, its move limit, its cell size in pixels, and the board's
		/// columns and rows. A cell size of 50 gives 17 by 10, and 25 gives 34 by 20.
		/// </summary>
		[Theory]
		[InlineData(0, 30, 50, 17, 10)]
		[InlineData(4, 25, 50, 17, 10)]
		[InlineData(11, 20, 50, 17, 10)]
		[InlineData(20, 50, 25, 34, 20)]
		[InlineData(60, 70, 19, 45, 26)]
		[InlineData(215, 16, 50, 17, 10)]
		public void LevelSetsMoveLimitCellSizeAndBoard(int level, int maxMoves, int cellSize, int columns, int rows)
		{
			var page = game.Show(new PixelPage(level));
			Assert.Equal(maxMoves, GameFixture.Field<int>(page, "maxMoves"));
			Assert.Equal(cellSize, GameFixture.Field<int>(page, "piecesWidth"));
			var cells = GameFixture.Field<Table>(page, "table").Cells;
			Assert.Equal(columns, cells.GetLength(0));
			Assert.Equal(rows, cells.GetLength(1));
		}

		/// <summary>
		/// Stars come from the moves used against the limit: 30 of 30 gives 1, 21 gives 2 and 20
		/// gives 3. LevelFinished saves them for its level as soon as it is built.
		/// </summary>
		[Theory]
		[InlineData(30, 30, 1)]
		[InlineData(30, 21, 2)]
		[InlineData(30, 20, 3)]
		public void StarsComeFromTheMovesLeft(int maxMoves, int moves, int stars)
		{
			var finished = new LevelFinished(3, maxMoves, moves);
			Assert.Equal(stars, GameFixture.Field<int>(finished, "numStars"));
			Assert.Equal(stars, Memory.GetSingleton().get_Score_Level(3));
		}

		[Fact]
		public void MessageFollowsTheLastDigitAndLevelsEndingInNinetyNine()
		{
			// Level 13 ends in 3 and gets the message shown, while 199 ends in 99 and gets the one
			// that starts with CONGRATULATIONS.
			Assert.Equal("Yeah! You rock! Another successful level!", GameFixture.Field<string>(new LevelFinished(13, 30, 0), "txtGood"));
			Assert.StartsWith("CONGRATULATIONS", GameFixture.Field<string>(new LevelFinished(199, 30, 0), "txtGood"));
		}

		[Fact]
		public void SaveKeepsLevelCountAndStarsAtTheirBytes()
		{
			var memo = Memory.GetSingleton();
			// In the expected bytes, bytes 1 to 4 hold the level count, 2, little-endian, and
			// stars follow one byte per level from byte 5. Level 0 has 3, level 1 has 1 because
			// the later score replaces 2, and level 2 has 0, since its score of 4 is neither kept
			// nor counted.
			memo.addScore(0, 3);
			memo.addScore(1, 2);
			memo.addScore(1, 1);
			memo.addScore(2, 4);
			byte[] saved = File.ReadAllBytes(GameFixture.SaveFile);
			Assert.Equal(64 * 1024, saved.Length);
			Assert.Equal(new byte[] { 1, 2, 0, 0, 0, 3, 1, 0 }, saved.Take(8).ToArray());
		}
	}
}
