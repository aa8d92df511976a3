/*
 * Builds a board of colored cells and grows a region from the top-left cell each time the player
 * picks a color. The board is filled with random colors, and the leveled constructor can lay a
 * picture from a PNG over it as yellow cells. The region is kept in two lists: BorderCellsUsed
 * holds cells that still touch another color, and CellsUsed holds interior cells. myPutColor
 * recolors both lists, pulls in same-colored neighbors, then moves surrounded cells inward, and
 * myCheckFinishLevel compares the two list sizes with the board size. PutColor and
 * CheckFinishLevel do the same job with each cell's State flag.
 */
using System;
using Sce.PlayStation.Core.Imaging;
using System.Collections.Generic;

namespace XNAPixel
{
	public class Table {
		/// <summary>
		/// Indexed [column,row]: GetLength(0) is the column count and GetLength(1) the row count.
		/// For example, 10 columns and 8 rows give new TableCell[10,8].
		/// </summary>
		public TableCell[,] Cells;
		/// <summary>
		/// Seeded from the milliseconds of the time of day, so two boards built in the same
		/// millisecond get the same colors.
		/// </summary>
		private Random randomNumber = new Random((int)DateTime.Now.TimeOfDay.TotalMilliseconds);
		private Microsoft.Xna.Framework.Graphics.Texture2D spacer;
		/// <summary>
		/// These defaults are overwritten by every constructor; offset_x keeps its 0 only for the
		/// first constructor.
		/// </summary>
		private int width = 48;
		private int height = 48;
		private int offset_y = 80;
		private int offset_x = 0;
		/// <summary>
		/// Builds cells without grid indices (their row and column stay -1) and leaves the flood
		/// lists unset. Boards built this way suit only PutColor, CheckFinishLevel and Draw.
		/// </summary>
		public Table(Microsoft.Xna.Framework.Graphics.Texture2D texture, int cellWidth, int cellHeight, int offset_y, int rows, int columns)
		{			
			spacer = texture;
			width = cellWidth;
			height = cellHeight;
			this.offset_y = offset_y;
			Cells = new TableCell[columns,rows];
			
			for(int i=0; i < Cells.GetLength(0); i++ ){
				for(int j = 0; j < Cells.GetLength(1); j++){
					// Next(6) yields 0 to 5, so any of the six colors, yellow included, can
					// appear.
					Cells[i,j] = new TableCell((TableCell.colors)randomNumber.Next(6), TableCell.state.virgin, width, height, offset_y);
				}
			}
			// Marks the starting corner; PutColor spreads from cells in this state.
			Cells[0,0].State = TableCell.state.used;
		}
		
		/// <summary>
		/// Same as the first constructor, but with a horizontal offset that is passed on to every
		/// cell.
		/// </summary>
		public Table(Microsoft.Xna.Framework.Graphics.Texture2D texture, int cellWidth, int cellHeight, int offset_x, int offset_y, int rows, int columns){
			spacer = texture;
			width = cellWidth;
			height = cellHeight;
			this.offset_y = offset_y;
			this.offset_x = offset_x;
			Cells = new TableCell[columns,rows];
			
			for(int i=0; i < Cells.GetLength(0); i++ ){
				for(int j = 0; j < Cells.GetLength(1); j++){
					Cells[i,j] = new TableCell((TableCell.colors)randomNumber.Next(6), TableCell.state.virgin, width, height, offset_x, offset_y);
				}
			}
			Cells[0,0].State = TableCell.state.used;
		}
		
