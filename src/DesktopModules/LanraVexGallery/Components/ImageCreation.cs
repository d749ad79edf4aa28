/*
 * Three public resizers share Write. Write resolves the target file, skips all work when that file
 * exists and overwrite is false, loads the source, and saves the bitmap that a per-method lambda
 * returns as a JPEG. Each lambda picks a source rectangle and an output size and passes them to
 * Draw. Scaled rounds sizes and clamps them to at least one pixel, so very thin pictures still
 * give a valid bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace LanraVex.Modules.LanraVexGallery
{
    /// <summary>
    /// Makes the gallery's thumbnails: each method writes a JPEG to
    /// homeDirMapPath + "gallery/{moduleId}/{displayType}/" + namePrefix + the source's file name and returns
    /// namePrefix + the source's file name. With overwrite false an existing thumbnail is kept;
    /// defaultQuality stands in for a jpegQuality outside 1..100.
    /// </summary>
    public static class ImageCreation
    {
        /// <summary>Scales the picture to fit width x height, keeping its proportions.</summary>
        public static string GenerateViewerThumb(string homeDirMapPath, string homeDir, string sourceMapPath, int moduleId, string displayType, int width, int height, string namePrefix, int jpegQuality, bool overwrite, int defaultQuality)
        {
            return Write(homeDirMapPath, sourceMapPath, moduleId, displayType, namePrefix, jpegQuality, overwrite, defaultQuality, source =>
            {
                // The smaller ratio makes the whole picture fit. Example: a 1000x500 source into
                // 200x200 gives scale min(0.2, 0.4) = 0.2 and a 200x100 thumbnail, so the output
                // can be smaller than the box on one side.
                double scale = Math.Min((double)width / source.Width, (double)height / source.Height);
                return Draw(source, new Rectangle(0, 0, source.Width, source.Height), Scaled(source.Width, scale), Scaled(source.Height, scale));
            });
        }

        /// <summary>Scales the picture to cover width x height and crops the overflow from the centre.</summary>
        public static string SmartResizeAndCrop(string homeDirMapPath, string homeDir, string sourceMapPath, int moduleId, string displayType, int width, int height, string namePrefix, int jpegQuality, bool overwrite, int defaultQuality)
        {
            return Write(homeDirMapPath, sourceMapPath, moduleId, displayType, namePrefix, jpegQuality, overwrite, defaultQuality, source =>
            {
                // The larger ratio makes the picture cover the box. Example: 1000x500 into 200x200
                // gives scale 0.4.
                double scale = Math.Max((double)width / source.Width, (double)height / source.Height);
                // This is the box size measured in source pixels, clamped to the source. In the
                // example, round(200 / 0.4) = 500 on each side, giving a 500x500 crop.
                int cropWidth = Math.Min(source.Width, Scaled(width, 1 / scale)), cropHeight = Math.Min(source.Height, Scaled(height, 1 / scale));
                // The crop is centred: in the example x = (1000 - 500) / 2 = 250 and y = 0. It is
                // then drawn into exactly width x height.
                var crop = new Rectangle((source.Width - cropWidth) / 2, (source.Height - cropHeight) / 2, cropWidth, cropHeight);
                return Draw(source, crop, width, height);
            });
        }

        /// <summary>Crops a tall or square picture to the target proportions, keeping its top, then scales it to width x height.</summary>
        public static string CropVerticalImage(string homeDirMapPath, string homeDir, string sourceMapPath, int moduleId, string displayType, int width, int height, string namePrefix, int jpegQuality, bool overwrite, int defaultQuality)
        {
            return Write(homeDirMapPath, sourceMapPath, moduleId, displayType, namePrefix, jpegQuality, overwrite, defaultQuality, source =>
            {
                // This is the height that the full source width would need at the target ratio.
                // Example: a 600x1200 source with a 200x100 target gives min(1200, round(600 *
                // 0.5)) = 300.
                int cropHeight = Math.Min(source.Height, Scaled(source.Width, (double)height / width));
                // The width is recomputed from the clamped height, so a source wider than the
                // ratio is narrowed. In the example, round(300 * 2) = 600, which stays within 600.
                int cropWidth = Math.Min(source.Width, Scaled(cropHeight, (double)width / height));
                // The crop is centred horizontally but starts at y = 0, so the top of the picture
                // is kept. In the example the crop is (0, 0, 600, 300), scaled to 200x100.
                return Draw(source, new Rectangle((source.Width - cropWidth) / 2, 0, cropWidth, cropHeight), width, height);
            });
        }

        private static int Scaled(int size, double scale)
        {
            return Math.Max(1, (int)Math.Round(size * scale));
        }

        /// <summary>
        /// Copies the crop rectangle of the source into a new width x height bitmap. The caller
        /// owns the returned bitmap and must dispose it, as Write does.
        /// </summary>
        private static Bitmap Draw(Image source, Rectangle crop, int width, int height)
        {
            var thumb = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(thumb))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(source, new Rectangle(0, 0, width, height), crop, GraphicsUnit.Pixel);
            }
            return thumb;
        }

        private static string Write(string homeDirMapPath, string sourceMapPath, int moduleId, string displayType, string namePrefix, int jpegQuality, bool overwrite, int defaultQuality, Func<Image, Bitmap> make)
        {
            // Only the source's file name is kept, so sources with the same name in different
            // folders map to the same thumbnail.
            string name = namePrefix + Path.GetFileName(sourceMapPath);
            string target = Path.Combine(homeDirMapPath, "gallery", moduleId.ToString(), displayType, name);
            // The existence check runs before the source is opened, so a kept thumbnail costs no
            // image decoding.
            if (overwrite || !File.Exists(target))
            {
                // Creates the module and display-type folders on first use; the call does nothing
                // if they already exist.
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                using (Image source = Image.FromFile(sourceMapPath))
                using (Bitmap thumb = make(source))
                {
                    var parameters = new EncoderParameters(1);
                    // Example: a jpegQuality of 0 or 150 falls back to defaultQuality, and 85 is
                    // used as given.
                    parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)(jpegQuality >= 1 && jpegQuality <= 100 ? jpegQuality : defaultQuality));
                    // First throws if no JPEG encoder is installed.
                    thumb.Save(target, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid), parameters);
                }
            }
            // The name is returned even when the existing file was kept, so callers get the same
            // value either way.
            return name;
        }
    }
}
