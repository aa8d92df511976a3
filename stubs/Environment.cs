// Stand-in for the handheld's Sce.PlayStation.Core.Environment save area: 64 KiB kept in a file,
// PERSISTENT_MEMORY_FILE if set, else PersistentMemory.bin in the program's folder.
using System;
using System.IO;

namespace Sce.PlayStation.Core.Environment
{
	public static class PersistentMemory
	{
		private const int SIZE = 64 * 1024;

		private static string FilePath
		{
			get { return System.Environment.GetEnvironmentVariable("PERSISTENT_MEMORY_FILE") ?? Path.Combine(AppContext.BaseDirectory, "PersistentMemory.bin"); }
		}

		public static byte[] Read()
		{
			byte[] data = new byte[SIZE];
			if (File.Exists(FilePath))
			{
				byte[] saved = File.ReadAllBytes(FilePath);
				Array.Copy(saved, data, Math.Min(saved.Length, SIZE));
			}
			return data;
		}

		public static void Write(byte[] data)
		{
			File.WriteAllBytes(FilePath, data);
		}
	}
}
