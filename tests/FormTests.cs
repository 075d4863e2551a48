using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CynoTia.Resources;
using Xunit;

namespace CynoTia
{
    public class FormTests
    {
        /// <summary>
        /// Reads one column in the list's current item order, so an assertion sees the effect of a
        /// sort.
        /// </summary>
        private static string[] Column(ListView list, int column)
        {
            return list.Items.Cast<ListViewItem>().Select(item => item.SubItems[column].Text).ToArray();
        }

        // What the ListView does on a click on a column header
        private static void ClickColumn(ListView list, int column)
        {
            // OnColumnClick is protected, so reflection raises ColumnClick the way a header click
            // does, with no mouse or message loop.
            typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new ColumnClickEventArgs(column) });
        }

        [Fact]
        public void MainForm_lists_the_library_and_sorts_by_a_clicked_column()
        {
            // Three tracks in FileTrack's field order, with ratings 100, 80 and 0 and an artist in
            // lower case, which makes the case-insensitive sort visible.
            string library = Path.GetTempFileName();
            File.WriteAllLines(library, new[] {
                "Imagine\tJohn Lennon\tImagine\t1\t1971\t10\t1\t1\tRock\t100\t3\tImagine there's no heaven",
                "Yesterday\tbeatles\tHelp\t13\t1965\t14\t1\t1\tPop\t80\t7\tAll my troubles",
                "Hallelujah\tLeonard Cohen\tVarious Positions\t5\t1984\t9\t1\t1\tFolk\t0\t0\tI heard there was a secret chord" });
            Environment.SetEnvironmentVariable("ITUNES_LIBRARY", library);
            try
            {
                MainForm form = new MainForm();
                form.Show();
                // The list view is expected to be the form's first control.
                ListView list = (ListView)form.Controls[0];
                Assert.Equal("Lyrics 3.0", form.Text);
                Assert.Equal(new[] { "Song", "Artist", "Album" }, list.Columns.Cast<ColumnHeader>().Select(header => header.Text));
                Assert.Equal(new[] { "Imagine", "Yesterday", "Hallelujah" }, Column(list, 0));
                Assert.Equal("Help", ((Song)list.Items[1].Tag).songAlbum);
                // Ratings 100, 80 and 0 give images 5, 4 and 0, one step for each 20 rating
                // points.
                Assert.Equal(new[] { 5, 4, 0 }, list.Items.Cast<ListViewItem>().Select(item => item.ImageIndex));

                // The first click on Artist sorts ascending and ignores case, so "beatles" comes
                // before "John Lennon". A second click on the same column reverses the order.
                ClickColumn(list, 1);
                Assert.Equal(new[] { "beatles", "John Lennon", "Leonard Cohen" }, Column(list, 1));
                ClickColumn(list, 1);
                Assert.Equal(new[] { "Leonard Cohen", "John Lennon", "beatles" }, Column(list, 1));
                // After a descending sort, clicking a different column sorts that column
                // ascending.
                ClickColumn(list, 0);
                Assert.Equal(new[] { "Hallelujah", "Imagine", "Yesterday" }, Column(list, 0));
                form.Close();
            }
            finally
            {
                Environment.SetEnvironmentVariable("ITUNES_LIBRARY", null);
                File.Delete(library);
            }
        }

        [Fact]
        public void ClassLanguage_holds_English_then_Hebrew_and_the_window_follows_Language()
        {
            // Every public string[] field of ClassLanguage is one UI text indexed by eLanguage.
            // English must be printable ASCII (space to tilde), and Hebrew must contain a Hebrew
            // letter.
            foreach (FieldInfo field in typeof(ClassLanguage).GetFields().Where(field => field.FieldType == typeof(string[])))
            {
                string[] text = (string[])field.GetValue(null);
                Assert.Equal(2, text.Length);
                Assert.Matches("^[ -~]+$", text[(int)eLanguage.English]);
                Assert.Matches(@"\p{IsHebrew}", text[(int)eLanguage.Hebrew]);
            }

            // The window reads Language when it builds its column headers, so the language is set
            // before the window is constructed.
            ClassLanguage.Language = eLanguage.Hebrew;
            try
            {
                ListView list = (ListView)new MainForm().Controls[0];
                Assert.Equal(new[] { "לפי שיר", "לפי אמן", "לפי אלבום" }, list.Columns.Cast<ColumnHeader>().Select(header => header.Text));
            }
            finally
            {
                ClassLanguage.Language = eLanguage.English;
            }
        }

        [Fact]
        public void ListViewColumnSorter_orders_ascending_descending_or_not_at_all()
        {
            // With SortColumn set but Order left as constructed, Compare returns 0 and the items
            // keep their order.
            ListViewColumnSorter sorter = new ListViewColumnSorter();
            ListViewItem abba = new ListViewItem(new[] { "Waterloo", "Abba" }), beatles = new ListViewItem(new[] { "Help", "Beatles" });
            sorter.SortColumn = 1;
            Assert.Equal(0, sorter.Compare(abba, beatles));
            sorter.Order = SortOrder.Ascending;
            Assert.True(sorter.Compare(abba, beatles) < 0);
            sorter.Order = SortOrder.Descending;
            // Descending flips the sign of the ascending result.
            Assert.True(sorter.Compare(abba, beatles) > 0);
        }

        [Fact]
        public void ListViewColumnSorter_compares_text_ignoring_case()
        {
            ListViewColumnSorter sorter = new ListViewColumnSorter();
            sorter.Order = SortOrder.Ascending;
            // The comparison is on text, not on numbers, so "10" comes before "9" because '1'
            // sorts before '9'.
            Assert.True(sorter.Compare(new ListViewItem("10"), new ListViewItem("9")) < 0);
            Assert.Equal(0, sorter.Compare(new ListViewItem("ABBA"), new ListViewItem("abba")));
        }

        [Fact]
        public void CreateControlRegion_leaves_out_the_top_left_colour()
        {
            // A red 10 by 3 image with blue pixels at x 3 to 7 on row 1. The top-left red counts
            // as the colour to leave out, so the region is only the blue run, with bounds (3, 1,
            // 5, 1).
            Bitmap image = new Bitmap(10, 3);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.Red);
            }
            for (int x = 3; x <= 7; x++)
            {
                image.SetPixel(x, 1, Color.Blue);
            }
            Panel panel = new Panel { BackgroundImage = image };

            BitmapRegion.CreateControlRegion(panel);

            // The control takes the size of its background image.
            Assert.Equal(new Size(10, 3), panel.Size);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                Assert.Equal(new RectangleF(3, 1, 5, 1), panel.Region.GetBounds(graphics));
            }
        }

        [Fact]
        public void CreateControlRegion_grows_a_form_and_drops_its_border_once()
        {
            // For a form, the first call adds 15 to the width and 35 to the height (300 by 200
            // becomes 315 by 235) and removes the border. A second call, with the border already
            // gone, leaves the plain image size.
            Form form = new Form { BackgroundImage = new Bitmap(300, 200) };
            BitmapRegion.CreateControlRegion(form);
            Assert.Equal(new Size(315, 235), form.Size);
            Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
            BitmapRegion.CreateControlRegion(form);
            Assert.Equal(new Size(300, 200), form.Size);
        }

        [Fact]
        public void CalculateLocation_places_the_window_left_where_there_is_room_else_right()
        {
            // The other window sits at W-250 and is 200 wide. The new 150-wide window goes to its
            // left with a 5-pixel gap: W-250-150-5 = W-405, at the same top.
            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            Form other = new Form { Width = 200, Location = new Point(screenWidth - 250, 40) };
            Form formNew = new Form { Width = 150 };
            Utils.calculateLocation(formNew, other);
            Assert.Equal(new Point(screenWidth - 405, 40), formNew.Location);

            // At x 20 there is no room on the left (20-155 is below 0), so the window goes right:
            // 20+200+5 = 225.
            other.Location = new Point(20, 40);
            Utils.calculateLocation(formNew, other);
            Assert.Equal(new Point(225, 40), formNew.Location);
        }

        [Fact]
        public void Rating_and_wizard_resources_give_every_image()
        {
            // WizardResource's bitmap properties are non-public, unlike RatingResource's, so the
            // binding flags differ. The two classes together expect 15 images.
            PropertyInfo[] images = typeof(RatingResource).GetProperties(BindingFlags.Static | BindingFlags.Public)
                .Concat(typeof(WizardResource).GetProperties(BindingFlags.Static | BindingFlags.NonPublic))
                .Where(property => property.PropertyType == typeof(Bitmap)).ToArray();
            Assert.Equal(15, images.Length);
            foreach (PropertyInfo image in images)
            {
                // A resource that cannot load gives null, which fails IsType.
                Assert.IsType<Bitmap>(image.GetValue(null));
            }
        }
    }
}
