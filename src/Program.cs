using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ChangeConfig
{
    static class Program
    {
        /// <summary>
        /// Address of the update server, from appURL in the program's config.
        /// </summary>
        internal static readonly string appURL = ConfigurationManager.AppSettings["appURL"];

        /// <summary>
        /// File on the server that holds the newest version as major.minor.build.
        /// </summary>
        internal const string versionFileName = "version.txt";

        /// <summary>
        /// Zip of the newest program on the server.
        /// </summary>
        internal const string appFileName = "ChangeConfig.zip";

        /// <summary>
        /// Main entry point. The argument clean deletes the .back files of an update.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            InfoPopup info = new InfoPopup();
            Message message = new Message(info);
            SettingsWin settingsWin = new SettingsWin();
            View view = new View(args.Contains("clean"));
            new Controller(view, message, settingsWin);
            Application.Run(view);
        }

        /// <summary>
        /// True when the server's version is newer than this program's.
        /// </summary>
        internal static bool NeedDownloadUpdates(int major, int minor, int build)
        {
            Version own = Assembly.GetExecutingAssembly().GetName().Version;
            return new Version(major, minor, build) > new Version(own.Major, own.Minor, own.Build);
        }
    }
}
