/*
 * Checks how songs, song lists and session data become XML for the lyrics service, and how the
 * registry counters follow each upload. Most tests point LyricsXpertConstants.lyricsService at a
 * fresh Service1, which appends each call's payload as one line to the songs, lyrics or chords
 * file in the temp folder. Each check records the file lengths and counters before a call and
 * compares only what the call added, so lines and counts left by earlier runs do no harm. A null
 * service checks that nothing is sent or counted. XMLUtils' request building, session document and
 * Encrypt/Decrypt pair are tested on their own.
 */
using System;
using System.IO;
using System.Xml;
using CynoTia.LyricsService;
using iTunesLib;
using Xunit;

// The tests share the service field, the registry and the service's files
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CynoTia
{
    public class SongTests
    {
        /// <summary>
        /// One library line in FileTrack's field order: disc 1 of 2, rating 80, played 7 times,
        /// lyrics last.
        /// </summary>
        private const string Yesterday = "Yesterday\tBeatles\tHelp\t13\t1965\t14\t1\t2\tPop\t80\t7\tAll my troubles";

        // The request of Yesterday by Beatles; its verifier is the MD5 of "YAFs"
        private const string YesterdayRequest = "<SongData><SongName>Yesterday</SongName><SongArtist>Beatles</SongArtist><SongAlbum>Help</SongAlbum>" +
            "<SongNumber>13</SongNumber><SongYear>1965</SongYear><verifier>FE5D60F39A67B797A88324E76BE29546</verifier><TrackCount>14</TrackCount>" +
            "<DiscNumber>1</DiscNumber><DiscCount>2</DiscCount><LyricsOrChords>All my troubles</LyricsOrChords><Genre>Pop</Genre><Rating>80</Rating><PlayCount>7</PlayCount></SongData>";

        /// <summary>
        /// Returns the service's lines of one kind so far. The file does not exist until the first
        /// call, so an empty array stands in for it.
        /// </summary>
        private static string[] Received(string kind)
        {
            string file = Path.Combine(Path.GetTempPath(), "LyricsService", kind + ".txt");
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }

        /// <summary>
        /// A counter that was never counted reads "0", so parsing works on a fresh registry.
        /// </summary>
        private static int Count(RegistryHelper.eCounterType counterType)
        {
            return int.Parse(RegistryHelper.GetKeyByType(counterType));
        }

        // The upload sends the request to its own file of the service and counts its own counter only
        private static void AssertUpload(Action<Song> upload, string kind, RegistryHelper.eCounterType counter, string otherKind, RegistryHelper.eCounterType otherCounter)
        {
            // The lengths taken here make sent the index of the first line the upload appends.
            LyricsXpertConstants.lyricsService = new Service1();
            int sent = Received(kind).Length, otherSent = Received(otherKind).Length;
            int count = Count(counter), otherCount = Count(otherCounter);

            upload(new Song(new FileTrack(Yesterday)));

            // OuterXml puts the whole request on one line, so that line must equal the request
            // exactly, with elements in the order the service reads them.
            Assert.Equal(YesterdayRequest, Received(kind)[sent]);
            Assert.Equal(count + 1, Count(counter));
            // An upload of one kind must not write to the other file or count the other counter.
            Assert.Equal(otherSent, Received(otherKind).Length);
            Assert.Equal(otherCount, Count(otherCounter));
        }

        [Fact]
        public void UpdateLyricsDB_sends_the_song_with_its_verifier_and_counts_it()
        {
            AssertUpload(song => song.updateLyricsDB(), "lyrics", RegistryHelper.eCounterType.InsertedLyricsByUser, "chords", RegistryHelper.eCounterType.InsertedChordsByUser);
        }

        [Fact]
        public void UpdateChordsDB_sends_the_song_and_counts_it()
        {
            AssertUpload(song => song.updateChordsDB(), "chords", RegistryHelper.eCounterType.InsertedChordsByUser, "lyrics", RegistryHelper.eCounterType.InsertedLyricsByUser);
        }

        [Fact]
        public void Uploads_without_a_service_count_nothing_and_an_empty_name_or_artist_throws()
        {
            Song song = new Song(new FileTrack(Yesterday));
            int lyricsCount = Count(RegistryHelper.eCounterType.InsertedLyricsByUser), chordsCount = Count(RegistryHelper.eCounterType.InsertedChordsByUser);
            // Without a service, both uploads return quietly and count nothing.
            LyricsXpertConstants.lyricsService = null;
            song.updateLyricsDB();
            song.updateChordsDB();
            Assert.Equal(lyricsCount, Count(RegistryHelper.eCounterType.InsertedLyricsByUser));
            Assert.Equal(chordsCount, Count(RegistryHelper.eCounterType.InsertedChordsByUser));

            LyricsXpertConstants.lyricsService = new Service1();
            // An empty name or artist must throw ArgumentOutOfRangeException even when a service
            // is set.
            song.songName = string.Empty;
            Assert.Throws<ArgumentOutOfRangeException>(() => song.updateLyricsDB());
            song.songName = "Yesterday";
            song.songArtist = string.Empty;
            Assert.Throws<ArgumentOutOfRangeException>(() => song.updateChordsDB());
        }

        [Fact]
        public void Equals_is_decided_by_lyrics_artist_and_name()
        {
            Song song = new Song(new FileTrack(Yesterday));
            // Album, track, year, disc, genre, rating and play count all differ here, yet the
            // songs are equal because name, artist and lyrics match.
            Assert.True(song.Equals(new Song(new FileTrack("Yesterday\tBeatles\tAnthology\t2\t1996\t20\t2\t3\tRock\t20\t1\tAll my troubles"))));
            Assert.False(song.Equals(new Song(new FileTrack(Yesterday.Replace("All my", "Some")))));
            Assert.False(song.Equals(new Song(new FileTrack(Yesterday.Replace("Beatles", "Wings")))));
            Assert.False(song.Equals(new Song(new FileTrack(Yesterday.Replace("Yesterday", "Today")))));
            // An object that is not a Song is never equal.
            Assert.False(song.Equals("Yesterday"));
        }

        [Fact]
        public void SongData_rows_and_the_song_list_reach_SaveSongs()
        {
            SongData songData = new SongData { Artist = "Beatles", Name = "Yesterday", Album = "Help", songNumber = 13, TrackCount = "14", DiscNumber = "1", DiscCount = "2", SongYear = "1965", Rating = 80 };
            // A row is the prefix and a colon, then artist, name, album, number, track count, disc
            // number, disc count, year and rating joined by " | ", ending in <BR>.
            Assert.Equal("3: Beatles | Yesterday | Help | 13 | 14 | 1 | 2 | 1965 | 80<BR>", songData.ToString("3"));

            songData.playList = songData.ToString("1") + songData.ToString("2");
            LyricsXpertConstants.lyricsService = new Service1();
            int songs = Received("songs").Length;
            // SendFoundThread is called directly here, so the list is sent before the next line
            // runs, as a single line.
            songData.SendFoundThread();
            Assert.Equal(songData.playList, Received("songs")[songs]);

            LyricsXpertConstants.lyricsService = null;
            // With no service the call sends nothing, so the file keeps exactly one new line.
            songData.SendFoundThread();
            Assert.Equal(songs + 1, Received("songs").Length);
        }

        [Fact]
        public void GetLyricsRequestXml_keeps_ampersands_and_angle_brackets_as_text_and_reads_a_null_genre_or_play_count_as_empty()
        {
            // The arguments follow the request's element order: name, artist, album, number, year,
            // verifier, track count, disc number, disc count, lyrics, genre, rating, play count.
            // Genre and play count are null here.
            XmlDocument request = XMLUtils.GetLyricsRequestXml("Rock & Roll", "Led Zeppelin", "<Untitled>", "4", "1971", "V", "8", "1", "1", "It's been a long time", null, "60", null);
            // InnerText gives back "&" and "<Untitled>" unchanged, so the values were stored as
            // text and not parsed as markup.
            Assert.Equal("Rock & Roll", request.SelectSingleNode("/SongData/SongName").InnerText);
            Assert.Equal("<Untitled>", request.SelectSingleNode("/SongData/SongAlbum").InnerText);
            Assert.Equal(string.Empty, request.SelectSingleNode("/SongData/Genre").InnerText);
            Assert.Equal(string.Empty, request.SelectSingleNode("/SongData/PlayCount").InnerText);
            Assert.Equal("60", request.SelectSingleNode("/SongData/Rating").InnerText);
        }

        [Fact]
        public void GetSessionXml_encodes_user_and_MAC_and_holds_the_registry_counters()
        {
            // Counting once makes UNFC non-zero, so the check at the end holds even on a fresh
            // registry.
            RegistryHelper.IncrementCounter(RegistryHelper.eCounterType.NotFoundChordsCounter);
            XmlDocument session = XMLUtils.GetSessionXml();

            Assert.Equal(Environment.UserDomainName, XMLUtils.Decrypt(session.SelectSingleNode("/Session/UserKey").InnerText, false));
            Assert.Equal(XMLUtils.GetMACAddress(), XMLUtils.Decrypt(session.SelectSingleNode("/Session/UserSecKey").InnerText, false));
            // The tags follow eCounterType's order, so index i casts to its counter. DFU reads
            // DateFirstUsed, which GetKeyByType fills with today's date on its first read.
            string[] tags = { "UFL", "UNFL", "UFC", "UNFC", "ILBU", "ICBU", "DFU" };
            for (int i = 0; i < tags.Length; i++)
            {
                Assert.Equal(RegistryHelper.GetKeyByType((RegistryHelper.eCounterType)i), session.SelectSingleNode("/Session/" + tags[i]).InnerText);
            }
            Assert.NotEqual("0", session.SelectSingleNode("/Session/UNFC").InnerText);
        }

        [Fact]
        public void Encrypt_and_Decrypt_round_trip_with_and_without_hashing()
        {
            // A backslash and Hebrew letters check that non-ASCII text survives the round trip.
            // The hashed and plain forms must differ, and each must decrypt with the flag it was
            // made with.
            string text = "DOMAIN\\user שלום";
            string hashed = XMLUtils.Encrypt(text, true), plain = XMLUtils.Encrypt(text, false);
            Assert.NotEqual(hashed, plain);
            Assert.Equal(text, XMLUtils.Decrypt(hashed, true));
            Assert.Equal(text, XMLUtils.Decrypt(plain, false));
        }
    }
}