		/// <summary>
		/// Builds the board that the list-based methods need: each cell stores its own column and
		/// row, a picture is laid over the board, and the flood lists are seeded from the corner.
		/// </summary>
		public Table(Microsoft.Xna.Framework.Graphics.Texture2D texture, int cellWidth, int cellHeight, int offset_x, int offset_y, int rows, int columns, int level){
			spacer = texture;
			width = cellWidth;
			height = cellHeight;
			this.offset_y = offset_y;
			this.offset_x = offset_x;
			Cells = new TableCell[columns,rows];
			
			for(int i=0; i < Cells.GetLength(0); i++ ){
				for(int j = 0; j < Cells.GetLength(1); j++){

					// Next(5) yields 0 to 4, so yellow is never picked at random; yellow cells
					// come only from the level picture.
					Cells[i,j] = new TableCell((TableCell.colors)randomNumber.Next(5), TableCell.state.virgin,i, j,  width, height, offset_x, offset_y);
				}
			}
			// The picture is drawn before the flood lists are seeded. Picture cells replace the
			// entries in Cells with new yellow TableCell objects, so the lists hold only cells
			// that are on the board.
			drawLevel(level);
			Cells[0,0].State = TableCell.state.used;
			CellsUsed = new List<TableCell>();
			BorderCellsUsed = new List<TableCell>();
			BorderCellsUsed.Add(Cells[0,0]);
			// Passing the corner's own color changes no colors. It does pull every connected cell
			// of that color into the region before play starts, so a corner with same-colored
			// neighbors begins as a larger region.
			myPutColor(Cells[0,0].Color);
		}
		
		/// <summary>
		/// Order matters: convertFileTo2DArray sets the image field, drawOnTable reads its size,
		/// and only then is the image disposed.
		/// </summary>
		private void drawLevel(int level){
			string file = findFileFromLevel(level);
			// level%100 falls outside 0 to 99 only for a negative level, which then gets no
			// picture.
			if(file != ""){
				byte[,] position = convertFileTo2DArray(file);
				drawOnTable(position);
				image.Dispose();
			}
		}

		/// <summary>
		/// Image pixel (x,y) maps to Cells[x,y], so the image may be no wider than the board's
		/// columns and no taller than its rows. Each pixel of value 255 gets a fresh yellow, virgin
		/// cell in place of the random one.
		/// </summary>
		private void drawOnTable(byte[,] position){
			for(int i=0; i < image.Size.Width; i++ ){
				for(int j = 0; j < image.Size.Height; j++){
					if(position[i,j] == byte.MaxValue)
						Cells[i,j] = new TableCell(TableCell.colors.yellow, TableCell.state.virgin,i, j,  width, height, offset_x, offset_y);
				}
			}
		}

