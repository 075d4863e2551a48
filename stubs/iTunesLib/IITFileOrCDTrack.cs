// Stand-in for iTunes' COM library (iTunesLib): a file track, with only the members that Song
// reads. FileTrack makes one from a line of the library file: Name, Artist, Album, TrackNumber,
// Year, TrackCount, DiscNumber, DiscCount, Genre, Rating (0 to 100, 20 a star), PlayedCount and
// Lyrics, separated by tabs.
namespace iTunesLib
{
    public interface IITFileOrCDTrack
    {
        string Name { get; }
        string Artist { get; }
        string Album { get; }
        int TrackNumber { get; }
        int Year { get; }
        int TrackCount { get; }
        int DiscNumber { get; }
        int DiscCount { get; }
        string Genre { get; }
        int Rating { get; }
        int PlayedCount { get; }
        string Lyrics { get; }
    }

    public class FileTrack : IITFileOrCDTrack
    {
        private string[] fields;

        public FileTrack(string line)
        {
            fields = line.Split('\t');
        }

        public string Name { get { return fields[0]; } }
        public string Artist { get { return fields[1]; } }
        public string Album { get { return fields[2]; } }
        public int TrackNumber { get { return int.Parse(fields[3]); } }
        public int Year { get { return int.Parse(fields[4]); } }
        public int TrackCount { get { return int.Parse(fields[5]); } }
        public int DiscNumber { get { return int.Parse(fields[6]); } }
        public int DiscCount { get { return int.Parse(fields[7]); } }
        public string Genre { get { return fields[8]; } }
        public int Rating { get { return int.Parse(fields[9]); } }
        public int PlayedCount { get { return int.Parse(fields[10]); } }
        public string Lyrics { get { return fields[11]; } }
    }
}
