using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using JalleTec.Media.Core.ImageExtractor;
using Xunit;

namespace StreamCatcher.Tests.ImageExtractor
{
    public class ImageItemTests
    {
        [Fact]
        public void ItemInABindingListReportsCheckAndShowsSizeAndResolution()
        {
            // The invariant culture fixes the decimal point in "2.00 KB".
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var item = new ImageItem { Image = new Bitmap(40, 30), ContentLength = 2048 };
            var list = new BindingList<ImageItem> { item };
            ListChangedType? changed = null;
            list.ListChanged += (s, e) => changed = e.ListChangedType;

            // The item must report its property change for the list to raise ItemChanged.
            item.Checked = true;

            Assert.Equal(ListChangedType.ItemChanged, changed);
            // 2048 / 1024 gives 2.00 KB; below 1024 the size stays in bytes, as "999 B" shows.
            Assert.Equal("2.00 KB", item.Size);
            Assert.Equal("40 * 30 px", item.Resolution);
            Assert.Equal("999 B", new ImageItem { ContentLength = 999 }.Size);
        }
    }
}
