// Stand-in for the handheld's Sce.PlayStation.Core.Imaging: decodes a PNG through StbImageSharp.
using System;
using System.IO;
using StbImageSharp;

namespace Sce.PlayStation.Core.Imaging
{
	public struct ImageSize
	{
		public int Width, Height;

		public ImageSize(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}

	public class Image : IDisposable
	{
		private string file;
		private ImageResult result;

		public ImageSize Size { get; private set; }

		/// <summary>
		/// A relative path is taken from the program's folder.
		/// </summary>
		public Image(string file)
		{
			this.file = Path.Combine(AppContext.BaseDirectory, file);
		}

		public void Decode()
		{
			using (var stream = File.OpenRead(file))
				result = ImageResult.FromStream(stream, ColorComponents.RedGreenBlueAlpha);
			Size = new ImageSize(result.Width, result.Height);
		}

		/// <summary>
		/// Four bytes a pixel, RGBA, row by row.
		/// </summary>
		public byte[] ToBuffer()
		{
			return result.Data;
		}

		/// <summary>
		/// Lets go of the decoded pixels.
		/// </summary>
		public void Dispose()
		{
			result = null;
		}
	}
}
