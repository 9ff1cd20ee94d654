// Stand-in for Android.Graphics.Bitmap and BitmapFactory (Mono.Android).
// A decoded bitmap keeps the encoded bytes it came from (PNG or JPEG; width and height are read from their headers) and
// Compress writes those bytes back as they are. A bitmap made in code (CreateBitmap) keeps ARGB pixels (EraseColor,
// SetPixel, GetPixel) and Compress encodes them as a PNG (the stand-in has no JPEG or WEBP encoder, so it writes PNG
// for those formats too).
using System;
using System.IO;
using System.IO.Compression;

namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        private readonly byte[] _bytes;
        private readonly int[] _pixels;

        private Bitmap(byte[] bytes, int[] pixels, int width, int height, Config config)
        {
            _bytes = bytes;
            _pixels = pixels;
            Width = width;
            Height = height;
            BitmapConfig = config;
        }

        public int Width { get; }
        public int Height { get; }
        public Config BitmapConfig { get; }
        public bool IsRecycled { get; private set; }
        /// <summary>
        /// Always counts four bytes a pixel, whatever the Config, where Android counts two for
        /// Rgb565 and one for Alpha8.
        /// </summary>
        public int ByteCount => Width * Height * 4;

        /// <summary>Stand-in: the encoded bytes the bitmap was decoded from (null for a bitmap made in code).</summary>
        public byte[] GetEncodedBytes() => (byte[])_bytes?.Clone();

        public void EraseColor(int c)
        {
            if (_pixels == null)
                throw new InvalidOperationException("Cannot erase an immutable bitmap");
            for (var i = 0; i < _pixels.Length; i++)
                _pixels[i] = c;
        }

        public void SetPixel(int x, int y, int color)
        {
            if (_pixels == null)
                throw new InvalidOperationException("Cannot set a pixel of an immutable bitmap");
            // There is no bounds check here, so an x past the width writes a pixel of the next
            // row, where Android throws for an x or y outside the bitmap.
            _pixels[y * Width + x] = color;
        }

        /// <summary>
        /// A decoded bitmap has no pixels in this stub, so it reads 0 for every pixel, where
        /// Android gives the decoded colour.
        /// </summary>
        public int GetPixel(int x, int y) => _pixels?[y * Width + x] ?? 0;

        /// <summary>Writes the bitmap: a decoded one as the bytes it came from, one made in code as a PNG of its pixels.</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            if (IsRecycled)
                throw new InvalidOperationException("Can't compress a recycled bitmap");
            // Quality plays no part, and a decoded or scaled bitmap is written byte for byte,
            // where Android re-encodes its pixels in the requested format.
            var bytes = _bytes ?? EncodePng(Width, Height, _pixels);
            stream.Write(bytes, 0, bytes.Length);
            return true;
        }

        public void Recycle() => IsRecycled = true;

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            if (width <= 0 || height <= 0)
                throw new ArgumentException("width and height must be > 0");
            return new Bitmap(null, new int[width * height], width, height, config);
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            // A decoded source only takes the new size here, so its bytes, and what Compress
            // writes, keep the old dimensions, where Android resamples the pixels.
            if (src._bytes != null)
                return new Bitmap(src._bytes, null, dstWidth, dstHeight, src.BitmapConfig);
            var scaled = CreateBitmap(dstWidth, dstHeight, src.BitmapConfig);
            for (var y = 0; y < dstHeight; y++)
                for (var x = 0; x < dstWidth; x++)
                    scaled._pixels[y * dstWidth + x] = src._pixels[(y * src.Height / dstHeight) * src.Width + x * src.Width / dstWidth];
            return scaled;
        }

        internal static Bitmap FromEncoded(byte[] bytes)
        {
            // Bytes that ReadSize cannot read give a 0 by 0 bitmap here, where BitmapFactory on
            // Android returns null for data it cannot decode.
            var (width, height) = ReadSize(bytes);
            return new Bitmap(bytes, null, width, height, Config.Argb8888);
        }

        private static (int, int) ReadSize(byte[] b)
        {
            // PNG: the IHDR chunk follows the 8-byte signature; width and height are big-endian at 16 and 20.
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 0x50 && b[2] == 0x4E && b[3] == 0x47)
                return ((b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19], (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23]);
            // JPEG: walk the segments to a start-of-frame marker.
            if (b.Length >= 4 && b[0] == 0xFF && b[1] == 0xD8)
            {
                var i = 2;
                while (i + 9 < b.Length && b[i] == 0xFF)
                {
                    var marker = b[i + 1];
                    var length = (b[i + 2] << 8) | b[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                        return ((b[i + 7] << 8) | b[i + 8], (b[i + 5] << 8) | b[i + 6]);
                    i += 2 + length;
                }
            }
            return (0, 0);
        }

        // A PNG: signature, IHDR (8-bit RGBA), one zlib-compressed IDAT of the rows (filter byte 0 each), IEND.
        private static byte[] EncodePng(int width, int height, int[] pixels)
        {
            var raw = new byte[height * (width * 4 + 1)];
            var o = 0;
            for (var y = 0; y < height; y++)
            {
                raw[o++] = 0;
                for (var x = 0; x < width; x++)
                {
                    var argb = pixels[y * width + x];
                    raw[o++] = (byte)(argb >> 16);
                    raw[o++] = (byte)(argb >> 8);
                    raw[o++] = (byte)argb;
                    raw[o++] = (byte)(argb >> 24);
                }
            }
            byte[] compressed;
            using (var buffer = new MemoryStream())
            {
                using (var zlib = new ZLibStream(buffer, CompressionLevel.Optimal, true))
                    zlib.Write(raw, 0, raw.Length);
                compressed = buffer.ToArray();
            }
            using (var png = new MemoryStream())
            {
                png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
                var header = new byte[13];
                WriteInt(header, 0, width);
                WriteInt(header, 4, height);
                header[8] = 8;
                header[9] = 6;
                WriteChunk(png, "IHDR", header);
                WriteChunk(png, "IDAT", compressed);
                WriteChunk(png, "IEND", Array.Empty<byte>());
                return png.ToArray();
            }
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            var chunk = new byte[12 + data.Length];
            WriteInt(chunk, 0, data.Length);
            for (var i = 0; i < 4; i++)
                chunk[4 + i] = (byte)type[i];
            Array.Copy(data, 0, chunk, 8, data.Length);
            WriteInt(chunk, 8 + data.Length, (int)Crc32(chunk, 4, 4 + data.Length));
            stream.Write(chunk, 0, chunk.Length);
        }

        private static void WriteInt(byte[] target, int offset, int value)
        {
            target[offset] = (byte)(value >> 24);
            target[offset + 1] = (byte)(value >> 16);
            target[offset + 2] = (byte)(value >> 8);
            target[offset + 3] = (byte)value;
        }

        private static uint Crc32(byte[] data, int offset, int count)
        {
            var crc = 0xFFFFFFFFu;
            for (var i = offset; i < offset + count; i++)
            {
                crc ^= data[i];
                for (var k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            return crc ^ 0xFFFFFFFFu;
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            public static readonly CompressFormat Jpeg = new CompressFormat("JPEG");
            public static readonly CompressFormat Png = new CompressFormat("PNG");
            public static readonly CompressFormat Webp = new CompressFormat("WEBP");

            private CompressFormat(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public override string ToString() => Name;
        }

        public sealed class Config : Java.Lang.Object
        {
            public static readonly Config Alpha8 = new Config("ALPHA_8");
            public static readonly Config Argb8888 = new Config("ARGB_8888");
            public static readonly Config Rgb565 = new Config("RGB_565");

            private Config(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public override string ToString() => Name;
        }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            if (data == null || length <= 0)
                return null;
            var bytes = new byte[length];
            Array.Copy(data, offset, bytes, 0, length);
            return Bitmap.FromEncoded(bytes);
        }

        public static Bitmap DecodeStream(Stream stream)
        {
            if (stream == null)
                return null;
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return buffer.Length == 0 ? null : Bitmap.FromEncoded(buffer.ToArray());
            }
        }

        public static Bitmap DecodeFile(string pathName) => File.Exists(pathName) ? Bitmap.FromEncoded(File.ReadAllBytes(pathName)) : null;
    }
}
