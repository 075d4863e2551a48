/*
 * Lists the file tracks of the iTunes library in a details view, with song, artist and album
 * columns titled in the current UI language and a star image for each song's rating. Each row
 * carries its Song in its Tag, and clicking a column header re-sorts the rows through the shared
 * column sorter.
 */
using System.Drawing;
using System.Windows.Forms;
using CynoTia.Resources;

namespace CynoTia
{
    /// <summary>
    /// The main window: the songs of the iTunes library, sorted by a clicked column
    /// </summary>
    class MainForm : Form
    {
        private ListView listViewSongs = new ListView();
        private ListViewColumnSorter lvwColumnSorter = new ListViewColumnSorter();

        public MainForm()
        {
            // The language's position in its enum picks the text from each ClassLanguage array, so
            // Hebrew reads index 1.
            int language = (int)ClassLanguage.Language;
            this.Text = "Lyrics " + LyricsXpertConstants.softwareVersion;
            this.Size = new Size(600, 400);
            listViewSongs.View = View.Details;
            listViewSongs.Dock = DockStyle.Fill;
            listViewSongs.Columns.Add(ClassLanguage.sSong[language], 200);
            listViewSongs.Columns.Add(ClassLanguage.sArtist[language], 170);
            listViewSongs.Columns.Add(ClassLanguage.sAlbum[language], 170);
            // The star image of a song is its rating (0 to 100) over 20
            listViewSongs.SmallImageList = new ImageList();
            listViewSongs.SmallImageList.Images.AddRange(new Image[] { RatingResource.zeroStars, RatingResource.oneStars,
                RatingResource.twoStars, RatingResource.threeStars, RatingResource.fourStars, RatingResource.fiveStars });
            listViewSongs.ListViewItemSorter = lvwColumnSorter;
            listViewSongs.ColumnClick += new ColumnClickEventHandler(listViewSongs_ColumnClick);

            // Only the file tracks of the library are listed
            foreach (object track in new iTunesLib.iTunesApp().LibraryPlaylist.Tracks)
            {
                iTunesLib.IITFileOrCDTrack fileTrack = track as iTunesLib.IITFileOrCDTrack;
                if (fileTrack != null)
                {
                    Song song = new Song(fileTrack);
                    // Integer division maps the rating to an image index: a rating of 60 gives
                    // index 3, three stars, and so does 70.
                    ListViewItem item = new ListViewItem(new string[] { song.songName, song.songArtist, song.songAlbum }, fileTrack.Rating / 20);
                    // The Tag keeps the Song with its row, so code that reads a row can get the
                    // song back.
                    item.Tag = song;
                    listViewSongs.Items.Add(item);
                }
            }
            this.Controls.Add(listViewSongs);
        }

        // Ascending on a new column, the same column again flips the order
        private void listViewSongs_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == lvwColumnSorter.SortColumn && lvwColumnSorter.Order == SortOrder.Ascending)
            {
                lvwColumnSorter.Order = SortOrder.Descending;
            }
            else
            {
                lvwColumnSorter.Order = SortOrder.Ascending;
            }
            // The new column is stored only after the check above, which needs the previous column
            // to tell a repeated click from a new one.
            lvwColumnSorter.SortColumn = e.Column;
            listViewSongs.Sort();
        }
    }
}