		/// <summary>
		/// Uses the remainder by 100, so the pictures repeat every hundred levels: levels 5 and 105
		/// both give case 5.
		/// </summary>
		private string findFileFromLevel(int level){
			string file;
			
			switch(level%100){
				// SMALL FACES
				case 0: file = "Application/Content/LevelDraw/Small/alegre.png"; break;
				case 1: file = "Application/Content/LevelDraw/Small/triste.png"; break;
				case 2: file = "Application/Content/LevelDraw/Small/feliz.png"; break;
				case 3: file = "Application/Content/LevelDraw/Small/sorpresa.png"; break;
				case 4: file = "Application/Content/LevelDraw/Small/lengua.png"; break;
				case 5: file = "Application/Content/LevelDraw/Small/guinyo.png"; break;
				case 6: file = "Application/Content/LevelDraw/Small/lol.png"; break;
				case 7: file = "Application/Content/LevelDraw/Small/como.png"; break;
				case 8: file = "Application/Content/LevelDraw/Small/lol_2.png"; break;
				
				// SMALL HUMAN
				case 9: file = "Application/Content/LevelDraw/Small/human001.png"; break;
				case 10: file = "Application/Content/LevelDraw/Small/human002.png"; break;
				case 11: file = "Application/Content/LevelDraw/Small/human003.png"; break;
				case 12: file = "Application/Content/LevelDraw/Small/human004.png"; break;
				case 13: file = "Application/Content/LevelDraw/Small/human005.png"; break;
				case 14: file = "Application/Content/LevelDraw/Small/human006.png"; break;
				case 15: file = "Application/Content/LevelDraw/Small/human007.png"; break;
				case 16: file = "Application/Content/LevelDraw/Small/human008.png"; break;

				// SMALL PETS
				case 17: file = "Application/Content/LevelDraw/Small/cat.png"; break;
				case 18: file = "Application/Content/LevelDraw/Small/dog.png"; break;
				case 19: file = "Application/Content/LevelDraw/Small/bird.png"; break;
				
				// MEDIUM TEXT
				case 20: file = "Application/Content/LevelDraw/Medium/Text/I'm_a_Genius.png"; break;
				case 21: file = "Application/Content/LevelDraw/Medium/Text/Hello.png"; break;
				case 22: file = "Application/Content/LevelDraw/Medium/Text/Go_Go_Go.png"; break;
				case 23: file = "Application/Content/LevelDraw/Medium/Text/Cool.png"; break;
				case 24: file = "Application/Content/LevelDraw/Medium/Text/Lucky.png"; break;

				// MEDIUM OBJECTS
				case 25: file = "Application/Content/LevelDraw/Medium/Objects/camera.png"; break;
				case 26: file = "Application/Content/LevelDraw/Medium/Objects/videocamera.png"; break;
				case 27: file = "Application/Content/LevelDraw/Medium/Objects/television.png"; break;
				case 28: file = "Application/Content/LevelDraw/Medium/Objects/mobile.png"; break;
				case 29: file = "Application/Content/LevelDraw/Medium/Objects/hanger.png"; break;
				case 30: file = "Application/Content/LevelDraw/Medium/Objects/t_shirt.png"; break;
				case 31: file = "Application/Content/LevelDraw/Medium/Objects/scissors.png"; break;
				case 32: file = "Application/Content/LevelDraw/Medium/Objects/close.png"; break;
				case 33: file = "Application/Content/LevelDraw/Medium/Objects/key.png"; break;
				case 34: file = "Application/Content/LevelDraw/Medium/Objects/open.png"; break;
				
				// MEDIUM SPORTS
				case 35: file = "Application/Content/LevelDraw/Medium/Sports/rudby.png"; break;
				case 36: file = "Application/Content/LevelDraw/Medium/Sports/bola_billar.png"; break;
				case 37: file = "Application/Content/LevelDraw/Medium/Sports/billar.png"; break;
				case 38: file = "Application/Content/LevelDraw/Medium/Sports/pleno.png"; break;
				case 39: file = "Application/Content/LevelDraw/Medium/Sports/basquet.png"; break;
				case 40: file = "Application/Content/LevelDraw/Medium/Sports/consola.png"; break;

				// MEDIUM GAMES
				case 41: file = "Application/Content/LevelDraw/Medium/Games/yoshi.png"; break;
				case 42: file = "Application/Content/LevelDraw/Medium/Games/bolet.png"; break;
				case 43: file = "Application/Content/LevelDraw/Medium/Games/gosth.png"; break;
				case 44: file = "Application/Content/LevelDraw/Medium/Games/star.png"; break;
				case 45: file = "Application/Content/LevelDraw/Medium/Games/mart_attacks.png"; break;
				case 46: file = "Application/Content/LevelDraw/Medium/Games/PingPong.png"; break;
				case 47: file = "Application/Content/LevelDraw/Medium/Games/pacman.png"; break;
				case 48: file = "Application/Content/LevelDraw/Medium/Games/GameOver.png"; break;
				
				// MEDIUM FRUIT
				case 49: file = "Application/Content/LevelDraw/Medium/Fruit/poma.png"; break;
				case 50: file = "Application/Content/LevelDraw/Medium/Fruit/pera.png"; break;
				case 51: file = "Application/Content/LevelDraw/Medium/Fruit/cireres.png"; break;
				case 52: file = "Application/Content/LevelDraw/Medium/Fruit/platan.png"; break;
				case 53: file = "Application/Content/LevelDraw/Medium/Fruit/llimo.png"; break;
				case 54: file = "Application/Content/LevelDraw/Medium/Fruit/raim.png"; break;
				case 55: file = "Application/Content/LevelDraw/Medium/Fruit/sindria.png"; break;
				case 56: file = "Application/Content/LevelDraw/Medium/Fruit/pruna.png"; break;
				case 57: file = "Application/Content/LevelDraw/Medium/Fruit/calabaza.png"; break;
				case 58: file = "Application/Content/LevelDraw/Medium/Fruit/fruit.png"; break;
				case 59: file = "Application/Content/LevelDraw/Medium/Fruit/maduixa.png"; break;

				// BIG OTHERS
				case 60: file = "Application/Content/LevelDraw/Big/bike.png"; break;
				case 61: file = "Application/Content/LevelDraw/Big/facebook_like.png"; break;
				case 62: file = "Application/Content/LevelDraw/Big/faces.png"; break;
				case 63: file = "Application/Content/LevelDraw/Big/funtime.png"; break;
				case 64: file = "Application/Content/LevelDraw/Big/guy.png"; break;
				case 65: file = "Application/Content/LevelDraw/Big/I_love_pixel.png"; break;
				case 66: file = "Application/Content/LevelDraw/Big/keep_calm.png"; break;
				case 67: file = "Application/Content/LevelDraw/Big/music.png"; break;
				case 68: file = "Application/Content/LevelDraw/Big/ok.png"; break;
				case 69: file = "Application/Content/LevelDraw/Big/rock.png"; break;
				case 70: file = "Application/Content/LevelDraw/Big/rudolph.png"; break;
				case 71: file = "Application/Content/LevelDraw/Big/sand_clock.png"; break;
				case 72: file = "Application/Content/LevelDraw/Big/smile.png"; break;
				case 73: file = "Application/Content/LevelDraw/Big/space_invaders.png"; break;
				case 74: file = "Application/Content/LevelDraw/Big/twiter.png"; break;
				case 75: file = "Application/Content/LevelDraw/Big/victory.png"; break;
				case 76: file = "Application/Content/LevelDraw/Big/foots.png"; break;
				case 77: file = "Application/Content/LevelDraw/Big/yin_yang.png"; break;

				// BIG ANIMALS
				case 78: file = "Application/Content/LevelDraw/Big/cat.png"; break;
				case 79: file = "Application/Content/LevelDraw/Big/dog.png"; break;
				case 80: file = "Application/Content/LevelDraw/Big/butterfly.png"; break;
				case 81: file = "Application/Content/LevelDraw/Big/gorila.png"; break;
				case 82: file = "Application/Content/LevelDraw/Big/elephant.png"; break;
				case 83: file = "Application/Content/LevelDraw/Big/dolphi.png"; break;
				case 84: file = "Application/Content/LevelDraw/Big/dragon.png"; break;
				case 85: file = "Application/Content/LevelDraw/Big/horse.png"; break;
				case 86: file = "Application/Content/LevelDraw/Big/giraff.png"; break;
				case 87: file = "Application/Content/LevelDraw/Big/bat.png"; break;
				case 88: file = "Application/Content/LevelDraw/Big/lion.png"; break;
				case 89: file = "Application/Content/LevelDraw/Big/bull.png"; break;
				case 90: file = "Application/Content/LevelDraw/Big/monkey.png"; break;
				case 91: file = "Application/Content/LevelDraw/Big/pig.png"; break;
				case 92: file = "Application/Content/LevelDraw/Big/rabbit.png"; break;
				case 93: file = "Application/Content/LevelDraw/Big/ram.png"; break;
				case 94: file = "Application/Content/LevelDraw/Big/rat.png"; break;
				case 95: file = "Application/Content/LevelDraw/Big/rino.png"; break;
				case 96: file = "Application/Content/LevelDraw/Big/rooster.png"; break;
				case 97: file = "Application/Content/LevelDraw/Big/scab.png"; break;
				case 98: file = "Application/Content/LevelDraw/Big/snake.png"; break;
				case 99: file = "Application/Content/LevelDraw/Big/spider.png"; break;

				// NOT FOUND
				default: file = ""; break;
			}
			return file;
		}

