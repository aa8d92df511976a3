/*
 * Keeps one looping background track behind a lazily created singleton: the first GetSingleton
 * call loads the song and starts it, while later calls ignore their argument and return that
 * instance, whose methods forward to the shared player.
 */
using Sce.PlayStation.Core.Audio;

namespace XNAPixel
{
	public class MusicPlayer
	{
		private static Bgm music;
		private static BgmPlayer player;

		private static MusicPlayer musicPlayer;

		private MusicPlayer (string filesong)
		{
			music = new Bgm(filesong);

			player = music.CreatePlayer();

			player.Loop = true;
			// Play the song, or sound.
			player.Play();
		}
		public static MusicPlayer GetSingleton(string fileSong){
			if(musicPlayer==null){
				musicPlayer = new MusicPlayer (fileSong);
			}
			return musicPlayer;
		}

		public void play(){
			player.Play ();
		}

		public void stop(){
			player.Stop ();
		}

		public BgmStatus getStatus(){

			return player.Status;
		}

		}
}
