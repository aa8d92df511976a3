/*
 * Main menu with four stacked buttons, a sound toggle and a confirmation dialog for resetting
 * progress. Progress comes from the shared Memory singleton. Play opens PixelPage at the
 * saved-level count, Choose Level opens SelectLevel only when something is saved, and accepting
 * the dialog resets Memory. While showDialog is set, Update passes input only to the dialog's
 * accept and cancel buttons, though the menu is still drawn beneath the dialog. Sound state lives
 * in AudioManager, and Update re-syncs the sound button's status from it every frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JalvoLor.ScreenManager;
using JalvoLor.UI;
using JalvoLor.Utils;
using Sce.PlayStation.Core.Audio;


namespace XNAPixel
{
    public class MainPage : GameScreen
    {
        private Texture2D dialog, texture_button_cancel_on, texture_button_cancel_off, texture_button_accept_on, texture_button_accept_off;

        private Sprite background;
        private SoundEffect tap;
        private MusicPlayer music;

        private Button buttonPlayGame, buttonChooseLevel, buttonInstructions,
                                  buttonResetProgress, soundButton, button_accept_alert, button_cancel_alert;


        /// <summary>
        /// These are the defaults that resolutions other than 1280x800 keep. The menu stack starts
        /// at y 170 and steps by 75, giving rows at 170, 245, 320 and 395.
        /// </summary>
        private int button_Sound_PosY = 45, button_Sound_PosX = 45, button_Offset = 75, initial_Button = 170;
        /// <summary>
        /// These fields are assigned only inside the resolution branches of LoadContent, and any
        /// other resolution leaves them at 0.
        /// </summary>
        private int first_ButtonAlert_X, first_ButtonAlert_Y, buttonAlert_Offset;

        /// <summary>
        /// The reset button sets this flag, and the accept or cancel button clears it. It decides
        /// both which buttons get input and whether the dialog is drawn.
        /// </summary>
        private bool showDialog = false;

        private Memory memo;
        /// <summary>
        /// This caches Memory's highest available level for SelectLevel. It is read in LoadContent
        /// and re-read after a reset, so a later Choose Level click sees the new value.
        /// </summary>
        private int last_level;

        public MainPage() : base()
        {
        }

        public override void LoadContent()
        {
            memo = Memory.GetSingleton();
            last_level = memo.get_Max_Level_Available();
            Content.RootDirectory = "Content";

            String resolution = findResolution();
            background = new Sprite(Content.Load<Texture2D>(resolution + "/Assets/background"), Vector2.Zero);

            Texture2D soundOn = Content.Load<Texture2D>(resolution + "/Button/music_on");
            Texture2D soundOff = Content.Load<Texture2D>(resolution + "/Button/music_off");
            Texture2D playGame_on = Content.Load<Texture2D>(resolution + "/Button/play_game_on");
            Texture2D instructions_on = Content.Load<Texture2D>(resolution + "/Button/instructions_on");

            Texture2D playGame_off = Content.Load<Texture2D>(resolution + "/Button/play_game_off");
            Texture2D instructions_off = Content.Load<Texture2D>(resolution + "/Button/instructions_off");

            Texture2D reset_Progress_off = Content.Load<Texture2D>(resolution + "/Button/reset_progress_off");
            Texture2D reset_Progress_on = Content.Load<Texture2D>(resolution + "/Button/reset_progress_on");

            Texture2D chooseLevel_off = Content.Load<Texture2D>(resolution + "/Button/choose_level_off");
            Texture2D chooseLevel_on = Content.Load<Texture2D>(resolution + "/Button/choose_level_on");

            texture_button_cancel_on = Content.Load<Texture2D>(resolution + "/Button/cancel_on");
            texture_button_cancel_off = Content.Load<Texture2D>(resolution + "/Button/cancel_off");

            dialog = Content.Load<Texture2D>(resolution + "/Button/reset_dialog");

            texture_button_accept_on = Content.Load<Texture2D>(resolution + "/Button/accept_on");   
            texture_button_accept_off = Content.Load<Texture2D>(resolution + "/Button/accept_off");   

            // The tap sound comes from GlobalContent, not this screen's Content, so Content.Unload
            // in Unload does not release it.
            tap = GlobalContent.Content.Load<SoundEffect>("Audio/tap");

            music = MusicPlayer.GetSingleton("/Application/Content/Audio/music.mp3");

            // For 800x480 the alert buttons land at (140, 250) and (470, 250). The other two
            // resolutions use (130, 270) and (500, 270), and only 1280x800 moves the sound button
            // to 75 and the menu stack to start at 400.
            if (resolution == "800x480")
            {
                button_Sound_PosY = 45;
                button_Sound_PosX = 45;
                first_ButtonAlert_X = 140;
                first_ButtonAlert_Y = 250;
                buttonAlert_Offset = 330;
            }
            else if (resolution == "960x544")
            {
                button_Sound_PosY = 45;
                button_Sound_PosX = 45;
                first_ButtonAlert_X = 130;
                first_ButtonAlert_Y = 270;
                buttonAlert_Offset = 370;
            }
            else if (resolution == "1280x800")
            {
                button_Sound_PosY = 75;
                button_Sound_PosX = 75;
                initial_Button = 400;
                first_ButtonAlert_X = 130;
                first_ButtonAlert_Y = 270;
                buttonAlert_Offset = 370;
            }
           
            soundButton = new Button(soundOn , soundOff,
            new Rectangle(button_Sound_PosX, button_Sound_PosY, soundOn.Width, soundOn.Height), GraphicsDevice);

            // Menu buttons are centred horizontally and stacked button_Offset (75) pixels apart,
            // starting at initial_Button.
            buttonPlayGame = new Button(playGame_off, playGame_on,
               new Rectangle((GraphicsDevice.Viewport.Width - playGame_on.Width) / 2, initial_Button,
                   playGame_on.Width, playGame_on.Height), GraphicsDevice);

            buttonChooseLevel = new Button(chooseLevel_off, chooseLevel_on,
               new Rectangle((GraphicsDevice.Viewport.Width - chooseLevel_off.Width) / 2, initial_Button + button_Offset,
                   chooseLevel_off.Width, chooseLevel_off.Height), GraphicsDevice);

            buttonInstructions = new Button(instructions_off, instructions_on,
                new Rectangle((GraphicsDevice.Viewport.Width - instructions_on.Width) / 2,
                    initial_Button + 2 * button_Offset, instructions_on.Width, instructions_on.Height), GraphicsDevice);

            buttonResetProgress = new Button(reset_Progress_off, reset_Progress_on,
                new Rectangle((GraphicsDevice.Viewport.Width - reset_Progress_off.Width) / 2,
                initial_Button + 3 * button_Offset, reset_Progress_off.Width, reset_Progress_off.Height), GraphicsDevice);

            button_accept_alert = new Button(this.texture_button_accept_off, this.texture_button_accept_on,
                new Rectangle(this.first_ButtonAlert_X,
                    this.first_ButtonAlert_Y, this.texture_button_accept_off.Width, this.texture_button_accept_off.Height), GraphicsDevice);
            

            button_cancel_alert = new Button(this.texture_button_cancel_off, this.texture_button_cancel_on,
                new Rectangle(this.first_ButtonAlert_X + this.buttonAlert_Offset,
                    this.first_ButtonAlert_Y, this.texture_button_cancel_off.Width, this.texture_button_cancel_off.Height), GraphicsDevice);

            this.soundButton.Clicked += this.soundButton_Clicked;
            this.buttonPlayGame.Clicked += this.buttonPlayGame_Clicked;
            this.buttonChooseLevel.Clicked += this.buttonChooseLevel_Clicked;
            this.buttonInstructions.Clicked += this.buttonInstructions_Clicked;
            this.buttonResetProgress.Clicked += this.buttonReset_Clicked;
            this.button_accept_alert.Clicked += this.reset;
            this.button_cancel_alert.Clicked += this.cancel;
        }

        public override void Update(GameTime gameTime)
        {
            // While the dialog is open, the menu buttons get no Update call, so they cannot fire
            // even though they stay visible.
            if (this.showDialog)
            {
                this.button_accept_alert.Update(this.InputState);
                this.button_cancel_alert.Update(this.InputState);
            }
            else
            {
                this.buttonPlayGame.Update(this.InputState);
                this.buttonInstructions.Update(this.InputState);
                this.buttonResetProgress.Update(this.InputState);
                this.soundButton.Update(ScreenManager.InputState);
                this.buttonChooseLevel.Update(this.InputState);
            }
            // Status is set after the buttons have updated, so any status change made by
            // soundButton.Update is overwritten each frame by the AudioManager state.
            if (AudioManager.Instance.SoundOn)
            {
                soundButton.Status = Button.ButtonStatus.Default;
            }
            else
            {
                soundButton.Status = Button.ButtonStatus.Focused;
            }
            // This runs every frame: whenever the player reports any status other than Playing,
            // stop is called again.
            if (music.getStatus() != BgmStatus.Playing)
            {
                music.stop();
            }

        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            background.Draw(spriteBatch);

            buttonPlayGame.Draw(spriteBatch);
            buttonChooseLevel.Draw(spriteBatch);
            buttonInstructions.Draw(spriteBatch);
            buttonResetProgress.Draw(spriteBatch);
            soundButton.Draw(spriteBatch);

            if (this.showDialog)
            {
                // The dialog is drawn after the menu so it covers it. Its position is a fixed
                // (100, 150) at every resolution, while the alert buttons use the per-resolution
                // offsets.
                spriteBatch.Draw(this.dialog, new Vector2(100, 150), Color.White);
                this.button_accept_alert.Draw(spriteBatch);
                this.button_cancel_alert.Draw(spriteBatch);
            }
        }

        /// <summary>
        /// Unlike the other screens, back here just exits and pushes no replacement screen.
        /// </summary>
        public override bool AllowBack()
        {
            ExitScreen();
            return false;
        }

        public override void Unload()
        {
            Content.Unload();
        }

        private void buttonChooseLevel_Clicked(object sender, System.EventArgs e)
        {
            // Nothing happens on a click until Memory reports at least one saved level.
            if(memo.get_Levels_Saved()!=0)
            { 
                ScreenManager.AddScreen(new SelectLevel(last_level, 0));
                this.ExitScreen();
            }
        }

        private void buttonInstructions_Clicked(object sender, System.EventArgs e)
        {
            ScreenManager.AddScreen(new Instructions());
            this.ExitScreen();
        }

        private void buttonPlayGame_Clicked(object sender, System.EventArgs e)
        {
            // The saved-level count is passed straight through as the level number to play.
            ScreenManager.AddScreen(new PixelPage(memo.get_Levels_Saved()));
            this.ExitScreen();
        }

        private void buttonReset_Clicked(object sender, System.EventArgs e)
        {
            this.showDialog = true;
        }

        private void cancel(object sender, System.EventArgs e)
        {
            this.showDialog = false;
        }

        private void reset(object sender, System.EventArgs e)
        {
            // last_level is refreshed right after the reset so it matches the cleared progress.
            memo.reset();
            last_level = memo.get_Max_Level_Available();
            this.showDialog = false;
        }

        private void soundButton_Clicked(object sender, System.EventArgs e)
        {
            // When switching off, the tap plays while SoundOn is still true, then sound and music
            // are turned off. Switching on plays no tap and restarts the music.
            if (AudioManager.Instance.SoundOn)
            {
                AudioManager.Instance.PlaySound(this.tap);
                AudioManager.Instance.SoundOn = false;
                music.stop();
            }
            else
            {
                AudioManager.Instance.SoundOn = true;
                music.play();
            }
        }
    }
}
