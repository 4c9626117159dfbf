// Stand-in for Unity's Texture2D (Unity can't be had here): with no renderer, ReadPixels reads a blank frame; EncodeToPNG writes a real PNG.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24
	}

	public class Texture2D : Object
	{
		private readonly int width;
		private readonly int height;
		private readonly byte[] pixels;

		public Texture2D (int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			// The format and mipmap arguments are ignored; each pixel is always three bytes.
			pixels = new byte[width * height * 3];
		}

		public void ReadPixels (Rect source, int destX, int destY)
		{
			// Unity copies pixels from the screen here; this stub zeros every pixel, so the PNG
			// encoded later is all black.
			Array.Clear (pixels, 0, pixels.Length);
		}

		public void Apply ()
		{
		}

		public byte[] EncodeToPNG ()
		{
			MemoryStream png = new MemoryStream ();
			png.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			MemoryStream header = new MemoryStream ();
			WriteInt (header, width);
			WriteInt (header, height);
			header.Write (new byte[] { 8, 2, 0, 0, 0 });
			WriteChunk (png, "IHDR", header.ToArray ());
			MemoryStream data = new MemoryStream ();
			using (ZLibStream zlib = new ZLibStream (data, CompressionLevel.Optimal, true)) {
				for (int row = height - 1; row >= 0; row--) {
					zlib.WriteByte (0);
					zlib.Write (pixels, row * width * 3, width * 3);
				}
			}
			WriteChunk (png, "IDAT", data.ToArray ());
			WriteChunk (png, "IEND", new byte[0]);
			return png.ToArray ();
		}

		private static void WriteInt (Stream stream, int value)
		{
			stream.Write (new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
		}

		private static void WriteChunk (Stream stream, string type, byte[] data)
		{
			byte[] typed = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes (type).CopyTo (typed, 0);
			data.CopyTo (typed, 4);
			WriteInt (stream, data.Length);
			stream.Write (typed);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in typed) {
				crc ^= b;
				for (int k = 0; k < 8; k++) {
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			WriteInt (stream, (int)~crc);
		}
	}
}
