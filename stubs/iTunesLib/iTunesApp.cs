// Stand-in for iTunes' COM library (iTunesLib): the application and its library playlist. The
// library is read from the tab-separated text file named by the environment variable
// ITUNES_LIBRARY, one track a line; without that variable the library is empty.
using System;
using System.Collections.Generic;
using System.IO;

namespace iTunesLib
{
    public class iTunesApp
    {
        public IITLibraryPlaylist LibraryPlaylist
        {
            get { return new IITLibraryPlaylist(); }
        }
    }

    public class IITLibraryPlaylist
    {
        // Every track of the library file, read anew on each call
        public List<IITFileOrCDTrack> Tracks
        {
            get
            {
                List<IITFileOrCDTrack> tracks = new List<IITFileOrCDTrack>();
                string libraryFile = Environment.GetEnvironmentVariable("ITUNES_LIBRARY");
                if (!string.IsNullOrEmpty(libraryFile))
                {
                    foreach (string line in File.ReadAllLines(libraryFile))
                    {
                        if (line.Length > 0)
                        {
                            tracks.Add(new FileTrack(line));
                        }
                    }
                }
                return tracks;
            }
        }
    }
}
