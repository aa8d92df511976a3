// Stand-in for the handheld's Sce.PlayStation.Core.Graphics: it reports the handheld's 960x544 screen and draws nothing.
using Sce.PlayStation.Core.Imaging;

namespace Sce.PlayStation.Core.Graphics
{
	public class GraphicsContext
	{
		public static readonly ImageSize[] ScreenSizes = { new ImageSize(960, 544) };
	}
}
