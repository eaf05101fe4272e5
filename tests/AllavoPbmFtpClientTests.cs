/*
 * Runs the FTP client end to end against a local pyftpdlib server serving _root/ftp. Start writes
 * two FtpDownloadSettings entries to FtpSettings.xml and calls the inherited OnStart. The test
 * checks that missing files arrive, existing local files are kept, and nothing is fetched after
 * OnStop or after a failed restart.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PrisaZo;
using Xunit;

public class AllavoPbmFtpClientTests : AllavoPbmFtpClient
{
    string _root = Path.GetTempPath() + Guid.NewGuid();

    void Put(string name, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(_root + name));
        File.WriteAllText(_root + name, text);
    }

    string Read(string name) => File.Exists(_root + name) ? File.ReadAllText(_root + name) : "";

    void Start(string second)
    {
        // Maps server folder f to _root plus f, polled each second, with no login set.
        string Entry(string f) => $"<FtpDownloadSettings><FtpUrl>ftp://127.0.0.1:2199{f}/</FtpUrl><LocalFolder>{_root}{f}</LocalFolder><IntervalSeconds>1</IntervalSeconds></FtpDownloadSettings>";
        File.WriteAllText("FtpSettings.xml", $"<ArrayOfFtpDownloadSettings>{Entry("/a")}{Entry(second)}</ArrayOfFtpDownloadSettings>");
        OnStart(null);
    }

    [Fact]
    public void DownloadsMissingFilesUntilStop()
    {
        Put("/ftp/a/1", "one\n");
        Put("/ftp/a/2", "server");
        Put("/a/2", "kept");
        Put("/ftp/b/3", "two\n");
        var server = Process.Start("/usr/bin/python3", $"-m pyftpdlib -i 127.0.0.1 -p 2199 -d {_root}/ftp");
        Start("/b");
        SpinWait.SpinUntil(() => File.Exists(_root + "/a/1") && File.Exists(_root + "/b/3"), 9000);
        OnStop();
        Put("/ftp/a/4", "late");
        // Port "2199x" makes the URI invalid, so this restart must throw.
        Assert.Throws<UriFormatException>(() => Start("x"));
        Thread.Sleep(2500);
        server.Kill();
        Assert.Equal("one\nkepttwo\n", Read("/a/1") + Read("/a/2") + Read("/b/3") + Read("/a/4"));
    }
}
