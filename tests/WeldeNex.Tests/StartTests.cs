using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using WeldeNex.Models;
using Xunit;

namespace WeldeNex.Tests
{
    /// <summary>
    /// Tests in one collection run one after another, so changing the static
    /// XPlaneFiles.xplane_path here cannot leak into a test running alongside.
    /// </summary>
    [Collection("server")]
    public class StartTests
    {
        readonly Server server;
        public StartTests(Server server) { this.server = server; }

        [Fact]
        public async Task StartImportsTheStandInAndAnswersTheSelfTestBehindTheLicenceGate()
        {
            using (var db = new aviatorContext())
            {
                Assert.Equal(3, db.Airports.Count());
                Assert.Equal(7, db.EarthNav.Count());
                Assert.Equal(3, db.EarthFix.Count());
                Assert.Equal(3, db.Aircraft.Count());
                Assert.Equal(2, db.Fpl.Count());
            }
            // With the licence invalid, /Error/Test must still answer while /Aircraft/Index is
            // redirected to /Error/Index/1.
            Assert.False(SkScConfig.licenseValid);

            var client = server.Client();
            Assert.Equal("OK", await client.GetStringAsync("/Error/Test"));
            var response = await client.GetAsync("/Aircraft/Index");
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            Assert.Equal("/Error/Index/1", response.Headers.Location.OriginalString);
        }

        [Fact]
        public void BackupAtStartMarksTheUpdateOnlyOnceTheCopyIsDone()
        {
            string data = Path.Combine(server.Folder, "Data");
            File.WriteAllText(Path.Combine(data, "update.inf"), "New airport data");
            string xplane = XPlaneFiles.xplane_path;
            try
            {
                // a file where the backups folder would go: the copy fails and the flag stays
                XPlaneFiles.xplane_path = Path.Combine(server.Folder, "appsettings.json");
                SkScLogger.checkForBackup();
                Assert.True(File.Exists(Path.Combine(data, "update.inf")));
                Assert.False(File.Exists(Path.Combine(data, "updated.inf")));

                // Restoring the path shows that the same pending update.inf is backed up on the
                // next call.
                XPlaneFiles.xplane_path = xplane;
                SkScLogger.checkForBackup();
                Assert.False(File.Exists(Path.Combine(data, "update.inf")));
                Assert.True(File.Exists(Path.Combine(SkScLogger.last_backup, "skyscout.db")));
                Assert.Equal(2, SkScLogger.updateStatus());
            }
            finally
            {
                // This runs even if an assert fails, so later tests get the real path and no
                // leftover updated.inf.
                XPlaneFiles.xplane_path = xplane;
                File.Delete(Path.Combine(data, "updated.inf"));
            }
        }
    }
}
