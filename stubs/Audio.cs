// Stand-in for the handheld's Sce.PlayStation.Core.Audio music player: it keeps its state and plays nothing.
namespace Sce.PlayStation.Core.Audio
{
	public enum BgmStatus
	{
		Stopped,
		Playing
	}

	public class Bgm
	{
		public Bgm(string file)
		{
		}

		public BgmPlayer CreatePlayer()
		{
			return new BgmPlayer();
		}
	}

	public class BgmPlayer
	{
		public bool Loop { get; set; }
		public BgmStatus Status { get; private set; }

		public void Play()
		{
			Status = BgmStatus.Playing;
		}

		public void Stop()
		{
			Status = BgmStatus.Stopped;
		}
	}
}
