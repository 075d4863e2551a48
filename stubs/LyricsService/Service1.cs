// Stand-in for the lyrics web service (CynoTia.LyricsService.Service1). It stores what it
// receives, as the server would: each call's song list or XML document is appended, one a line,
// to the file of its kind (songs, lyrics or chords) in the folder LyricsService under the user's
// temporary folder.
using System;
using System.IO;
using System.Xml;

namespace CynoTia.LyricsService
{
    public class Service1
    {
        public void SaveSongs(string songs)
        {
            Store("songs", songs);
        }

        public void UpdateLyricsSec(XmlDocument lyrics)
        {
            Store("lyrics", lyrics.OuterXml);
        }

        public void UpdateChordsSec(XmlDocument chords)
        {
            Store("chords", chords.OuterXml);
        }

        private static void Store(string kind, string received)
        {
            string folder = Path.Combine(Path.GetTempPath(), "LyricsService");
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, kind + ".txt"), received + Environment.NewLine);
        }
    }
}