		private byte[,] convertFileTo2DArray(string file){
			// The decoded Image is kept in the field so drawOnTable can read its size; drawLevel
			// disposes it afterwards.
			image = new Image(file);
			image.Decode();
			byte[] array = image.ToBuffer();
			// One byte is kept for every four bytes of the buffer: the fourth byte of each pixel.
			byte[] data = new byte[array.Length / 4];
			// With an empty buffer, data is also empty and the copy is skipped.
			if (array.Length > 0) {
				for (int i = 0; i < data.Length; i++) {
					data[i] = array[i * 4 + 3];
				}
			}
			byte[,] pos = new byte[image.Size.Width,image.Size.Height];
			for(int i= 0; i < image.Size.Width; i++){
				for(int j=0; j < image.Size.Height; j++){
					// The buffer is laid out row by row. For a 3-pixel-wide image, pixel (2,1) is
					// data[2 + 1*3] = data[5], which came from array[23].
					pos[i,j] = data[i + j*image.Size.Width];
				}
			}
			return pos;
		}
		
		/// <summary>
		/// Interior cells of the region, whose neighbors all share their color. Each cell is in at
		/// most one of the two lists.
		/// </summary>
		private List<TableCell> CellsUsed;
		/// <summary>
		/// Cells of the region that still touch another color. New cells join here first.
		/// </summary>
		private List<TableCell> BorderCellsUsed;
		/// <summary>
		/// The level is done once the two lists together hold every cell. For example, a 10 by 8
		/// board is done at 80, say 70 interior and 10 border cells. This depends on the lists
		/// being disjoint and free of duplicates.
		/// </summary>
		public bool myCheckFinishLevel(){
			return (Cells.GetLength(0)*Cells.GetLength(1) == CellsUsed.Count + BorderCellsUsed.Count);
		}
		
