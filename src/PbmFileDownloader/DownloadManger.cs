/*
 * Polls an FTP folder on a timer and copies each listed file that is not yet in a local folder.
 * The constructor sets the interval in milliseconds and hooks Elapsed to Poll. Poll lists names
 * with NLST, then fetches each missing one with RETR through Open, which resolves the name against
 * the folder URL. Any failure is logged and ends that poll.
 */
using System;
using System.IO;
using System.Net;
using System.Timers;
using log4net;

namespace PbmFileDownloader
{
    public class DownloadManger : Timer
    {
        static readonly ILog Log = LogManager.GetLogger(typeof(DownloadManger));

        FtpDownloadSettings _settings;
        Uri _folder;

        public DownloadManger(FtpDownloadSettings settings) : base(settings.IntervalSeconds * 1000)
        {
            _settings = settings;
            _folder = new Uri(settings.FtpUrl);
            Elapsed += (s, e) => Poll();
        }

        void Poll()
        {
            try
            {
                Directory.CreateDirectory(_settings.LocalFolder);
                foreach (var name in new StreamReader(Open("", "NLST")).ReadToEnd().Split('\r', '\n'))
                {
                    var path = Path.Combine(_settings.LocalFolder, name);
                    // Skips the blank entries left by splitting CRLF lines and any file already
                    // present, so local copies are never overwritten.
                    if (name == "" || File.Exists(path))
                        continue;
                    using (var ftp = Open(name, "RETR"))
                    using (var file = File.Create(path))
                        ftp.CopyTo(file);
                    Log.Info("Downloaded " + path);
                }
            }
            catch (Exception ex)
            {
                Log.Error(_folder, ex);
            }
        }

        Stream Open(string name, string method)
        {
            var request = WebRequest.Create(new Uri(_folder, name));
            request.Method = method;
            request.Credentials = new NetworkCredential(_settings.UserName, _settings.Password);
            return request.GetResponse().GetResponseStream();
        }
    }
}
