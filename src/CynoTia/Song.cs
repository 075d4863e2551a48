/*
 * Copies an iTunes track into plain strings, turning its numeric fields into text. Equals compares
 * songs by lyrics, artist and name only. The two upload methods share one path: they derive a hash
 * code from the name and artist, build an XML request through XMLUtils with all fields, and send
 * it through the shared LyricsXpertConstants.lyricsService. They then bump a registry counter, and
 * any failure inside the try is dropped silently.
 */
namespace CynoTia
{
    /// <summary>
    /// Song class that has all the attributes we need
    /// </summary>
    internal class Song
    {
        public string songName = string.Empty, songArtist = string.Empty, lyricsOrChords = string.Empty, songAlbum = string.Empty, SongNumber = string.Empty, SongYear = string.Empty;
        public string TrackCount = string.Empty, DiscNumber = string.Empty, DiscCount = string.Empty, Genre = string.Empty, Rating = string.Empty, PlayCount = string.Empty;
        
        // Constructor
        public Song(iTunesLib.IITFileOrCDTrack track)
        {
            songName = track.Name;
            songArtist = track.Artist;
            lyricsOrChords = track.Lyrics;
            songAlbum = track.Album;
            SongNumber = track.TrackNumber.ToString();
            SongYear = track.Year.ToString();
            TrackCount = track.TrackCount.ToString();
            DiscNumber = track.DiscNumber.ToString();
            DiscCount = track.DiscCount.ToString();
            Genre = track.Genre;
            Rating = track.Rating.ToString();
            PlayCount = track.PlayedCount.ToString();
        }

        // Are 2 songs the same?
        public override bool Equals(object obj)
        {
            // The comparison is ordinal and case-sensitive. Album, year and the other fields are
            // ignored, and songs with the same name and artist but different lyrics are not equal.
            Song inputSong = obj as Song;
            if (inputSong != null)
            {
                if (inputSong.lyricsOrChords == this.lyricsOrChords &&
                    inputSong.songArtist == this.songArtist && inputSong.songName == this.songName)
                {
                    return true;
                }
            }
            return false;
        }
        
        // Upload this song lyrics to the database
        public void updateLyricsDB()
        {
            // Name "Hello" and artist "Adele" give the string "HAFe", which is hashed. This runs
            // before the try, so an empty name or artist throws out of the method.
            string code = MD5Encoder.CalculateMD5Hash(this.songName.Substring(0, 1) + "AF" + this.songArtist.Substring(this.songArtist.Length - 1, 1));              
            
            try
            {
                System.Xml.XmlDocument xmlDoc = XMLUtils.GetLyricsRequestXml(this.songName, this.songArtist, this.songAlbum, this.SongNumber,
                    this.SongYear, code, this.TrackCount, this.DiscNumber, this.DiscCount, this.lyricsOrChords, this.Genre, this.Rating, this.PlayCount);
                // If lyricsService was never assigned, the call fails, the catch swallows it, and
                // the counter is not incremented.
                LyricsXpertConstants.lyricsService.UpdateLyricsSec(xmlDoc);
                RegistryHelper.IncrementCounter(RegistryHelper.eCounterType.InsertedLyricsByUser);
            }
            catch { }
        }

        // Upload this song chords to the database
        public void updateChordsDB()
        {
            string code = MD5Encoder.CalculateMD5Hash(this.songName.Substring(0, 1) + "AF" + this.songArtist.Substring(this.songArtist.Length - 1, 1));
            
            try
            {
                System.Xml.XmlDocument xmlDoc = XMLUtils.GetLyricsRequestXml(this.songName, this.songArtist, this.songAlbum, this.SongNumber,
                    this.SongYear, code, this.TrackCount, this.DiscNumber, this.DiscCount, this.lyricsOrChords, this.Genre, this.Rating, this.PlayCount);
                // The request is built exactly as for lyrics. Only the service method and the
                // counter type differ.
                LyricsXpertConstants.lyricsService.UpdateChordsSec(xmlDoc);
                RegistryHelper.IncrementCounter(RegistryHelper.eCounterType.InsertedChordsByUser);
            }
            catch { }
        }
    }
}