		private Image image;
		/// <summary>
		/// Scans the whole board and returns false as soon as a second distinct color is seen, so a
		/// one-color board is the only true result.
		/// </summary>
		public bool CheckFinishLevel(){
			List<TableCell.colors> ColorsUsed = new List<TableCell.colors>();
			for(int i=0; i < Cells.GetLength(0); i++ ){
				for(int j = 0; j < Cells.GetLength(1); j++){
					if(!ColorsUsed.Contains(Cells[i,j].Color)){
						ColorsUsed.Add(Cells[i,j].Color);
						if(ColorsUsed.Count > 1)
							return false;
					}
				}
			}
			// Only reached with at most one color seen, so this always returns true.
			if(ColorsUsed.Count > 1)
				return false;
			else return true;
		}
		
		/// <summary>
		/// Adds to the border list each same-colored neighbor of the given cell that is not yet in
		/// the region. List entries and Cells entries are the same objects, so a cell can be found
		/// by its stored indices.
		/// </summary>
		public void check_color_neighbors_cells(int col, int row){
			TableCell cell = Cells[col, row];
			List<TableCell> neighbors = find_neighbors(cell);
			for(int i = 0; i < neighbors.Count; i++){
				if(!BorderCellsUsed.Contains(neighbors[i]) && neighbors[i].Color == cell.Color){
					Cells[neighbors[i].getColumn(), neighbors[i].getRow()].State = TableCell.state.used;
					// Skips cells already in CellsUsed as well, which keeps the two lists
					// disjoint.
					if(!BorderCellsUsed.Contains(neighbors[i]) && !CellsUsed.Contains(neighbors[i]))
						BorderCellsUsed.Add(neighbors[i]);
				}
			}
		}
		
