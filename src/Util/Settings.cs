/*
 * Saves and loads the New Game choices in settings.ymb in the scores folder. The file holds a
 * version number followed by the dice count, the column count, a login flag stored as 1 or 0, the
 * username and the password. ReadFromFile must read in the same order that SaveToFile writes.
 */
using System.IO;

namespace Yamb.Util
{
    /// <summary>
    /// Keeps the New Game dialog's choices in one file in the scores folder.
    /// </summary>
    public class Settings
    {
        private static string FileName
        {
            get { return Constants.ScoresPath + "\\settings.ymb"; }
        }

        public static void ReadFromFile()
        {
            // With no file, the current Constants stay as they are.
            if (!File.Exists(FileName))
            {
                return;
            }
            using (FileStream fs = File.OpenRead(FileName))
            {
                // A file of another version is ignored entirely, and the current Constants are
                // kept.
                if (FileHelper.ReadInt(fs) != Constants.FILE_VERSION_SETTINGS)
                {
                    return;
                }
                Constants.NoOfDices = FileHelper.ReadInt(fs);
                Constants.NoOfColumns = FileHelper.ReadInt(fs);
                // Any value other than 1 counts as no login.
                Constants.LoginToServer = FileHelper.ReadInt(fs) == 1;
                Constants.Username = FileHelper.ReadName(fs);
                Constants.Password = FileHelper.ReadName(fs);
            }
        }

        public static void SaveToFile()
        {
            // File.Create replaces any earlier file as a whole.
            using (FileStream fs = File.Create(FileName))
            {
                FileHelper.WriteInt(fs, Constants.FILE_VERSION_SETTINGS);
                FileHelper.WriteInt(fs, Constants.NoOfDices);
                FileHelper.WriteInt(fs, Constants.NoOfColumns);
                FileHelper.WriteInt(fs, Constants.LoginToServer ? 1 : 0);
                FileHelper.WriteName(fs, Constants.Username);
                FileHelper.WriteName(fs, Constants.Password);
            }
        }
    }
}
