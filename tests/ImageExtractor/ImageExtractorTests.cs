using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JalleTec.Media.Core.ImageExtractor;
using StreamCatcher.Tests.StreamCatcher;
using Xunit;

namespace StreamCatcher.Tests.ImageExtractor
{
    public class ImageExtractorTests
    {
        /// <summary>The page loads in the browser engine that Mono's WebBrowser is given (MONO_BROWSER_ENGINE=webkit).</summary>
        [Fact]
        public void APageYieldsItsImagesEachWithTheLinkAroundIt()
        {
            using (var site = new ImageSite())
            {
                var extractor = new JalleTec.Media.Core.ImageExtractor.ImageExtractor();
                BindingList<ImageItem> items = null;
                // Items are read only on a 100 percent report; earlier reports arrive while images
                // are still downloading.
                extractor.LoadingProgress += (s, e) => { if (e.ProgressPercentage == 100) items = extractor.GetImageItems(); };

                extractor.SiteUrl = new Uri(site.Address + "page.html");

                Assert.True(ProgramRunner.WaitUntil(() => items != null && items.Count == 3, 20000));
                Assert.Equal(new[] { "10.png", "20.png", "30.png" }, items.Select(i => i.Name).OrderBy(n => n));
                Assert.Equal(new[] { 10, 20, 30 }, items.Select(i => i.Width).OrderBy(w => w));
                // The relative link "40.png" resolves against the page address; an image outside
                // any link has no link.
                Assert.Equal(new Uri(site.Address + "40.png"), items.Single(i => i.Name == "20.png").LinkUri);
                Assert.Null(items.Single(i => i.Name == "10.png").LinkUri);
            }
        }

        [Fact]
        public void AnImageThatNoWebRequestServesIsSkippedAndTheOthersLoad()
        {
            using (var site = new ImageSite())
            {
                var extractor = new JalleTec.Media.Core.ImageExtractor.ImageExtractor();
                int loaded = 0;
                extractor.LoadingProgress += (s, e) => { if (e.ProgressPercentage == 100) loaded++; };

                extractor.SiteUrl = new Uri(site.Address + "inline.html");

                Assert.True(ProgramRunner.WaitUntil(() => loaded == 2, 20000));
                // The inline data image is skipped, so only the served 10.png is listed.
                Assert.Equal(new[] { "10.png" }, extractor.GetImageItems().Select(i => i.Name));
            }
        }

        [Fact]
        public void ANewAddressDuringTheDownloadsShowsOnlyTheNewPage()
        {
            using (var site = new ImageSite())
            {
                var extractor = new JalleTec.Media.Core.ImageExtractor.ImageExtractor();
                bool switched = false;
                var counts = new List<int>();
                extractor.LoadingProgress += (s, e) =>
                {
                    // The switch happens on the first partial report, while the gallery's images
                    // are still downloading.
                    if (switched && e.ProgressPercentage == 100)
                    {
                        counts.Add(extractor.GetImageItems().Count);
                    }
                    else if (!switched && e.ProgressPercentage < 100)
                    {
                        // The first image of the gallery is in; the next address has no images.
                        switched = true;
                        extractor.SiteUrl = new Uri(site.Address + "empty.html");
                    }
                };

                extractor.SiteUrl = new Uri(site.Address + "page.html");

                Assert.True(ProgramRunner.WaitUntil(() => counts.Count >= 2, 20000));
                // Pumps a further 500 ms so that late reports from the first page would still
                // reach counts and fail the check.
                ProgramRunner.Pump(500);
                Assert.All(counts, c => Assert.Equal(0, c));
            }
        }
    }
}