		/// <summary>
		/// Returns up to four neighbors in the order up, left, right, down, skipping those off the
		/// board. A corner gives 2, an edge cell 3 and an inner cell 4. Relies on the column and
		/// row stored by the third TableCell constructor.
		/// </summary>
		private List<TableCell> find_neighbors(TableCell cell){
			List<TableCell> neighbors = new List<TableCell>();
			if(cell.getRow()-1 >= 0){
				neighbors.Add(Cells[cell.getColumn(), cell.getRow()-1]);
			}
			if(cell.getColumn()-1 >= 0){
				neighbors.Add(Cells[cell.getColumn()-1, cell.getRow()]);
			}
			if(cell.getColumn()+1 < Cells.GetLength(0)){
				neighbors.Add(Cells[cell.getColumn()+1, cell.getRow()]);
			}
			if(cell.getRow()+1 < Cells.GetLength(1)){
				neighbors.Add(Cells[cell.getColumn(), cell.getRow()+1]);
			}
			return neighbors;
		}
		
		/// <summary>
		/// Recolors the region to the picked color and grows it by every cell now connected in that
		/// color.
		/// </summary>
		public void myPutColor(TableCell.colors color){
			// Count is read again on each pass, so cells appended during the loop are recolored
			// and expanded in the same call. The flood therefore reaches the whole connected
			// same-colored area, not just one ring of neighbors.
			for(int i=0; i < BorderCellsUsed.Count;i++){
				BorderCellsUsed[i].Color = color;
				int row = BorderCellsUsed[i].getRow();
				int column = BorderCellsUsed[i].getColumn();
				check_color_neighbors_cells(column,row);
			}
			// Interior cells only need the new color, because all their neighbors are already in
			// the region.
			for(int i=0; i < CellsUsed.Count;i++){
				CellsUsed[i].Color = color;
			}
			// Runs after all growth, so cells surrounded in this call are moved inward at once.
			checked_border();
		}
		
		/// <summary>
		/// Moves a border cell into CellsUsed once every neighbor has its color.
		/// </summary>
		private void checked_border(){
			for(int i=0; i < BorderCellsUsed.Count; i++){
				List<TableCell> neighbors = find_neighbors(BorderCellsUsed[i]);
				int count = 0;
				for(int j=0 ; j < neighbors.Count; j++){
					if(BorderCellsUsed[i].Color == neighbors[j].Color){
						count++;
					}
				}
				// A count equal to the neighbor count means all neighbors match. The corner [0,0]
				// needs both of its 2 neighbors; an inner cell needs all 4.
				if(neighbors.Count == count && !CellsUsed.Contains(BorderCellsUsed[i])){
					CellsUsed.Add(BorderCellsUsed[i]);
					BorderCellsUsed.Remove(BorderCellsUsed[i]);
				}
			}
		}
		
