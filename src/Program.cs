using System;
using System.Globalization;
using System.Windows.Forms;

namespace CynoTia
{
    static class Program
    {
        /// <summary>
        /// The main entry point: the lyrics service, the UI language, then the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            LyricsXpertConstants.lyricsService = new LyricsService.Service1();
            if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "he")
            {
                ClassLanguage.Language = eLanguage.Hebrew;
            }
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
