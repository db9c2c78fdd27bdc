/*
 * Calls program methods directly, with no screen in between: labels, branches, collections,
 * opening and deleting workspaces, the preview cache, image comparison, the zoomable picture box
 * and two formatters. Most tests build a World, which copies the sample store and opens a
 * workspace on $/Demo. They make one call and compare its result with what that store holds.
 * Because every test derives from TestBase, a dialog that opens without a queued answer fails the
 * test on dispose. Images.Filled supplies solid bitmaps so that pixel differences can be placed
 * exactly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TeamEXPRO.Controls;
using TeamEXPRO.Utility;
using Xunit;

namespace TeamEXPRO.Tests
{
    /// <summary>The public calls that no screen reaches, each doing its work when called.</summary>
    public class CallTests : TestBase
    {
        [Fact]
        public void LabelItems_CreatesLabelThatGetLabelsFindsForOwner()
        {
            var w = new World();
            var readme = w.Item("$/Demo/Main/readme.txt");
            // LabelItems reports success as true. The label must be owned by the workspace owner.
            // Single() fails if GetLabels on the item finds no label or more than one.
            Assert.True(w.Workspace.LabelItems(new List<SourceControlItem> { readme }, "Docs-1", "Readme as described"));
            var label = readme.GetLabels().Single();
            Assert.Equal(new[] { "Docs-1", "Readme as described", w.Workspace.Owner }, new[] { label.Name, label.Comment, label.Owner });
        }

        [Fact]
        public void GetBranches_GivesBranchAndItsSource()
        {
            var w = new World();
            // In the sample store $/Demo/Release is a branch of $/Demo/Main, so asking the Release
            // folder for its branches gives exactly one, whose BranchedFrom is Main.
            var branch = w.Item("$/Demo/Release").GetBranches().Single();
            Assert.Equal(new[] { "$/Demo/Release", "$/Demo/Main" }, new[] { branch.ServerPath, branch.BranchedFrom });
        }

        [Fact]
        public void GetCollections_ListsServersCollections()
        {
            var w = new World();
            var collection = w.Server.GetCollections().Single();
            Assert.Equal(new[] { "DefaultCollection", "Default team project collection of the sample server" }, new[] { collection.Name, collection.Description });
        }

        [Fact]
        public void OpenAndDeleteWorkspace_ByNameAndOwner()
        {
            var w = new World();
            // This is a separate server object that connects to the same store World copied, and
            // it works on the "TestWs" workspace World created.
            var server = Ui.NewServer(null);
            server.Connect();
            var workspace = server.GetWorkspace();
            var user = server.VCS.AuthorizedUser;
            // Opening takes a server folder inside the workspace mapping, and RootItemSet is then
            // filled from that folder, which is why readme.txt appears.
            Assert.True(workspace.OpenWorkspace("TestWs", "$/Demo/Main", user));
            Assert.Contains("$/Demo/Main/readme.txt", server.RootItemSet.Select(i => i.FullServerPath));
            Assert.True(workspace.DeleteWorkspace("TestWs", user));
            // After the delete, neither the named open nor OpenDefaultWorkspace finds a workspace,
            // so both return false.
            Assert.False(workspace.OpenWorkspace("TestWs", "$/Demo/Main", user));
            Assert.False(workspace.OpenDefaultWorkspace());
        }

        [Fact]
        public void PreviewCache_AddsTextAndImageGetsThemAndRemoves()
        {
            var w = new World();
            var image = Path.Combine(Directory.CreateDirectory(Path.Combine(w.Local, "Main")).FullName, "logo.png");
            // A 7x5 PNG is written into the mapped Main folder, then pended as an add and checked
            // in, so logo.png exists on the server for the image cache.
            new Bitmap(7, 5).Save(image, ImageFormat.Png);
            w.Workspace.ImportItem(new LocalItem(null) { FullLocalPath = image }, null, false);
            w.Workspace.CheckIn(w.Pending(), "Add the logo", "", "", "");
            var cache = PreviewServerCacheManager.Instance;
            var readme = w.Item("$/Demo/Main/readme.txt");
            // Add returns the cached content. The readme is expected to match its store copy at
            // changeset 4.
            Assert.Equal(w.Content(4, readme.FullServerPath), cache.Add(readme, PreviewServerCacheManager.CacheType.Text));
            Assert.Equal(w.Content(4, readme.FullServerPath), cache.GetText(readme.FullServerPath));
            // _id is the cache's next id. Adding the same path again returns the text without
            // advancing it, so a duplicate Add makes no second entry.
            var next = cache._id;
            Assert.Equal(w.Content(4, readme.FullServerPath), cache.Add(readme, PreviewServerCacheManager.CacheType.Text));
            Assert.Equal(next, cache._id);
            // With CacheType.Image, Add returns an Image, and it keeps the bitmap's 7x5 size.
            Assert.Equal(new Size(7, 5), ((Image)cache.Add(w.Item("$/Demo/Main/logo.png"), PreviewServerCacheManager.CacheType.Image)).Size);
            Assert.Equal(new Size(7, 5), cache.GetImage("$/Demo/Main/logo.png").Size);
            cache.Remove(readme.FullServerPath);
            // After Remove, GetText gives an empty string rather than failing, and Exists is
            // false.
            Assert.Equal("", cache.GetText(readme.FullServerPath));
            Assert.False(cache.Exists(readme.FullServerPath));
        }

        [Fact]
        public void ScanPicture_CountsDifferingPixelsAndShowsResult()
        {
            var compare = new CompareImageControl();
            var source = Images.Filled(3, 2, Color.Blue);
            var other = Images.Filled(3, 2, Color.Blue);
            // The two 3x2 blue bitmaps differ only at (0,0) and (2,1), so exactly two pixels
            // differ.
            other.SetPixel(0, 0, Color.Green);
            other.SetPixel(2, 1, Color.Green);
            compare.ScanPicture(source, other, CompareImageControl.ResultMode.Red);
            Assert.Equal(2, compare.NumDifferences);
            // The result image shown in pictureBoxEx1 keeps the 3x2 size of the compared images.
            Assert.Equal(new Size(3, 2), Modal.Find<PictureBoxEx>(compare, "pictureBoxEx1").Image.Size);
        }

        [Fact]
        public void PictureBoxEx_DescribesImageAndZooms()
        {
            var box = new PictureBoxEx();
            using (Ui.Host(box))
            {
                box.Image = new Bitmap(64, 48);
                // new Bitmap(w, h) defaults to 32bpp ARGB, which the information label reports.
                Assert.Equal("64x48, 32Bpp, ARGB", Modal.Find<Label>(box, "ImageInformation").Text);
                Modal.Find<Button>(box, "ButtonZoomIn").PerformClick();
                Assert.Equal(125, Modal.Find<TrackBar>(box, "ZoomLevel").Value);
                // One zoom-in step gives 125 percent, and the scroll area is the image scaled by
                // it: 64 × 1.25 = 80 and 48 × 1.25 = 60.
                Assert.Equal(new Size(80, 60), box.AutoScrollMinSize);
                box.Image = null;
                Assert.Null(box.Image);
            }
        }

        [Theory]
        [InlineData("Notes.TXT", ".txt")]
        [InlineData("Makefile", "")]
        [InlineData(null, "")]
        public void FileType_GivesLowercasedExtensionWithoutRegistry(string name, string type)
        {
            // The extension is lowercased, and a name with no extension or a null name gives "".
            Assert.Equal(type, FileType.Get(name));
        }

        /// <summary>
        /// Sizes round up to whole kilobytes: 1 byte gives 1 KB, 1536 bytes (1.5 KB) gives 2 KB, 0
        /// gives 0 KB, and 1048576 gives 1,024 KB with a group separator.
        /// </summary>
        [Theory]
        [InlineData(0, "0 KB")]
        [InlineData(1, "1 KB")]
        [InlineData(1024, "1 KB")]
        [InlineData(1536, "2 KB")]
        [InlineData(1048576, "1,024 KB")]
        public void FileSize_IsExplorerStyleWholeKilobytes(long size, string text)
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // The invariant culture makes the group separator a comma, whatever the machine's
            // culture. The old culture is restored in finally so later tests on this thread are
            // not affected.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Assert.Equal(text, FileSize.ToString(size));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ServerLocationControl_HoldsWhatIsTypedWithPort8080()
        {
            var control = new ServerLocationControl();
            using (Ui.Host(control))
            {
                Modal.Find<TextBox>(control, "TFSLocation").Text = "tfs.example";
                Modal.Find<TextBox>(control, "LoginUserName").Text = "ann";
                // Url, UserName and Port are non-public instance properties, so they are read by
                // reflection.
                Func<string, object> read = name => typeof(ServerLocationControl).GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
                // Port was never typed, so it comes back as the decimal 8080.
                Assert.Equal(new object[] { "tfs.example", "ann", 8080m }, new[] { read("Url"), read("UserName"), read("Port") });
            }
        }
    }

    public static class Images
    {
        public static Bitmap Filled(int width, int height, Color color)
        {
            // The pixel format is given explicitly so both bitmaps of a comparison share it.
            var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            for (var x = 0; x < width; x++)
                for (var y = 0; y < height; y++)
                    bitmap.SetPixel(x, y, color);
            return bitmap;
        }
    }
}