		/// <summary>
		/// Works with State instead of the lists, scanning columns left to right and each column
		/// top to bottom. A neighbor newly marked used further on in this order is recolored in the
		/// same call; one marked behind (up or left) is recolored on the next call.
		/// </summary>
		public void PutColor(TableCell.colors color){
			for(int i=0; i < Cells.GetLength(0); i++ ){
				for(int j = 0; j < Cells.GetLength(1); j++){
					if(Cells[i,j].State == TableCell.state.used){
						Cells[i,j].Color = color;
						if(j-1 >= 0 && Cells[i,j-1].Color == Cells[i,j].Color){
							Cells[i,j-1].State = TableCell.state.used;
						}
						if(i-1 >= 0 && Cells[i-1,j].Color == Cells[i,j].Color){
							Cells[i-1,j].State = TableCell.state.used;
						}
						if(i+1 < Cells.GetLength(0) && Cells[i+1,j].Color == Cells[i,j].Color){
							Cells[i+1,j].State = TableCell.state.used;
						}
						if(j+1 < Cells.GetLength(1) && Cells[i,j+1].Color == Cells[i,j].Color){
							Cells[i,j+1].State = TableCell.state.used;
						}
					}
				}
			}
		}
		public void Draw(ref Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch){
			for(int i=0; i < Cells.GetLength(0); i++ ){
				for(int j = 0; j < Cells.GetLength(1); j++){
					// The outer index is the column and the inner one the row, matching
					// TableCell.Draw's (row, column) parameters.
					Cells[i,j].Draw(ref spriteBatch, ref spacer , j , i );
				}
			}
		}
	}
	
	
	/// <summary>
	/// One board square with a color, a State flag and a rectangle whose size is fixed at
	/// construction and whose position is recomputed on every draw.
	/// </summary>
	public class TableCell
	{
		public enum state{
			virgin,
			used
		}
		public enum colors{
			blue = 0,
			red = 1,
			green = 2,
			violet = 3,
			orange = 4,
			yellow = 5
		}
		public colors Color;
		public state State;
		public Microsoft.Xna.Framework.Rectangle Rectangle;
		/// <summary>
		/// Stay -1 unless the third constructor is used, which also makes getColumn and getRow
		/// return -1.
		/// </summary>
		private int row = -1;
		private int column = -1;
		private int offset_y;
		private int offset_x;
		private int width;
		private int height;
		public TableCell(colors color, state state , int width, int height, int offset_y)
		{
			Color = color;
			State = state;
			this.offset_y = offset_y;
			this.offset_x = 0;
			this.width = width;
			this.height = height;
			Rectangle = new Microsoft.Xna.Framework.Rectangle(0, 0, width, height);
		}
		public TableCell(colors color, state state , int width, int height, int offset_x, int offset_y)
		{
			Color = color;
			State = state;
			this.offset_y = offset_y;
			this.offset_x = offset_x;
			this.width = width;
			this.height = height;
			Rectangle = new Microsoft.Xna.Framework.Rectangle(0, 0, width, height);
		}
		/// <summary>
		/// Note the parameter order: column comes before row.
		/// </summary>
		public TableCell(colors color, state state , int column ,int row ,int width, int height, int offset_x, int offset_y)
		{
			Color = color;
			State = state;
			this.row = row;
			this.column = column;
			this.offset_y = offset_y;
			this.offset_x = offset_x;
			this.width = width;
			this.height = height;
			Rectangle = new Microsoft.Xna.Framework.Rectangle(0, 0, width, height);
		}
		
		public int getColumn(){return column;}
		public int getRow() {return row;}
		
		/// <summary>
		/// Places the cell from its grid indices. For 48 by 48 cells with offset_x 0 and offset_y
		/// 80, column 2, row 3 is drawn at X = 96, Y = 144 + 80 = 224.
		/// </summary>
		public void Draw(ref Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, ref Microsoft.Xna.Framework.Graphics.Texture2D spacer, int row, int column){
			Rectangle.X = width * column + offset_x;
			Rectangle.Y = height * row + offset_y;
			// Tints the shared texture by color; each of the six enum values has its own case.
			switch(Color){
				case colors.blue: spriteBatch.Draw(spacer, Rectangle, new Microsoft.Xna.Framework.Color(0, 102, 153));break;
				case colors.green: spriteBatch.Draw(spacer, Rectangle, new Microsoft.Xna.Framework.Color(0, 102, 0));break;
				case colors.orange: spriteBatch.Draw(spacer, Rectangle, new Microsoft.Xna.Framework.Color(255, 102, 0));break;
				case colors.red: spriteBatch.Draw(spacer, Rectangle, new Microsoft.Xna.Framework.Color(175, 0, 15));break;
				case colors.violet: spriteBatch.Draw(spacer, Rectangle, new Microsoft.Xna.Framework.Color(102, 0, 102));break;
				case colors.yellow: spriteBatch.Draw(spacer, Rectangle, new Microsoft.Xna.Framework.Color(255, 204, 0));break;
			}
		}
	}
}
