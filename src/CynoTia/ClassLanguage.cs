/*
 * Holds the program's interface texts. Each array pairs an English text at index 0 with a Hebrew
 * text at index 1. The shared field Language records the chosen language and starts as English.
 */
using System.Collections.Generic;

namespace CynoTia
{
    internal static class ClassLanguage
    {
        // constants - wet in here to use in normal manner
        public static eLanguage Language = eLanguage.English;
        /// <summary>
        /// Every array here has exactly two entries in the same order, so a new text needs both an
        /// English and a Hebrew entry.
        /// </summary>
        public static string[] sFile = { "File", "קובץ" };
        public static string[] sOptions = { "Options", "אפשרויות" };
        public static string[] sAbout = { "About", "אודות" };
        public static string[] sNewiTunesPlaylist = { "New iTunes Playlist", "צור רשימת השמעה חדשה" };
        public static string[] sLoadPlaylist = { "Load Playlist", "טען פלייליסט" };
        public static string[] sOpenFolder = { "Open Folder", "טען מתיקייה" };
        public static string[] sClearList = { "Clear List", "נקה רשימה" };
        public static string[] sSynciPodiPhone = { "Sync iPod/iPhone", "סנכרן אייפון/אייפוד" };
        public static string[] sFetch = { "Fetch", "מצא" };
        public static string[] sStop = { "Stop", "עצור" };
        public static string[] sExit = { "Exit", "סגור" };
        public static string[] sInsertLyricsToAll = { "Insert Lyrics to All iTunes Songs", "הכנס מילים לכל השירים על המחשב" };
        public static string[] sCureiTunes = { "Cure iTunes (Remove Broken iTunes Links)", "רפא את האייטונס שלי" };
        public static string[] sAdvancedOptions = { "Advanced Options", "אופציות מתקדמות" };
        public static string[] sWizard = { "Wizard", "אשף" };
        /// <summary>
        /// From sArtist on, the Hebrew entries read as "by artist", "by album" and so on, while the
        /// English ones are bare nouns.
        /// </summary>
        public static string[] sAll = { "All", "כל השירים" };
        public static string[] sArtist = { "Artist", "לפי אמן" };
        public static string[] sAlbum = { "Album", "לפי אלבום" };
        public static string[] sComposer = { "Composer", "לפי מלחין" };
        public static string[] sSong = { "Song", "לפי שיר" };
        public static string[] sFolder = { "Folder", "לפי תיקיה" };
        public static string[] sPlaylist = { "Playlist", "לפי פלייליסט" };
    }
}
