/*
 * Shows a paged 5x5 grid of level buttons, reading the highest saved level and per-level star
 * scores from the Memory singleton. LoadContent loads the textures, builds the arrow and home
 * buttons, and then fills the grid. Open levels launch a PixelPage for their level, while locked
 * cells are grey and inert. Changing page adds a fresh SelectLevel for the new page and exits this
 * one, so each page is built from scratch. Update and Draw walk all 25 cells, so
 * draw_matrix_levels must have filled every cell before either runs.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JalvoLor.ScreenManager;
using JalvoLor.Utils;
using JalvoLor.UI;

namespace XNAPixel {
    public class SelectLevel : GameScreen {
        private const int max_row_buttons = 5;
        private const int max_col_buttons = 5;
        private int initPosX = 3;
        private int initPosY = 4;
        private int button_Offset_X = 10;
        private int button_Offset_Y = 20;
        Memory memo;
        int max_level_enable;
        int page;
        Button button_arrow_left;
        Button button_arrow_right;
        Sprite background;
        Button buttonHome;
        /// <summary>
        /// The first index is the column x and the second is the row y. Every cell is assigned in
        /// draw_matrix_levels, and Update and Draw assume none is null.
        /// </summary>
        Button[,] buttons_levels = new LevelButton[max_row_buttons, max_col_buttons];
        SpriteFont hudTopFont;
        Texture2D[] level_button_stars_on;
        Texture2D[] level_button_stars_off;
        Texture2D level_button_on;
        Texture2D level_button_off;

        public SelectLevel(int level, int page) {
            memo = Memory.GetSingleton();
            max_level_enable = memo.get_Max_Level_Available();
            this.page = page;
            // There are MAX_SCORE + 1 slots, one per star count from 0 to 3. This matches the
            // values get_Score_Level can return for a saved level.
            level_button_stars_on = new Texture2D[Memory.MAX_SCORE + 1];
            level_button_stars_off = new Texture2D[Memory.MAX_SCORE + 1];
        }

        public override void LoadContent() {
            Content.RootDirectory = "Content";
            string prefix = findResolution();

            background = new Sprite(Content.Load<Texture2D>(prefix + "/Assets/background"), Vector2.Zero);
            Texture2D buttonHomeTouchOverlay = Content.Load<Texture2D>(prefix + "/Button/menu_small_on");
            Texture2D buttonHomeTexture = Content.Load<Texture2D>(prefix + "/Button/menu_small_off");

            hudTopFont = Content.Load<SpriteFont>("Fonts/GamePlayHudFont");

            Texture2D left_arrow_on = Content.Load<Texture2D>("SelectLevel/left_arrow_on");
            Texture2D left_arrow_off = Content.Load<Texture2D>("SelectLevel/left_arrow_off");
            Texture2D right_arrow_on = Content.Load<Texture2D>("SelectLevel/right_arrow_on");
            Texture2D right_arrow_off = Content.Load<Texture2D>("SelectLevel/right_arrow_off");
            level_button_on = Content.Load<Texture2D>("SelectLevel/level_button_on");
            level_button_off = Content.Load<Texture2D>("SelectLevel/level_button_off");

            // The loop loads level_button0_on/off through level_button3_on/off, indexed by star
            // count.
            for (int i = 0; i < level_button_stars_on.Length; ++i) {
                level_button_stars_on[i] = Content.Load<Texture2D>("SelectLevel/level_button" + i + "_on");
                level_button_stars_off[i] = Content.Load<Texture2D>("SelectLevel/level_button" + i + "_off");
            }

            // The left arrow sits two widths in from the left edge and the right arrow three
            // widths in from the right edge, both flush with the bottom of the viewport.
            button_arrow_left = new Button(left_arrow_off, left_arrow_on, new Rectangle(2 * left_arrow_off.Width, GraphicsDevice.Viewport.Height - left_arrow_off.Height,
                                                             left_arrow_off.Width, left_arrow_off.Height), GraphicsDevice);
            button_arrow_right = new Button(right_arrow_off, right_arrow_on, new Rectangle(GraphicsDevice.Viewport.Width - 3 * right_arrow_off.Width,
                                                             GraphicsDevice.Viewport.Height - right_arrow_off.Height, right_arrow_off.Width, right_arrow_off.Height), GraphicsDevice);
            // The right arrow only gets a handler when the next page's first level is open
            // (up to max_level_enable + 1), e.g. page 0 needs max_level_enable of 24 or more;
            // Draw repeats the same test to hide it.
            if (max_level_enable + 1 >= (max_row_buttons * max_col_buttons) * (page + 1))
                button_arrow_right.Clicked += nextPage;
            // The left arrow is only wired on pages after the first, and Draw uses the same test
            // to hide it on page 0.
            if (page != 0)
                button_arrow_left.Clicked += previousPage;
            buttonHome = new Button(buttonHomeTexture, buttonHomeTouchOverlay, new Rectangle(GraphicsDevice.Viewport.Width - (buttonHomeTouchOverlay.Width * 2), 45, buttonHomeTouchOverlay.Width, buttonHomeTouchOverlay.Height), GraphicsDevice);
            buttonHome.Clicked += buttonHome_Clicked;

            draw_matrix_levels();
        }

        private void draw_matrix_levels() {
            // This centres the grid on the viewport. Example: viewport width 960 and button width
            // 100 give 480 - (20 + 500 / 2) = 210.
            initPosX = GraphicsDevice.Viewport.Width / 2 - (2 * button_Offset_X + (max_row_buttons * (level_button_off.Width) / 2));
            initPosY = GraphicsDevice.Viewport.Height / 2 - (2 * button_Offset_Y + (max_col_buttons * (level_button_off.Height) / 2));

            // This is the first level number on this page, for example 25 for page 1.
            int LEVEL = (max_row_buttons * max_col_buttons) * page;
            // The bound is one past the highest saved level, so the next unplayed level is also
            // open. Example: with max_level_enable of 3, levels 0 to 4 are clickable and 5 to 24
            // are grey.
            int MAX_LEVELS = max_level_enable + 1;

            for (int y = 0; y < max_col_buttons; ++y) {
                for (int x = 0; x < max_row_buttons; ++x) {
                    // Cells step by button width plus button_Offset_X horizontally and by height
                    // plus button_Offset_Y vertically. This label position adds a third of a width
                    // on the x axis.
                    Vector2 position = new Vector2(
                                            initPosX + (x * (button_Offset_X + level_button_off.Width)) + ((level_button_off.Width / 3)),
                                            initPosY + (y * (button_Offset_Y + level_button_off.Height)));
                    
                    if (LEVEL <= MAX_LEVELS) {
                        //TEXTURAS ESTÁ AQUI!
                        buttons_levels[x, y] = find_Button(LEVEL, x, y, position);
                        // The handler reads the level from the sender rather than from LEVEL.
                        // LEVEL is a single variable shared by every closure and keeps increasing,
                        // so capturing it would give every button the final value.
                        buttons_levels[x, y].Clicked += (sender, e) => {
                            ScreenManager.AddScreen(new PixelPage(((LevelButton)sender).level));
                            ExitScreen();
                        };
                    } else {
                        // A locked cell has level -1, the same off texture for both states, grey
                        // text in both states and no Clicked handler, so touching it does nothing.
                        buttons_levels[x, y] = new LevelButton(-1, level_button_off, level_button_off,
                                                                new Rectangle(initPosX + (x * (button_Offset_X + level_button_off.Width)),
                                                                              initPosY + (y * (button_Offset_Y + level_button_off.Height)),
                                                                               level_button_off.Width, level_button_off.Height), hudTopFont,
                                                                LEVEL.ToString(), Color.Gray, Color.Gray, position, GraphicsDevice);

                    }
                    // x is the inner loop, so numbers run left to right and then move down a row.
                    LEVEL++;
                }
            }
        }

        private void buttonHome_Clicked(object sender, EventArgs e) {
            ScreenManager.AddScreen(new MainPage());
            ExitScreen();
        }

        /// <summary>
        /// A saved score from 0 to 3 picks the matching star textures and their size. A result of
        /// -1 means the level has no saved score, so the plain textures are used instead.
        /// </summary>
        private LevelButton find_Button(int level, int x, int y, Vector2 position){
            int result = memo.get_Score_Level(level);
            if (result != -1) {
                Rectangle rect = new Rectangle(initPosX + (x * (button_Offset_X + level_button_stars_off[result].Width)),
                                   initPosY + (y * (button_Offset_Y + level_button_stars_off[result].Height)),
                                   level_button_stars_off[result].Width, level_button_stars_off[result].Height);
                return new LevelButton(level, level_button_stars_off[result], level_button_stars_on[result], rect, hudTopFont,
                                                            level.ToString(), Color.White, Color.Black, position, GraphicsDevice);
            } else {
                Rectangle rect = new Rectangle(initPosX + (x * (button_Offset_X + level_button_off.Width)),
                                               initPosY + (y * (button_Offset_Y + level_button_off.Height)),
                                               level_button_off.Width, level_button_off.Height);
                return new LevelButton(level, level_button_off, level_button_on, rect, hudTopFont,
                                                            level.ToString(), Color.White, Color.Black, position, GraphicsDevice);
            }
        }

        public override void Update(GameTime gameTime){
            button_arrow_left.Update(InputState);
            button_arrow_right.Update(InputState);
            buttonHome.Update(InputState);

            for (int y = 0; y < max_col_buttons; ++y) {
                for (int x = 0; x < max_row_buttons; ++x) {
                    buttons_levels[x,y].Update(InputState);
                }
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch){
            background.Draw(spriteBatch);
            buttonHome.Draw(spriteBatch);

            // The right arrow is shown only under the same condition that gave it a handler in
            // LoadContent.
            if (max_level_enable + 1 >= (max_row_buttons * max_col_buttons) * (page + 1))
                button_arrow_right.Draw(spriteBatch);
            if (page != 0)
                button_arrow_left.Draw(spriteBatch);
            for (int y = 0; y < max_col_buttons; ++y) {
                for (int x = 0; x < max_row_buttons; ++x) {
                    buttons_levels[x, y].Draw(spriteBatch);
                }
            }
        }

        private void nextPage(object sender, System.EventArgs e) {
            // The new screen calls Memory.GetSingleton again, so it reads the current highest
            // saved level rather than this screen's copy.
            ScreenManager.AddScreen(new SelectLevel(max_level_enable, page + 1));
            ExitScreen();
        }

        private void previousPage(object sender, System.EventArgs e) {
            ScreenManager.AddScreen(new SelectLevel(max_level_enable, page - 1));
            ExitScreen();
        }

        /// <summary>
        /// The back action behaves like the home button.
        /// </summary>
        public override bool AllowBack(){
            ScreenManager.AddScreen(new MainPage());
            ExitScreen();
            return false;
        }

        public override void Unload(){
            // Unloading through this screen's ContentManager disposes every texture and font it
            // loaded, including those held by the buttons, so none of them may be drawn
            // afterwards.
            Content.Unload();
        }
    }
}
