using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace JalvoLor.Utils
{

    /// <summary>
    /// Singleton to manage Sounds and Music with MonoGame Features.
    /// </summary>
    public class AudioManager
    {
        /// <summary>
        /// AudioManager reference.
        /// </summary>
        private static AudioManager audioManager = null;

        /// <summary>
        /// AudioManager to be used by other classes.
        /// </summary>
 
        public static AudioManager Instance
        {
            get
            {
                // The instance is created lazily with no locking, so it should be touched from the
                // game thread only.
                if (audioManager == null)
                    audioManager = new AudioManager();
                return audioManager;
            }
        }

        public bool SoundOn
        {
            get
            {
                return Instance.soundOn;
            }
            set
            {
                Instance.soundOn = value;
                // Turning sound off also cuts everything already playing. Turning it back on
                // restarts nothing.
                if (!value)
                {
                    StopMusic();
                    StopSounds();
                }
            }
        }

        public float Volume
        {
            get { return MediaPlayer.Volume; }
            set { MediaPlayer.Volume = value; }
        }

        public bool SoundPlaying
        {
            get
            {
                if (soundOn)
                {
                    foreach (SoundEffectInstance sfx in soundsList)
                    {
                        if (!sfx.IsDisposed && sfx.State == SoundState.Playing)
                            return true;
                    }
                }
                return false;
            }
        }

        public bool stopped;

        /// <summary>
        /// Determines if sounds are allowed to play.
        /// </summary>
        private bool soundOn;

        /// <summary>
        /// Active sounds list.
        /// </summary>
        private LinkedList<SoundEffectInstance> soundsList;

        /// <summary>
        /// Private constructor for creating an audioManager instance.
        /// </summary>
        private AudioManager()
        {
            soundOn = true;
            stopped = false;
            soundsList = new LinkedList<SoundEffectInstance>();
        }
        /// <summary>
        /// Update all presenting sounds playing to determine what to do with them.
        /// </summary>
        public void Update()
        {
            // A finished instance is disposed, its node is overwritten with the last node's value,
            // and the last node is then removed. The moved value is not rechecked in this pass, so
            // it waits for the next Update.
            LinkedListNode<SoundEffectInstance> currentNodeValue = soundsList.First;
            
            while (currentNodeValue != null)
            {
                if (currentNodeValue.Value.IsDisposed || currentNodeValue.Value.State == SoundState.Stopped)
                {
                    currentNodeValue.Value.Dispose();
                    if (soundsList.Count > 1)
                        currentNodeValue.Value = soundsList.Last.Value;
                    soundsList.RemoveLast();
                }
                currentNodeValue = currentNodeValue.Next;
            }

            // stopped reflects only a paused media player that the game controls. Other players'
            // music never sets it.
            if (MediaPlayer.GameHasControl && MediaPlayer.State == MediaState.Paused)
            {
                stopped = true;
            }
            else
            {
                stopped = false;
            }
        }

        /// <summary>
        /// Play a sound.
        /// </summary>
        /// <param name="sfx">Sound to be played</param>
        public void PlaySound(SoundEffect sfx)
        {
            if (SoundOn)
            {
                // A new instance is created per call so that overlapping plays of the same effect
                // are possible. The list owns each instance until it is stopped.
                SoundEffectInstance newSFX = sfx.CreateInstance();
                newSFX.Play();
                soundsList.AddLast(newSFX);
            }
        }

        /// <summary>
        /// Stops all sounds from playing.
        /// </summary>
        public void StopSounds()
        {
            foreach (SoundEffectInstance sfx in soundsList)
            {
                if (!sfx.IsDisposed)
                {
                    sfx.Stop();
                    // Instances are disposed here, and Update also drops disposed entries, so both
                    // cleanup paths tolerate each other.
                    sfx.Dispose();
                }
            }
            soundsList.Clear();
        }

        /// <summary>
        /// Plays the specified song.
        /// </summary>
        /// <param name="song">A song var</param>
        /// <param name="repeatLoop">Determine if the song must be replayed as a loop, just once.</param>
        public void PlayMusic(Song song, bool repeatLoop)
        {
            if (SoundOn)
            {
                // When the user's own music has control, game music is skipped silently.
                if (MediaPlayer.GameHasControl)
                {
                    try
                    {
                        // Stopping first lets IsRepeating take effect for the new song.
                        if (MediaPlayer.State != MediaState.Stopped)
                            MediaPlayer.Stop();
                        MediaPlayer.IsRepeating = repeatLoop;
                        MediaPlayer.Play(song);
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine("PlayMusic() error: " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Stops any song from being played.
        /// </summary>
        public void StopMusic()
        {
            if (MediaPlayer.GameHasControl)
            {
                if (MediaPlayer.State != MediaState.Stopped)
                {
                    MediaPlayer.Stop();
                }
            }
        }
    }
}
