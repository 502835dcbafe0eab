/*
 * Gzip-compresses a string to bytes and decompresses bytes back to a string, using UTF-8 in both
 * directions. Zip and Unzip each wrap memory streams around a GZipStream and share CopiarPara to
 * move the data in 4096-byte chunks.
 */
using System.IO;
using System.IO.Compression;
using System.Text;

namespace NFe.Utils
{
    public static class Compressao
    {
        /// <summary>
        /// Copies until Read returns 0 and writes only the bytes actually read, so a short final
        /// chunk is not padded.
        /// </summary>
        private static void CopiarPara(Stream src, Stream dest)
        {
            byte[] buffer = new byte[4096];
            int read;
            while ((read = src.Read(buffer, 0, buffer.Length)) != 0)
            {
                dest.Write(buffer, 0, read);
            }
        }

        public static byte[] Zip(string str)
        {
            byte[] inputBytes = Encoding.UTF8.GetBytes(str);

            using (var input = new MemoryStream(inputBytes))
            {
                using (var output = new MemoryStream())
                {
                    using (var gzip = new GZipStream(output, CompressionMode.Compress))
                    {
                        CopiarPara(input, gzip);
                    }

                    // The gzip stream is disposed first so its trailing data reaches output before
                    // ToArray copies it.
                    return output.ToArray();
                }
            }
        }

        public static string Unzip(byte[] bytes)
        {
            using (var input = new MemoryStream(bytes))
            {
                using (var output = new MemoryStream())
                {
                    using (var gzip = new GZipStream(input, CompressionMode.Decompress))
                    {
                        CopiarPara(gzip, output);
                    }

                    return Encoding.UTF8.GetString(output.ToArray());
                }
            }
        }
    }
}
