/*
 * Treats a file as text unless it contains a zero byte before the last position; returns
 * Encoding.Default for text and null otherwise.
 */
using System;
using System.IO;
using System.Text;

namespace JavaSeed.Util
{
    internal class SimpleFileChecker
    {
        public static Encoding CheckEncoding(String pathOfFile)
        {
            FileStream fs = new FileStream(pathOfFile, FileMode.Open, FileAccess.Read);
            byte[] readBuffer = new byte[fs.Length];
            fs.Read(readBuffer, 0, readBuffer.Length);
            fs.Close();
            // Counts from 1 so the last byte has index equal to Length. Bytes 41 00 42 return
            // null, while 41 42 00 pass, and an empty file passes as well.
            int nBufferIndex = 1;
            foreach (byte buffer in readBuffer)
            {
                if (buffer == 0 && nBufferIndex != readBuffer.Length)
                {
                    return null;
                }
                nBufferIndex++;
            }
            return Encoding.Default;
        }
    }
}
