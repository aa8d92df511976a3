/*
 * Result screen shown after a level. The constructor turns the move counts into a 1–3 star rating
 * and stores it in the shared Memory singleton, so the score is recorded as soon as the screen is
 * created. LoadContent picks layout values from the resolution string. Draw renders the three star
 * slots, three buttons and a message chosen by the level number. The buttons replace this screen
 * with the next level, the same level or MainPage, and levels ending in 99 get a special message
 * drawn in a blinking colour.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalvoLor.ScreenManager;
using JalvoLor.UI;
using JalvoLor.Utils;

namespace XNAPixel
{
    public class LevelFinished : GameScreen
    {
        private const int MAX_STARS = 3;
        private Memory memo;
        private int level, numStars = 0;

        /// <summary>
        /// The blink state is advanced in Draw, so its speed follows the frame rate. flagColor is
        /// true while blinkColor rises. Stepping by blinkSpeed 5 takes 51 frames to go from 0 to
        /// 255, and the same number to return.
        /// </summary>
        private bool flagColor = true;
        private int blinkColor = 0;
        private int blinkSpeed = 5;
        private const int BUTTON_OFFSET = 75;
        /// <summary>
        /// This is the base y for the button rows. LoadContent shifts it to 250 on 800x480, keeps
        /// 300 on 960x544 and raises it to 490 on 1280x800.
        /// </summary>
        private int initial_Button = 300;
        private int marginText = 0;

        private string txtGood, lblLevel;
        private Sprite background;
        private SpriteFont hudTopFont;
        private Texture2D star_on, star_off;
        private float scale_star;
        /// <summary>
        /// Only the y value has an initialiser here, and LoadContent overwrites both values from
        /// the viewport before anything is drawn.
        /// </summary>
        private int init_pos_X_Star, init_pos_Y_Star = 200;

        private int margin_Star = 150;

        private Button buttonNextLevel, buttonAgainLevel, buttonMainMenu;

        public LevelFinished(int level, int max_moves, int moves_player) : base()
        {
            this.memo = Memory.GetSingleton();
            this.level = level;

            // The score is computed and saved here, before any content loads, so it is kept even
            // if the screen is never drawn.
            this.numStars = calc_num_stars(max_moves, moves_player);
            this.memo.addScore(this.level, this.numStars);
            this.lblLevel= "Level: "+level;
            this.txtGood = findTextGood(level);
        }
        
        public override void LoadContent()
        {
            Content.RootDirectory = "Content";

            String resolution = findResolution();

            // The star textures are loaded without the resolution prefix, so every resolution
            // shares them, and scale_star sets their drawn size.
            star_on = Content.Load<Texture2D>("Assets/star");
            star_off = Content.Load<Texture2D>("Assets/star_off");

            // Any resolution string other than these three leaves the field initialisers in place:
            // marginText 0, initial_Button 300 and scale_star 0.
            if (resolution == "800x480")
            {
                marginText -= 15;
                initial_Button -= 50;
                scale_star = 1.2f;
            }
            else if (resolution == "960x544")
            {
                marginText = 0;
                scale_star = 1.5f;
            }
            else if (resolution == "1280x800")
            {
                marginText = 100;
                initial_Button += 190;
                scale_star = 2.0f;
            }

            // On an 800-wide view with a 64-pixel star, x starts at 400 - 96 - 150 = 154. Draw
            // then puts the slots at 154, 368 and 582.
            init_pos_X_Star = GraphicsDevice.Viewport.Width / 2 - 3 * star_on.Width / 2 - margin_Star;
            init_pos_Y_Star = GraphicsDevice.Viewport.Height / 2;
            background = new Sprite(Content.Load<Texture2D>(resolution + "/Assets/level_done"), Vector2.Zero);

            Texture2D nextLevel = Content.Load<Texture2D>(resolution + "/Button/next_level_on");
            Texture2D goBack = Content.Load<Texture2D>(resolution + "/Button/go_back_on");
            Texture2D playAgain = Content.Load<Texture2D>(resolution + "/Button/play_again_on");

            Texture2D nextLevel_off = Content.Load<Texture2D>(resolution + "/Button/next_level_off");
            Texture2D goBack_off = Content.Load<Texture2D>(resolution + "/Button/go_back_off");
            Texture2D playAgain_off = Content.Load<Texture2D>(resolution + "/Button/play_again_off");

            // The Next and Again buttons sit on one row, each moved 5/8 of its width from the
            // centred position. With a 960-wide view and 200-pixel buttons, Again spans 255 to 455
            // and Next spans 505 to 705, leaving a 50-pixel gap.
            this.buttonNextLevel = new Button(nextLevel_off, nextLevel,
                        new Rectangle((GraphicsDevice.Viewport.Width - nextLevel.Width) / 2 + 5 * nextLevel.Width / 8,
                            initial_Button + BUTTON_OFFSET, nextLevel.Width, nextLevel.Height), GraphicsDevice);

            this.buttonAgainLevel = new Button(playAgain_off, playAgain,
                    new Rectangle((GraphicsDevice.Viewport.Width - playAgain.Width) / 2 - 5 * playAgain.Width / 8,
                            initial_Button + BUTTON_OFFSET, playAgain.Width, playAgain.Height), GraphicsDevice);

            // Main menu goes below that pair, 150 pixels under initial_Button against 75 for the
            // row above.
            this.buttonMainMenu = new Button(goBack_off, goBack, new Rectangle((GraphicsDevice.Viewport.Width - goBack.Width) / 2, initial_Button + 150,
                        goBack.Width, goBack.Height), GraphicsDevice);

            this.buttonAgainLevel.Clicked += this.buttonAgainLevel_Clicked;
            this.buttonNextLevel.Clicked += this.buttonNextLevel_Clicked;
            this.buttonMainMenu.Clicked += this.buttonGoBack_Clicked;

            hudTopFont = Content.Load<SpriteFont>("Fonts/GamePlayHudFont");
            
        }

        /// <summary>
        /// The rating comes from the moves left over. A difference of exactly 0 gives 1 star and
        /// any difference below 10 gives 2. A negative difference also gives 2. For example, max 20
        /// and player 15 gives a difference of 5 and 2 stars, while max 30 and player 15 gives 15
        /// and 3 stars.
        /// </summary>
        private int calc_num_stars(int max_moves, int moves_player)
        {
            if(max_moves-moves_player==0)return 1;
            if (max_moves - moves_player < 10) return 2;
            return 3;
        }

        public override void Update(GameTime gameTime)
        {
            this.buttonNextLevel.Update(this.InputState);
            this.buttonMainMenu.Update(this.InputState);
            this.buttonAgainLevel.Update(this.InputState);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            this.background.Draw(spriteBatch);

            // The loop always draws three slots: filled stars up to numStars, then empty ones.
            for (int i = 0; i < MAX_STARS; i++)
            {
                // Slot spacing uses the unscaled star width plus margin_Star, while each star is
                // drawn at scale_star.
                if (this.numStars > i)
                    spriteBatch.Draw(star_on, new Vector2(init_pos_X_Star + i * (margin_Star + star_on.Width), init_pos_Y_Star),
                        null, Color.White, 0f, Vector2.Zero, scale_star, SpriteEffects.None, 0f);
                else
                    spriteBatch.Draw(star_off, new Vector2(init_pos_X_Star + i * (margin_Star + star_on.Width), init_pos_Y_Star), 
                        null, Color.White, 0f, Vector2.Zero, scale_star, SpriteEffects.None, 0f);
            }

            this.buttonAgainLevel.Draw(spriteBatch);
            this.buttonNextLevel.Draw(spriteBatch);
            this.buttonMainMenu.Draw(spriteBatch);

            // This matches levels 99, 199 and so on, the same test findTextGood uses to swap in
            // the congratulation text.
            if (level % 100 == 99)
            {
                if (flagColor)
                {
                    blinkColor += blinkSpeed;
                    if (blinkColor >= 255) flagColor = false;
                }
                else
                {
                    blinkColor -= blinkSpeed;
                    if (blinkColor <= 0) flagColor = true;
                }
                // Red and green stay at 255 while blue follows blinkColor, so the text fades
                // between yellow at 0 and white at 255.
                spriteBatch.DrawString(hudTopFont, this.txtGood, new Vector2(15, 150 + marginText), new Color(255, 255, blinkColor, 255));
            }
            else { 
                spriteBatch.DrawString(hudTopFont, this.txtGood, new Vector2(15, 150 + marginText), Color.White); 
            }
            spriteBatch.DrawString(hudTopFont, this.lblLevel, new Vector2(GraphicsDevice.Viewport.Width / 2 - 50, 100), Color.White);
        }

        public override bool AllowBack()
        {
            ScreenManager.AddScreen(new MainPage());
            ExitScreen();
            return false;
        }

        public override void Unload()
        {
            Content.Unload();
        }
        private void buttonNextLevel_Clicked(object sender, System.EventArgs e)
        {
            // The next level number is level + 1, with no upper bound checked here.
            ScreenManager.AddScreen(new PixelPage(this.level + 1));
            this.ExitScreen();
        }
        private void buttonAgainLevel_Clicked(object sender, System.EventArgs e)
        {
            ScreenManager.AddScreen(new PixelPage(this.level));
            this.ExitScreen();
        }

        private void buttonGoBack_Clicked(object sender, System.EventArgs e)
        {
            ScreenManager.AddScreen(new MainPage());
            this.ExitScreen();
        }

        /// <summary>
        /// The message is picked by the last digit of the level, so levels 3, 13 and 23 share a
        /// text. A negative level gives a negative remainder and falls to the empty default.
        /// </summary>
        private String findTextGood(int level)
        {
            String good;
            switch (level%10)
            {
                case 0: good = "Great! You did it or it was lucky"; break;
                case 1: good = "Very good! You are moving forward,\nbut be careful, the next levels will be more hard"; break;
                case 2: good = "Keep doing it! You have an excellent progress!"; break;
                case 3: good = "Yeah! You rock! Another successful level!"; break;
                case 4: good = "Well... it was not so hard right?"; break;
                case 5: good = "That one was good! Keep doing it this way!"; break;
                case 6: good = "Yeah! You are a clever dude!"; break;
                case 7: good = "Ok, now it's becoming more hard... keep focused!"; break;
                case 8: good = "You rule! Keep playing this way!"; break;
                case 9: good = "It hasa been easy... \nnow the levels will be more difficult!"; break;

                default: good = ""; break;
            }

            // Levels ending in 99 override the digit-based text chosen above.
            if (level % 100 == 99)
            {
                good = "CONGRATULATIONS!!! But..\nCan you repeat it without 2 movements?";
            }

            return good;
        }
    }
}
