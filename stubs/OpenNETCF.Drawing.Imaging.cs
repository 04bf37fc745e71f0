// Stand-in for OpenNETCF.Drawing.Imaging, the handheld's imaging API, written over System.Drawing:
// it decodes image data, reports its real size and pixel format, and scales it. Data that is no
// image throws, as on the device.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace OpenNETCF.Drawing.Imaging
{
    public enum InterpolationHint
    {
        InterpolationHintDefault
    }

    public struct ImageInfo
    {
        public uint Width;
        public uint Height;
        public PixelFormat PixelFormat;
    }

    public interface IImage
    {
        void GetImageInfo(out ImageInfo info);
    }

    public interface IBitmapImage
    {
    }

    public interface IImagingFactory
    {
        void CreateImageFromStream(StreamOnFile stream, out IImage image);
        void CreateImageFromFile(string fileName, out IImage image);
        void CreateBitmapFromImage(IImage image, uint width, uint height, PixelFormat pixelFormat, InterpolationHint hints, out IBitmapImage bitmap);
    }

    /// <summary>
    /// Wraps a stream for the factory and owns it: disposing the wrapper disposes the stream.
    /// </summary>
    public class StreamOnFile : IDisposable
    {
        internal readonly Stream Stream;

        public StreamOnFile(Stream stream)
        {
            Stream = stream;
        }

        public void Dispose()
        {
            Stream.Dispose();
        }
    }

    public class ImagingFactoryClass : IImagingFactory
    {
        /// <summary>
        /// The image is read from where the stream stands.
        /// </summary>
        public void CreateImageFromStream(StreamOnFile stream, out IImage image)
        {
            image = _decode(stream.Stream);
        }

        public void CreateImageFromFile(string fileName, out IImage image)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                image = _decode(fs);
            }
        }

        public void CreateBitmapFromImage(IImage image, uint width, uint height, PixelFormat pixelFormat, InterpolationHint hints, out IBitmapImage bitmap)
        {
            Bitmap scaled = new Bitmap((int)width, (int)height);
            using (Graphics g = Graphics.FromImage(scaled))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(((DecodedImage)image).Bitmap, 0, 0, (int)width, (int)height);
            }
            bitmap = new DecodedImage(scaled, pixelFormat);
        }

        /// <summary>
        /// Decodes the bytes from where the stream stands into a bitmap of its own, so the image
        /// outlives the stream it came from.
        /// </summary>
        private static DecodedImage _decode(Stream stream)
        {
            MemoryStream rest = new MemoryStream();
            stream.CopyTo(rest);
            rest.Position = 0;
            using (Image decoded = Image.FromStream(rest))
            {
                return new DecodedImage(new Bitmap(decoded), decoded.PixelFormat);
            }
        }
    }

    internal class DecodedImage : IImage, IBitmapImage
    {
        internal readonly Bitmap Bitmap;
        private readonly PixelFormat _pixelFormat;

        internal DecodedImage(Bitmap bitmap, PixelFormat pixelFormat)
        {
            Bitmap = bitmap;
            _pixelFormat = pixelFormat;
        }

        public void GetImageInfo(out ImageInfo info)
        {
            info.Width = (uint)Bitmap.Width;
            info.Height = (uint)Bitmap.Height;
            info.PixelFormat = _pixelFormat;
        }
    }
}
