/*
 * Plays one level of a colour puzzle on a Table grid. The constructor keeps the level and enables
 * tap gestures. LoadContent picks layout numbers for the detected resolution, loads textures and
 * calls InitLevel for grid size, piece size and move limit, then builds the buttons and the Table
 * from those values. Each colour button press adds one move and hands its colour to the table.
 * Update checks the table every frame and replaces this screen with LevelFinished, or with
 * GameOver once the moves run out, while the menu button opens a confirm dialog that takes all
 * input while shown.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using JalvoLor.ScreenManager;
using JalvoLor.UI;
using JalvoLor.Utils;

namespace XNAPixel
{
	public class PixelPage : GameScreen
	{
		private SpriteBatch spriteBatch;
		private SpriteFont hudTopFont;
		private Texture2D colorBlue;
		private Texture2D colorGreen;
		private Texture2D colorOrange;
		private Texture2D colorRed;
		private Texture2D colorViolet;
		private Texture2D colorYellow;
		private Texture2D alertDialog;
		private Texture2D texture_button_accept_on;
		private Texture2D texture_button_accept_off;
		private Texture2D texture_button_cancel_on;
		private Texture2D texture_button_cancel_off;
		private Texture2D texture_button_menu_on;
		private Texture2D texture_button_menu_off;
		private Button button_blue;
		private Button button_green;
		private Button button_orange;
		private Button button_red;
		private Button button_violet;
		private Button button_yellow;

		private Button button_accept_alert;
		private Button button_cancel_alert;
		private Button button_main_menu;

		/// <summary>
		/// While true, Update only feeds input to the dialog's accept and cancel buttons, so the
		/// colour and menu buttons ignore taps, and Draw layers the dialog on top.
		/// </summary>
		private bool showDialog = false;

		/// <summary>
		/// Replaced by findResolution in LoadContent; it picks the asset folder and, through
		/// calcPiecesSize, the piece size, so it has to be set before InitLevel runs.
		/// </summary>
		private string root = "960x544";

		//posicion del pixelpage
		private int posTable_X = 2;
		private int posTable_Y = 40;

		//posicion inicial de lso botones de pixelpage
		private int first_Button_X = 870;
		private int first_Button_Y = 45;
		private int button_Offset = 80;
		/// <summary>
		/// Set only in the three known resolution branches of LoadContent; for any other resolution
		/// they stay 0 and both dialog buttons sit at the top-left corner.
		/// </summary>
		private int first_ButtonAlert_X ;
		private int first_ButtonAlert_Y ;
		private int buttonAlert_Offset ;

		private Texture2D spacer;
		private Table table;

		private int level;
		private int totalMoves;
		private int maxMoves;

		private int piecesWidth;
		private int piecesHeight;

		//ROWS SON COLUMNAS
		private int rows;
		/// <summary>
		/// Grid size handed to the Table, set by InitLevel: 10 by 17 for the first tier, then 20 by
		/// 34 and 26 by 45 for later ones.
		/// </summary>
		private int columns;


		//FLAG PARA PARPADEO DE MOVIMIENTOS
		private bool flagColor = true;
		/// <summary>
		/// Red and alpha of the moves text when few moves remain. Each Draw call steps it by
		/// blinkSpeed: 0, 10 … 250, 260 flips flagColor, then 250 … 0 flips it back, so one full
		/// pulse takes 52 draws.
		/// </summary>
		private int blinkColor = 0;
		private int blinkSpeed = 10;

		/// <summary>
		/// Used only as the denominator of the LEVEL label.
		/// </summary>
		private int maxLevels = 500;

		public PixelPage (int level)
		{
			this.level = level;
			TouchPanel.EnabledGestures = GestureType.Tap;
		}

		public override void LoadContent ()
		{
			spriteBatch = new SpriteBatch (GraphicsDevice);

			Content.RootDirectory = "Content";

			// If the result matches none of the three branches below, the layout fields keep their
			// initial values, which match 960x544 except for the dialog ones.
			root = findResolution ();

			if ( root == "800x480" ) {
				//MARCO SUPERIOR CON LOS MOVIMIENTOS
				first_Button_X = 724;
				first_Button_Y = 45; 
					
				//SEPARACION ENTRE LOS COLORES
				button_Offset = 72;

				//POSICION DE INICIO DE LA MATRIZ
				posTable_X = 2;
				posTable_Y = 48;

				//ALERTA
				first_ButtonAlert_X = 140;
				first_ButtonAlert_Y  = 250;
				buttonAlert_Offset = 330;		

			} else if ( root == "960x544" ) {
				//MARCO SUPERIOR CON LOS MOVIMIENTOS
				first_Button_X = 870;
				first_Button_Y = 45; 
					
				//SEPARACION ENTRE LOS COLORES
				button_Offset = 80;

				//POSICION DE INICIO DE LA MATRIZ
				posTable_X = 2;
				posTable_Y = 40;

				//ALERTA
				first_ButtonAlert_X = 130;
				first_ButtonAlert_Y  = 270;
				buttonAlert_Offset = 370;
			}else if ( root == "1280x800" ) {
				//MARCO SUPERIOR CON LOS MOVIMIENTOS
				first_Button_X = 1155;
				first_Button_Y = 70;
					
				//SEPARACION ENTRE LOS COLORES
				button_Offset = 110;
					
				//POSICION DE INICIO DE LA MATRIZ
				posTable_X = 2;
				posTable_Y = 40;
					
				//ALERTA
				first_ButtonAlert_X = 130;
				first_ButtonAlert_Y  = 270;
				buttonAlert_Offset = 370;}


			colorBlue = Content.Load<Texture2D> (root + "/PixelPage/color_picker_blue");
			colorGreen = Content.Load<Texture2D> (root + "/PixelPage/color_picker_green");
			colorRed = Content.Load<Texture2D> (root + "/PixelPage/color_picker_red2");
			colorYellow = Content.Load<Texture2D> (root + "/PixelPage/color_picker_yellow");
			colorOrange = Content.Load<Texture2D> (root + "/PixelPage/color_picker_orange");
			colorViolet = Content.Load<Texture2D> (root + "/PixelPage/color_picker_violet");

			alertDialog = Content.Load<Texture2D> (root + "/Button/alert_dialog");

			texture_button_accept_on = Content.Load<Texture2D> (root + "/Button/accept_on");
			texture_button_accept_off = Content.Load<Texture2D> (root + "/Button/accept_off");

			texture_button_cancel_on = Content.Load<Texture2D> (root + "/Button/cancel_on");
			texture_button_cancel_off = Content.Load<Texture2D> (root + "/Button/cancel_off");
			texture_button_menu_on = Content.Load<Texture2D> (root + "/Button/menu_small_on");
			texture_button_menu_off = Content.Load<Texture2D> (root + "/Button/menu_small_off");


			// Must come before the Table is built, since the Table takes the piece size, grid size
			// and level that InitLevel sets.
			InitLevel (level);

			button_main_menu = new Button(texture_button_menu_off, texture_button_menu_on, new Rectangle (first_Button_X, 0, texture_button_menu_off.Width, texture_button_menu_off.Height), GraphicsDevice);

			// The six colour buttons stack down one column at first_Button_Y + i × button_Offset;
			// at 960x544 that gives y = 45, 125, 205, 285, 365, 445. The same texture serves as
			// both the on and off image.
			button_blue = new Button (colorBlue, colorBlue, new Rectangle (first_Button_X, first_Button_Y, colorBlue.Width, colorBlue.Height), GraphicsDevice);
			button_green = new Button (colorGreen, colorGreen, new Rectangle (first_Button_X, first_Button_Y + button_Offset, colorGreen.Width, colorGreen.Height), GraphicsDevice);
			button_red = new Button (colorRed, colorRed, new Rectangle (first_Button_X, first_Button_Y + 2 * button_Offset, colorRed.Width, colorRed.Height), GraphicsDevice);
			button_yellow = new Button (colorYellow, colorYellow, new Rectangle (first_Button_X, first_Button_Y + 3 * button_Offset, colorYellow.Width, colorYellow.Height), GraphicsDevice);
			button_orange = new Button (colorOrange, colorOrange, new Rectangle (first_Button_X, first_Button_Y + 4 * button_Offset, colorOrange.Width, colorOrange.Height), GraphicsDevice);
			button_violet = new Button (colorViolet, colorViolet, new Rectangle (first_Button_X, first_Button_Y + 5 * button_Offset, colorViolet.Width, colorViolet.Height), GraphicsDevice);

			button_accept_alert = new Button(texture_button_accept_off, texture_button_accept_on,  new Rectangle (first_ButtonAlert_X, first_ButtonAlert_Y, texture_button_accept_off.Width, texture_button_accept_off.Height), GraphicsDevice); 
			// Cancel sits buttonAlert_Offset to the right of accept on the same row: at 960x544
			// that gives x = 130 and 500, both at y = 270.
			button_cancel_alert = new Button(texture_button_cancel_off, texture_button_cancel_on,  new Rectangle (first_ButtonAlert_X + buttonAlert_Offset, first_ButtonAlert_Y, texture_button_cancel_off.Width, texture_button_cancel_off.Height), GraphicsDevice); 


			button_blue.Clicked += blueSquare_Clicked;
			button_green.Clicked += greenSquare_Clicked;
			button_red.Clicked += redSquare_Clicked;
			button_yellow.Clicked += yellowSquare_Clicked;
			button_orange.Clicked += orangeSquare_Clicked;
			button_violet.Clicked += violetSquare_Clicked;

			button_main_menu.Clicked += menuSquare_Clicked;

			button_accept_alert.Clicked += goBack;
			button_cancel_alert.Clicked += resume;
				
			hudTopFont = Content.Load<SpriteFont> ("Fonts/GamePlayHudFont");
			spacer = Content.Load<Texture2D> (root + "/PixelPage/spacer");
	

			table = new Table (spacer, piecesWidth, piecesHeight, posTable_X, posTable_Y, rows, columns, level);

			// Hands the top-left cell's colour to the table before play starts; totalMoves is
			// reset right after, so this call never counts as a move.
			table.PutColor (table.Cells [0, 0].Color);

			totalMoves = 0;

		}


		/// <summary>
		/// The back key skips the confirm dialog and returns straight to the main menu.
		/// </summary>
		public override bool AllowBack ()
		{

			ScreenManager.AddScreen (new MainPage ());
			ExitScreen ();
			return false;
		}

		public override void Unload ()
		{

			Content.Unload ();
		}

		public override void Draw (GameTime gameTime, SpriteBatch spriteBatch)
		{
			spriteBatch.DrawString (hudTopFont, string.Format ("LEVEL: {0}/{1}", level, maxLevels), new Vector2 (8, 2), Color.Green);

			// The colour follows the remaining moves: more than 15 is green, 11 to 15 is orange,
			// and 10 or fewer is blinking red. With maxMoves 30, 14 moves used leaves 16 (green),
			// 15 used leaves 15 (orange) and 20 used leaves 10 (blinking).
			if (maxMoves - totalMoves > 15) {
				spriteBatch.DrawString (hudTopFont, string.Format ("MOVES: {0}/{1}", totalMoves, maxMoves), new Vector2 (300, 2), Color.Green);
			} else if (maxMoves - totalMoves > 10) {
				spriteBatch.DrawString (hudTopFont, string.Format ("MOVES: {0}/{1}", totalMoves, maxMoves), new Vector2 (300, 2), Color.Orange);
			} else {
				if (flagColor) {
					blinkColor += blinkSpeed;
					if (blinkColor >= 255) {
						flagColor = false;
					}
				} else {
					blinkColor -= blinkSpeed;
					if (blinkColor <= 0) {
						flagColor = true;
					}
				}
				spriteBatch.DrawString (hudTopFont, string.Format ("MOVES: {0}/{1}", totalMoves, maxMoves), new Vector2 (300, 2), new Color (blinkColor, 0, 0, blinkColor));
			}

			table.Draw (ref spriteBatch);

			button_blue.Draw (spriteBatch);
			button_green.Draw (spriteBatch);
			button_red.Draw (spriteBatch);
			button_yellow.Draw (spriteBatch);
			button_orange.Draw (spriteBatch);
			button_violet.Draw (spriteBatch);
	
			button_main_menu.Draw (spriteBatch);

	
			table.Draw (ref spriteBatch);

			// Drawn last so it covers the board and buttons; the dialog image sits at a fixed 100,
			// 150 at every resolution.
			if (showDialog) {

				spriteBatch.Draw(alertDialog, new Vector2(100, 150), Color.White);
				button_accept_alert.Draw (spriteBatch);
				button_cancel_alert.Draw (spriteBatch);
			}
		}

		/// <summary>
		/// Hides the dialog, so the next Update routes input back to the game buttons.
		/// </summary>
		private void resume (object sender, EventArgs e)
		{
			showDialog = false;
		}

		/// <summary>
		/// Leaves the level for the main menu without showing the GameOver screen.
		/// </summary>
		private void goBack (object sender, EventArgs e)
		{
			ScreenManager.AddScreen (new MainPage ());
			ExitScreen ();
		}


		/// <summary>
		/// Opening the dialog costs no move.
		/// </summary>
		private void menuSquare_Clicked (object sender, EventArgs e)
		{
			showDialog = true;
		}

		private void blueSquare_Clicked (object sender, EventArgs e)
		{
			// Every colour press costs one move before the table is recoloured; the other five
			// colour handlers follow the same pattern.
			totalMoves++;
			table.myPutColor (TableCell.colors.blue);

		}

		private void redSquare_Clicked (object sender, EventArgs e)
		{
			totalMoves++;
			table.myPutColor (TableCell.colors.red);

		}

		private void greenSquare_Clicked (object sender, EventArgs e)
		{
			totalMoves++;
			table.myPutColor (TableCell.colors.green);

		}

		private void yellowSquare_Clicked (object sender, EventArgs e)
		{
			totalMoves++;
			table.myPutColor (TableCell.colors.yellow);

		}

		private void orangeSquare_Clicked (object sender, EventArgs e)
		{
			totalMoves++;
			table.myPutColor (TableCell.colors.orange);

		}

		private void violetSquare_Clicked (object sender, EventArgs e)
		{
			totalMoves++;
			table.myPutColor (TableCell.colors.violet);
		}

		public override void Update (GameTime gameTime)
		{
			if (showDialog) {
				button_accept_alert.Update (InputState);
				button_cancel_alert.Update (InputState);
			} else {
				button_blue.Update (InputState);
				button_green.Update (InputState);
				button_red.Update (InputState);
				button_yellow.Update (InputState);
				button_orange.Update (InputState);
				button_violet.Update (InputState);
				button_main_menu.Update (InputState);
			}



			// Completion is tested before the move limit, so a board finished on the last allowed
			// move still leads to LevelFinished. Otherwise, once totalMoves reaches maxMoves, the
			// screen is replaced and this one exits.
			if (table.myCheckFinishLevel ()) {
				ScreenManager.AddScreen (new LevelFinished (level, maxMoves, totalMoves));
				ExitScreen ();
			} else 
				if (totalMoves >= maxMoves) {
					if (table.myCheckFinishLevel())
					ScreenManager.AddScreen (new LevelFinished (level,maxMoves,totalMoves));	
					else ScreenManager.AddScreen (new GameOver(level));
					ExitScreen ();
				}


		}

		/// <summary>
		/// Piece size in pixels depends on root and on the level's place within its block of 100
		/// (levelNumber % 100): 0–19 is large, 20–59 medium and 60–99 small. Level 245 gives 45, so
		/// pieces are 25 by 25 at 960x544. An unknown root leaves the sizes unchanged.
		/// </summary>
		private void calcPiecesSize (int levelNumber)
		{
			int numberLevel = levelNumber % 100;

			if (numberLevel < 20) {

				if (root == "800x480") {
					piecesHeight = 42;
					piecesWidth = 42;
				} else if (root == "960x544") {
					piecesHeight = 50;
					piecesWidth = 50;
				} else if (root == "1280x800") {
					piecesHeight = 70;
					piecesWidth = 67;
				}

			} else if (numberLevel >= 20 && numberLevel < 60) {

				if (root == "800x480") {
					piecesHeight = 21;
					piecesWidth = 21;
				} else if (root == "960x544") {
					piecesHeight = 25;
					piecesWidth = 25;
				} else if (root == "1280x800") {
					piecesHeight = 35;
					piecesWidth = 33;
				}

			} else if (numberLevel >= 60) {

				if (root == "800x480") {
					piecesHeight = 16;
					piecesWidth = 16;
				} else if (root == "960x544") {
					piecesHeight = 19;
					piecesWidth = 19;
				} else if (root == "1280x800") {
					piecesHeight = 27;
					piecesWidth = 25;
				}

			}
		}

		private void InitLevel (int levelNumber)
		{
			level = levelNumber;
			totalMoves = 0;
			calcPiecesSize (levelNumber);
			// Level 245 gives numberLevel 45 and block 2, hence rows 20, columns 34 and maxMoves
			// 50 − 4 = 46. For numberLevel 0 to 3 the separate first if sets 30 and none of the
			// following branches match, so 30 stands; level 100 ends with 28.
			int numberLevel = levelNumber % 100;
			int block = levelNumber / 100;

			if (numberLevel <= 3) {
				rows = 10;
				columns = 17;
				//Tiene que tener la cantidad de pasos
				maxMoves = 30;

			}
			if (numberLevel > 3 && numberLevel <= 5) {
				rows = 10;
				columns = 17;
				//Tiene que tener la cantidad de pasos
				maxMoves = 25;
			} else if (numberLevel > 5 && numberLevel <= 10) {
				rows = 10;
				columns = 17;
				//Tiene que tener la cantidad de pasos
				maxMoves = 25;
			} else if (numberLevel > 10 && numberLevel < 20) {
				rows = 10;
				columns = 17;
				//Tiene que tener la cantidad de pasos
				maxMoves = 20;

			} else if (numberLevel >= 20 && numberLevel < 60) {

				rows = 20;
				columns = 34;
				//Tiene que tener la cantidad de pasos
				maxMoves = 50;

			} else if (numberLevel >= 60) {
				rows = 26;
				columns = 45;
				//Tiene que tener la cantidad de pasos
				maxMoves = 70;

			}

			// Each full block of 100 levels removes two moves, e.g. level 460 gets 70 − 8 = 62.
			maxMoves = maxMoves-(block*2);

		}

		//FIN LEVELS
	}
}
