using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace ZALDATIX.ERP.Core.Helpers
{
    public static class FileHelper
    {
        /// <summary>
        /// Downloads a file into the temporary folder under its own name, reporting the progress, and returns its path.
        /// </summary>
        public static async Task<string> DownloadFileInTemporaryFolderAsync(string uri, DownloadProgressChangedEventHandler progressChanged)
        {
            var address = new Uri(uri);
            var path = Path.Combine(Path.GetTempPath(), Path.GetFileName(address.LocalPath));

            using (var client = new WebClient())
            {
                if (progressChanged != null)
                    client.DownloadProgressChanged += progressChanged;

                await client.DownloadFileTaskAsync(address, path);
            }

            return path;
        }
    }
}
