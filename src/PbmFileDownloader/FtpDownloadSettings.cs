/*
 * One FTP source: folder URL, login, local target folder and poll interval in seconds.
 */
namespace PbmFileDownloader
{
    public class FtpDownloadSettings
    {
        public string FtpUrl;
        public string UserName;
        public string Password;
        public string LocalFolder;
        public int IntervalSeconds;
    }
}
