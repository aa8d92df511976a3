/*
 * Keeps an ordered stack of game screens in which the last one added is the topmost, and drives
 * them every frame. Update reads input, then updates the screens and lets them handle input from
 * top to bottom. Draw renders them from bottom to top into an off-screen target and then copies
 * that target, rotated, to the back buffer. Adding a screen loads it and switches touch gestures
 * to its set, and removing one unloads it and restores the gestures of the new top. The
 * constructor stores the service provider in a static field that every screen's content manager
 * reads.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using System.Diagnostics;
using JalvoLor.Utils;

namespace JalvoLor.ScreenManager
{
    public class ScreenManager
    {
        private GraphicsDevice graphics;
        private RenderTarget2D rt;
        private SpriteBatch spriteBatch;
        private InputState inputState;
        /// <summary>
        /// Ordered bottom to top; the last entry is the active screen.
        /// </summary>
        private List<GameScreen> screens = new List<GameScreen>();
        /// <summary>
        /// Scratch copy reused by Update and BackButtonPressed so that screens can add or remove
        /// screens while the stack is being walked.
        /// </summary>
        private List<GameScreen> tempScreensList = new List<GameScreen>();
        private bool isInitialized;
        private bool traceEnabled;
        private bool traceFPSEnabled;
        private float image_rotation = 0;
        private FrameRateCounter fps;
        /// <summary>
        /// Static, so GameScreen constructors see the provider of the most recently constructed
        /// manager.
        /// </summary>
        private static IServiceProvider services;
        private bool renderSilverlight;

        public bool RenderSilverlight
        {
            get { return renderSilverlight; }
            set { renderSilverlight = value; }
        }

        public float ScreenRotation
        {
            set { image_rotation = value; }
        }

        public GraphicsDevice Graphics
        {
            get { return graphics; }
        }

        public bool TraceEnabled
        {
            get { return traceEnabled; }
            set { traceEnabled = value; }
        }

        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }

        public InputState InputState
        {
            get { return inputState; }
        }

        public static IServiceProvider Services
        {
            get { return services; }
        }

        public void InitSpriteBatch()
        {
            spriteBatch = new SpriteBatch(graphics);
            // The render target takes the first size in GraphicsContext.ScreenSizes, so every
            // screen is drawn at that resolution before Draw copies it to the back buffer.
            rt = new RenderTarget2D(graphics, Sce.PlayStation.Core.Graphics.GraphicsContext.ScreenSizes[0].Width, Sce.PlayStation.Core.Graphics.GraphicsContext.ScreenSizes[0].Height, false, SurfaceFormat.Color, DepthFormat.None);//fix en lugar de depthformat.Depth16
            fps = new FrameRateCounter(services, graphics);
        }

        public ScreenManager(GraphicsDevice graphics, IServiceProvider serviceProvider)
        {
            services = serviceProvider;
            GlobalContent.Content = new ContentManager(services, "Content");
            // AddScreen and RemoveScreen later replace this with the gestures of the top screen.
            TouchPanel.EnabledGestures = GestureType.Tap | GestureType.HorizontalDrag;
            this.graphics = graphics;
            inputState = new InputState();
            isInitialized = true;
            // Must follow the graphics assignment above, since the sprite batch, the render target
            // and the frame counter are all built on that device.
            InitSpriteBatch();
            AudioManager.Instance.SoundOn = true;  
        }

        public void UnloadContent()
        {
            foreach (var screen in screens)
            {
                // Screens are unloaded but stay in the list.
                screen.Unload();
            }

            // Forces a full collection right after the screens release their resources.
            GC.Collect();
        }

        /// <summary>
        /// Asks each screen, from the top down, whether back navigation is allowed; the first that
        /// returns false sets cancelGoBack and ends the walk, and with no screens the result stays
        /// false.
        /// </summary>
        public void BackButtonPressed(out bool cancelGoBack)
        {
            cancelGoBack = false;
            tempScreensList.Clear();
            foreach (var screen in screens)
            {
                tempScreensList.Add(screen);
            }

            while (tempScreensList.Count > 0)
            {
                var screen = tempScreensList[tempScreensList.Count - 1];
                tempScreensList.RemoveAt(tempScreensList.Count - 1);
                if (!screen.AllowBack())
                {
                    cancelGoBack = true;
                    return;
                }
            }
        }

        public void Update(GameTime gameTime)
        {
            inputState.Update();

            // Four or more simultaneous touches switch the frame rate counter on; nothing in this
            // class switches it off again.
            if (inputState.TouchState.Count >= 4)
            {
                traceFPSEnabled = true;
            }

            tempScreensList.Clear();

            foreach (var screen in screens)
            {
                tempScreensList.Add(screen);
            }

            // Walking the copy from its end visits the topmost screen first; because RemoveScreen
            // also removes from this copy, a screen removed during the pass is not updated
            // afterwards.
            while (tempScreensList.Count > 0)
            {
                var screen = tempScreensList[tempScreensList.Count - 1];
                tempScreensList.RemoveAt(tempScreensList.Count - 1);

                screen.Update(gameTime);
                screen.HandleInput(gameTime);

            }

            if (traceEnabled)
            {
                TraceScreens();
            }
            if (traceFPSEnabled)
            {
                fps.Update(gameTime);
            }
            AudioManager.Instance.Update();
        }

        private void TraceScreens()
        {
            List<string> screenNames = new List<string>();
            foreach (GameScreen screen in screens)
            {
                screenNames.Add(screen.GetType().Name);
            }

            Debug.WriteLine(string.Join(", ", screenNames.ToArray()));
        }

        public void Draw(GameTime gameTime)
        {
            // All screens are drawn bottom to top into rt within one deferred, non-premultiplied
            // batch, so later screens cover earlier ones.
            graphics.SetRenderTarget(rt);

            graphics.Clear(Color.Black);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            foreach (var screen in screens)
            {
                screen.Draw(gameTime, spriteBatch);
            }
            if (traceFPSEnabled)
            {
                fps.Draw(spriteBatch);
            }
            spriteBatch.End();

            // Switches back to the back buffer before rt is used as a texture.
            graphics.SetRenderTarget(null);

            spriteBatch.Begin();
            // The target is drawn around the viewport centre, so image_rotation (in radians) turns
            // it about the middle of the screen.
            spriteBatch.Draw(rt, new Vector2(graphics.Viewport.Width / 2, graphics.Viewport.Height / 2), null, Color.White, image_rotation, new Vector2(graphics.Viewport.Width / 2, graphics.Viewport.Height / 2), 1f, SpriteEffects.None, 0);
            spriteBatch.End();
        }

        public void AddScreen(GameScreen screen)
        {
            // The manager is assigned before LoadContent so the screen can already reach
            // GraphicsDevice and InputState while loading.
            screen.ScreenManager = this;
            screen.LoadContent();
            screens.Add(screen);
            TouchPanel.EnabledGestures = screen.EnabledGestures;

        }

        public void RemoveScreen(GameScreen screen)
        {
            if (isInitialized)
            {
                screen.Unload();
            }
            screens.Remove(screen);
            tempScreensList.Remove(screen);

            // When the last screen is removed the touch gestures are left as they were.
            if (screens.Count > 0)
            {
                TouchPanel.EnabledGestures = screens[screens.Count - 1].EnabledGestures;
            }
        }

        public GameScreen[] GetScreens()
        {
            // Returns a snapshot, so later changes to the stack do not change the returned array.
            return screens.ToArray();
        }
    }
}
