/*
 * Checks a licence string against ten lowercase letters derived from the username: its UTF-8 bytes
 * pass through FileHelper.Encode, and each is reduced mod 25 and offset into 'a' to 'y'. A null or
 * empty username or licence always fails.
 */
using System;
using System.Text;

namespace Yamb.Util {
    public class LicenceHelper {
        protected const int LICENCE_LENGTH = 10;
        
        public static bool CheckLicence(string username, string licence) {
            return username == null || username.Equals("") || licence == null || licence.Equals("") ? false :
                licence.Equals(CreateLicence(username));
        }

        protected static string CreateLicence(string username) {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] bytes = encoding.GetBytes(username);
            FileHelper.Encode(bytes);
            byte[] licenceBytes = new byte[LICENCE_LENGTH];
            int i;
            for (i = 0; i < LICENCE_LENGTH; i++) {
                // Usernames shorter than ten bytes have their remaining letters derived from the
                // first encoded byte XOR i * 3.
                if (i < bytes.Length) {
                    byte b = bytes[i];
                    licenceBytes[i] = Convert.ToByte(b % 25 + 97);
                } else {
                    // bytes[0] needs a non-empty name, which CheckLicence makes sure of before it
                    // calls this.
                    licenceBytes[i] = Convert.ToByte(bytes[0] ^ (i * 3));
                    licenceBytes[i] = Convert.ToByte(licenceBytes[i] % 25 + 97);
                }
            }
            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
            return asciiEncoding.GetString(licenceBytes, 0, licenceBytes.Length);
        }
    }
}
