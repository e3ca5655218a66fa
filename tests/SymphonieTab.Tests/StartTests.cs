/*
 * Downloads a local file by its file URI through FileHelper. The 100,000-byte copy must land
 * directly in the temp folder with the same name and bytes, and the last progress reported must be
 * 100.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;
using ZALDATIX.ERP.Core.Helpers;

namespace SymphonieTab.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task The_update_is_downloaded_into_the_temporary_folder_with_its_progress()
        {
            // The source sits in its own subfolder, so it is a different file from the copy that
            // lands in the temp folder itself.
            var source = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(source);
            // A random file name keeps the copy from meeting a file of the same name already in
            // the temp folder.
            var file = Path.Combine(source, "SymphonieTabSetup-" + Guid.NewGuid().ToString("N") + ".exe");
            File.WriteAllBytes(file, new byte[100000]);
            int lastProgress = -1;

            var downloaded = await FileHelper.DownloadFileInTemporaryFolderAsync(new Uri(file).AbsoluteUri, (sender, e) => lastProgress = e.ProgressPercentage);

            Assert.Equal(Path.Combine(Path.GetTempPath(), Path.GetFileName(file)), downloaded);
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(downloaded));
            Assert.Equal(100, lastProgress);
        }
    }
}
