/*
 * Reads and writes values in a binary stream format. Ints and DateTime ticks are written as
 * BitConverter bytes, names as a one-byte length followed by UTF-8 bytes, and small numbers as a
 * single byte. Each value is XORed on its own by Encode, and the key starts again at index 0 for
 * every value, so a reader must call the Read methods in the same order the values were written.
 * The static constructor records the byte sizes of int and long used by the readers.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace Yamb.Util {
    public class FileHelper {
        protected static int lenInt;
        protected static int lenDateTime;
        protected static int lenName;
        protected static UTF8Encoding encoding;

        static FileHelper() {
            encoding = new UTF8Encoding();
            lenInt = System.BitConverter.GetBytes(0).Length;
            lenDateTime = System.BitConverter.GetBytes(DateTime.Today.Ticks).Length;
        }
        public static void WriteName(Stream stream, string nameToWrite) {
            byte[] bytes = encoding.GetBytes(nameToWrite);
            int len = bytes.Length;
            // The length goes through WriteByte without shortening, so a name of more than 255
            // UTF-8 bytes makes Convert.ToByte throw.
            WriteByte(stream, len, false);
            //encode
            Encode(bytes);
            stream.Write(bytes, 0, bytes.Length);
        }
        public static string ReadName(Stream stream) {
            int len = ReadByte(stream, false);
            byte[] bytes = new byte[len];
            ReadBytes(stream, bytes);
            Decode(bytes);
            // Trim drops any surrounding whitespace from the decoded name.
            return encoding.GetString(bytes, 0, len).Trim();
        }
        public static int ReadInt(Stream stream) {
            byte[] bytes = new byte[lenInt];
            ReadBytes(stream, bytes);
            Decode(bytes);
            return System.BitConverter.ToInt32(bytes, 0);
        }
        public static void WriteInt(Stream stream, int intToWrite) {
            byte[] bytes = System.BitConverter.GetBytes(intToWrite);
            Encode(bytes);
            stream.Write(bytes, 0, bytes.Length);
        }
        public static int ReadByte(Stream stream, bool shortened) {
            byte[] bytes = new byte[1];
            // A single Read is made here, not the ReadBytes loop.
            stream.Read(bytes, 0, 1);
            Decode(bytes);
            int returnValue = bytes[0];
            if (shortened) {
                // This reverses WriteByte's shortening: a stored 12 reads as 42. A stored 0 reads
                // as 0, not 30.
                returnValue += 30;
                if (returnValue == 30) {
                    returnValue = 0;
                }
            }
            return returnValue;
        }
        public static void WriteByte(Stream stream, int intToWrite, bool shorten) {
            if (shorten) {
                // A value of 42 is stored as 12. Any value up to 30 becomes 0 after the clamp
                // below, so it reads back as 0.
                intToWrite -= 30;
            }
            // A sum can be negative (a difference with max below min); readers work sums out again.
            if (intToWrite < 0) {
                intToWrite = 0;
            }
            // A value above 255 after shortening makes Convert.ToByte throw an OverflowException.
            byte[] bytes = new byte[1] { System.Convert.ToByte(intToWrite) };
            //encode
            Encode(bytes);
            stream.Write(bytes, 0, bytes.Length);
        }
        public static DateTime ReadDateTime(Stream stream) {
            byte[] bytes = new byte[lenDateTime];
            ReadBytes(stream, bytes);
            Decode(bytes);
            return new DateTime(BitConverter.ToInt64(bytes, 0));
        }
        public static void WriteDateTime(Stream stream, DateTime dateTimeToWrite) {
            byte[] bytes = System.BitConverter.GetBytes(dateTimeToWrite.Ticks);
            Encode(bytes);
            stream.Write(bytes, 0, bytes.Length);
        }

        // A network stream may give fewer bytes than asked for in one Read, so it is read until
        // all have come or the stream ends.
        protected static void ReadBytes(Stream stream, byte[] bytes) {
            int read = 0, count;
            // If the stream ends early, the rest of the array stays zero and no error is raised.
            while (read < bytes.Length && (count = stream.Read(bytes, read, bytes.Length - read)) > 0) {
                read += count;
            }
        }

        public static void Encode(byte[] bytes) {
            for (int i = 0; i < bytes.Length; i++) {
                // The key starts at 231 and falls by 2 per index. From index 116 on it is
                // negative, so the XOR is negative and Convert.ToByte throws; any array of more
                // than 116 bytes fails.
                int b = 231 - (i * 2);
                bytes[i] = System.Convert.ToByte(bytes[i] ^ b);
            }
        }

        /// <summary>
        /// Applying the same XOR again restores the bytes, so Decode is the inverse of Encode.
        /// </summary>
        protected static void Decode(byte[] bytes) {
            for (int i = 0; i < bytes.Length; i++) {
                int b = 231 - (i * 2);
                bytes[i] = System.Convert.ToByte(bytes[i] ^ b);
            }
        }
    }
}
