/*
 * Screens query values, encrypts download links with AES, and reads video ids and sizes from URLs
 * or embed codes. Encryption and Decryption both get their cipher from CreateAes, so a link made
 * with one key string only opens with that same string; the download handler calls Decryption with
 * DownloadKey. The three video methods share GetVideoCode and differ only in the pattern that
 * picks out the id.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Configuration;
using LanraVex.Modules.LanraVexGallery.Common;

namespace LanraVex.Modules.LanraVexGallery
{
    public static class StringHelpers
    {
        /// <summary>
        /// These patterns are built once and shared by every call; IgnoreCase makes "JavaScript:"
        /// or "ONCLICK =" match as well.
        /// </summary>
        private static readonly Regex XssPattern = new Regex(@"[<>""']|javascript:|vbscript:|expression\s*\(|\bon\w+\s*=", RegexOptions.IgnoreCase);
        private static readonly Regex WidthPattern = new Regex(@"width=[""']?(\d+)", RegexOptions.IgnoreCase);
        private static readonly Regex HeightPattern = new Regex(@"height=[""']?(\d+)", RegexOptions.IgnoreCase);

        /// <summary>True when a query key or value carries markup or script.</summary>
        public static bool IsXSSAttack(string value)
        {
            // A null value counts as harmless, and a single angle bracket or quote is enough, so
            // "a<b" is reported.
            return value != null && XssPattern.IsMatch(value);
        }

        /// <summary>The download links' key: the host's appSettings "LanraVexGallery.DownloadKey", which each site sets to its own secret.</summary>
        public static string DownloadKey
        {
            get { return WebConfigurationManager.AppSettings["LanraVexGallery.DownloadKey"]; }
        }

        /// <summary>AES with a key derived from the key string; the random IV leads the result.</summary>
        public static byte[] Encryption(string text, string key)
        {
            using (Aes aes = CreateAes(key))
            using (var output = new MemoryStream())
            {
                // The IV is written in clear ahead of the ciphertext. With AES's 128-bit block it
                // is 16 bytes, which Decryption reads back first.
                output.Write(aes.IV, 0, aes.IV.Length);
                using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text);
                    crypto.Write(plain, 0, plain.Length);
                }
                // This is read only after the CryptoStream is disposed, because disposing writes
                // the padded final block. For example, a 20-byte path pads to 32 bytes, so the
                // result is 16 + 32 = 48 bytes.
                return output.ToArray();
            }
        }

        /// <summary>Reverses Encryption with the same key (the download handler's side).</summary>
        public static string Decryption(byte[] data, string key)
        {
            using (Aes aes = CreateAes(key))
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                // Data shorter than the IV makes Array.Copy throw ArgumentException. A wrong key
                // or altered bytes usually fail the padding check with CryptographicException; the
                // download handler turns both into 404.
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private static Aes CreateAes(string key)
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            {
                // Hashing the key string with SHA-256 gives the 32 bytes AES-256 needs, whatever
                // the string's length.
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            return aes;
        }

        public static VideoIDSize GetYouTubeCode(string mediaPath)
        {
            return GetVideoCode(mediaPath, @"(?:youtu\.be/|[?&]v=|/embed/|/v/)([\w-]{6,})");
        }

        public static VideoIDSize GetVimeoCode(string mediaPath)
        {
            return GetVideoCode(mediaPath, @"vimeo\.com/(?:video/)?(\d+)");
        }

        public static VideoIDSize GetWistiaCode(string mediaPath)
        {
            return GetVideoCode(mediaPath, @"(?:/medias/|/iframe/|wvideo=)(\w+)");
        }

        /// <summary>The video id from a watch, share or embed URL or an iframe embed code; the embed's size, else 854 x 480.</summary>
        private static VideoIDSize GetVideoCode(string mediaPath, string idPattern)
        {
            var video = new VideoIDSize { videoWidth = "854", videoHeight = "480" };
            Match id = Regex.Match(mediaPath, idPattern, RegexOptions.IgnoreCase);
            // Without a match, the whole input is kept as the id.
            video.videoID = id.Success ? id.Groups[1].Value : mediaPath;
            Match width = WidthPattern.Match(mediaPath), height = HeightPattern.Match(mediaPath);
            // Both sizes must be found. An embed with width="560" height="315" gives 560 x 315,
            // while one with only a width keeps 854 x 480.
            if (width.Success && height.Success)
            {
                video.videoWidth = width.Groups[1].Value;
                video.videoHeight = height.Groups[1].Value;
            }
            return video;
        }
    }
}
