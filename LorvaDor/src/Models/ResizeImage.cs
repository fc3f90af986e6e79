using System.IO;
using SkiaSharp;

namespace LorvaDor.Models
{
    public class ResizeImage
    {
        /// <summary>
        /// Reads the image from the start of the stream, crops it to the proportions of width by
        /// height around its centre, scales it to that size and saves it at savePath. The quality
        /// (0 to 1) is used for JPEG files.
        /// </summary>
        public void CropPhoto(string folder, int width, int height, decimal quality, string savePath, Stream stream, int cropWidth, int cropHeight)
        {
            // Decoding disposes the stream it reads, and the controllers call this twice on one
            // upload stream: decode a copy.
            MemoryStream copy = new MemoryStream();
            stream.Position = 0;
            stream.CopyTo(copy);
            copy.Position = 0;
            using (SKBitmap source = SKBitmap.Decode(copy))
            {
                float scale = System.Math.Max((float)cropWidth / source.Width, (float)cropHeight / source.Height);
                float cropW = cropWidth / scale, cropH = cropHeight / scale;
                SKRect sourceRect = SKRect.Create((source.Width - cropW) / 2, (source.Height - cropH) / 2, cropW, cropH);
                using (SKSurface surface = SKSurface.Create(new SKImageInfo(width, height)))
                {
                    using (SKImage image = SKImage.FromBitmap(source))
                    {
                        surface.Canvas.DrawImage(image, sourceRect, SKRect.Create(width, height), new SKSamplingOptions(SKFilterMode.Linear));
                    }
                    string ext = Path.GetExtension(savePath).ToLower();
                    SKEncodedImageFormat format = ext == ".png" ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg;
                    using (SKImage result = surface.Snapshot())
                    using (SKData data = result.Encode(format, (int)(quality * 100)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(savePath)));
                        using (FileStream file = File.Create(savePath))
                        {
                            data.SaveTo(file);
                        }
                    }
                }
            }
        }
    }
}
