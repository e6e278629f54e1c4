/*
 * Static settings shared across the game: board shape, row and column indexes, layout sizes, login
 * data, file paths and the server endpoint. NoOfDices and NoOfColumns change at runtime and
 * combine into the GameType string. The static constructor runs once, before any member is first
 * used. It works out the program folder from the executing assembly, makes sure a Saved subfolder
 * exists there, and builds the tutorial URL from that folder. CommunicatorUrl parses its address
 * on first read and keeps the result.
 */
using System;

using Yamb.Properties;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace Yamb
{
    class Constants
    {
        /// <summary>
        /// NewGameDialog writes these two counts as 5/4, 6/4 or 6/6, and GameType reads them, so a
        /// new game type only needs matching values here.
        /// </summary>
        public static int NoOfColumns = 4;
        public static int NoOfDices = 6;
        public static int NoOfPlayers = 1;

        /// <summary>
        /// COLUMN_* values index COLUMN_TITLES and COLUMN_TOOLTIPS, which is why Assign (3) comes
        /// before Middle (4) in both arrays; changing one order without the other would mislabel
        /// columns.
        /// </summary>
        public const int COLUMN_DOWN = 0;
        public const int COLUMN_FREE = 1;
        public const int COLUMN_UP = 2;
        public const int COLUMN_MIDDLE = 4;
        public const int COLUMN_ASSIGN = 3;
        public const int COLUMN_HAND = 5;

        /// <summary>
        /// Rows 0 to 5 are the six face rows, starting at FIELD_UP_BASIS, and rows 6, 9 and 14 hold
        /// sums or a difference, so FIELD_COUNT is 15 rows in all.
        /// </summary>
        public const int FIELD_UP_BASIS = 0;
        public const int FIELD_SUM_UP = 6;
        public const int FIELD_MAX = 7;
        public const int FIELD_MIN = 8;
        public const int FIELD_DIFF = 9;
        public const int FIELD_KENT = 10;
        public const int FIELD_FULL = 11;
        public const int FIELD_POKER = 12;
        public const int FIELD_YAMB = 13;
        public const int FIELD_SUM_DOWN = 14;
        public const int FIELD_COUNT = 15;
        /// <summary>
        /// 12 is the 15 rows less the three computed rows 6, 9 and 14; WriteValidation builds a
        /// list of this length by skipping those rows.
        /// </summary>
        public const int FIELD_COUNT_DYNAMIC = 12;
        public const int MUST_ASSIGN = 1;
        public const int MUST_HAND = 2;

        public static string[] COLUMN_TITLES = { "D", "F", "U", "A", "M", "H" };
        public static string[] COLUMN_TOOLTIPS = { Resources.Tooltip_ColumnDown, 
                                                     Resources.Tooltip_ColumnFree, 
                                                     Resources.Tooltip_ColumnUp, 
                                                     Resources.Tooltip_ColumnAssign, 
                                                     Resources.Tooltip_ColumnMiddle,
                                                     Resources.Tooltip_ColumnHand};

        /// <summary>
        /// There are 16 entries, one more than FIELD_COUNT, because entry 0 is blank; field row r
        /// lines up with entry r + 1, so FIELD_MAX (7) gets "+" at entry 8.
        /// </summary>
        public static string[] ROW_TITLES ={ "", "1", "2", "3", "4", "5", "6", "S", "+", "-",
                                                "D", "K", "F", "P", "Y", "S"};
        public static string[] ROW_TOOLTIPS ={ "", Resources.Tooltip_Row1, Resources.Tooltip_Row2,
                                                 Resources.Tooltip_Row3, Resources.Tooltip_Row4, 
                                                 Resources.Tooltip_Row5, Resources.Tooltip_Row6,
                                         Resources.Tooltip_RowSum, Resources.Tooltip_RowMax, 
                                         Resources.Tooltip_RowMin, Resources.Tooltip_RowDiff,
                                         Resources.Tooltip_RowKent, Resources.Tooltip_RowFull,
                                         Resources.Tooltip_RowPoker, Resources.Tooltip_RowYamb,
                                         Resources.Tooltip_RowSum2};
        public static string[] CUR_SCORE_TOOLTIP = { Resources.Tooltip_Cur0, 
                                                       Resources.Tooltip_Cur1, 
                                                       Resources.Tooltip_Cur2, 
                                                       Resources.Tooltip_Cur3       };

        #region GAMETYPE_FIELDS
        /// <summary>
        /// NewGameDialog reads these login values through the properties below and writes them back
        /// only after validation passes.
        /// </summary>
        private static bool loginToServer;
        private static string username = "";
        private static string password = "";
        private static string registeredUsername = "";
        private static string licence = "";

        #endregion
        public static string GameType
        {
            get
            {
                // Dice count followed by column count: 6 dice and 4 columns give "64"; both counts
                // are single digits in the dialog's choices, so the result is two characters.
                return NoOfDices.ToString() + NoOfColumns.ToString();
            }
        }
        public static bool LoginToServer
        {
            get { return loginToServer; }
            set { loginToServer = value; }
        }

        public static string Username
        {
            get { return username; }
            set { username = value; }
        }
        public static string Password
        {
            get { return password; }
            set { password = value; }
        }
        public static string RegisteredUsername
        {
            get { return registeredUsername; }
            set { registeredUsername = value; }
        }
        public static string Licence
        {
            get { return licence; }
            set { licence = value; }
        }
        public const int LEFT_CAPTION_CELL_WIDTH = 15;
        public const int CELL_WIDTH = 30;
        public const int CELL_HEIGHT = 18;
        /// <summary>
        /// 16 rows of 18 px give 288 px, one header row plus the 15 field rows; DICE_PANEL_TOP puts
        /// the dice panel directly below this.
        /// </summary>
        public const int COLUMN_HEIGHT = CELL_HEIGHT * 16;
        public const int DICE_WIDTH_WITH_SPACE = 40;
        public const int DICE_HEIGHT_WITH_SPACE = 40;
        public const int BUTTON_HEIGHT = 25;
        public const int BUTTON_WIDTH = 100;
        public const bool USE_TEXTUAL_DICES = false;
        public const int DICE_PANEL_TOP = Constants.COLUMN_HEIGHT;
        public const int DICE_PANEL_HEIGHT = DICE_HEIGHT_WITH_SPACE;
        public const int MAX_NAME_LENGTH = 20;
        public const int MAX_LOCAL_HIGH_SCORES = 100;
        public const int HIGH_SCORE_PAGE_SIZE = 10;
        public const int FILE_VERSION_SETTINGS = 1;
        public const int FILE_VERSION_HIGH_SCORE = 1;
        public const int FILE_VERSION_SINGLE_SCORE = 1;
        public const string HOMEPAGE = "http://www.dicegame.example/yamb";
        #region PATHS
        /// <summary>
        /// The static constructor fills these paths before any caller can read them.
        /// </summary>
        private static string scoresPath;
        private static string appPath;
        private static string urlTutorial;
        public static string ScoresPath
        {
            get { return Constants.scoresPath; }
            set { Constants.scoresPath = value; }
        }
        public static string AppPath
        {
            get { return appPath; }
            set { appPath = value; }
        }
        public static string UrlTutorial
        {
            get { return Constants.urlTutorial; }
            set { Constants.urlTutorial = value; }
        }
        #endregion
        #region YAMB_COMMUNICATOR_CONSTS
        public const int OP_CHECK_CREDENTIALS = 1;
        public const int OP_SINGLE_SCORE_SUBMIT = 11;
        public const int OP_GET_HIGH_SCORES = 21;
        public const int OP_GET_MY_HIGH_SCORES = 22;
        public const int OP_GET_SINGLE_SCORE = 23;
        public const int OP_GET_MY_IN_HIGH_SCORES = 24;
        #endregion

        #region YAMB_COMMUNICATOR_FIELDS
        private static string communicationUrlText = "http://www.dicegame.example/yamb/Communication/YambCommunicator.aspx";
            
        private static Uri communicationUrl = null;

        /// <summary>
        /// The URL text is parsed on the first read, and later reads return the same Uri object.
        /// </summary>
        public static Uri CommunicatorUrl
        {
            get{
                if(communicationUrl ==null)
                {
                    communicationUrl = new Uri(communicationUrlText);
                }
                return communicationUrl;
            }
        }
        #endregion
        #region PROXY
        /// <summary>
        /// While this is null, CommunicationHelper leaves the request's Proxy unset; once it is
        /// set, requests go through it on PROXY_PORT.
        /// </summary>
        public static string PROXY_ADDRESS = null;
        public static int PROXY_PORT = 8080;
        public static string PLATFORM_FLAG_SILVERLIGHT = "S";
        public static string PLATFORM_FLAG_MOBILE = "M";
        public static string PLATFORM_FLAG_WINDOWS = "W";
        public static string PLATFORM = PLATFORM_FLAG_WINDOWS;
        #endregion

        static Constants()
        {
            AppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            // The assembly location is a file URI, so its directory can start with a file prefix;
            // "file:\X" is cut to "X". The second branch handles a plain "file:" prefix.
            if (AppPath.StartsWith("file:\\"))
            {
                AppPath = AppPath.Substring("file:\\".Length, AppPath.Length - "file:\\".Length);
            }
            else if (AppPath.StartsWith("file:"))
            {
                AppPath = AppPath.Substring("file:".Length);
            }

            // The Saved folder is created up front so score files can later be created in it
            // without checking.
            ScoresPath = AppPath + "\\Saved";
            if (!Directory.Exists(ScoresPath))
            {
                Directory.CreateDirectory(ScoresPath);
            }
            // Built from the AppPath that was just cleaned, so the tutorial page is looked for
            // beside the program.
            urlTutorial = "file://" + AppPath + "\\Tutorial\\TutorialForm.html";
        }



    }
}
