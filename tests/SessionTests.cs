/*
 * Checks SessionMgr's storing, counting and Excel export against a new SQLite file in each test's
 * folder, and the per-camera day folders made by Util.CreateTodayDir. Store is shared with
 * DialogTests and adds a camera-1 session with fixed scores.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiniExcelLibs;
using TGMTcs;
using TrackingANPR.SQL;
using Xunit;

namespace TrackingANPR.Tests
{
    public class SessionTests : InTempFolder
    {
        public SessionTests()
        {
            // A new database per test keeps counts and reports from seeing rows from other tests.
            TGMTsqlite.GetInstance().LoadDatabase("db.sqlite3");
        }

        internal static void Store(string text, DateTime time, string framePath = "")
        {
            SessionMgr.AddSession(new Session { CameraID = "1", Text = text, Score = 0.9f, TextScore = 0.8f, ImageFramePath = framePath, Time = time });
        }

        [Fact]
        public void ReportOfNowHoldsTodaysPlatesAlone()
        {
            Store("51G-123.45", DateTime.Now);
            Store("30A-999.99", DateTime.Now.AddDays(-1));

            // With from and to both now, only today's row is exported; yesterday's plate is left
            // out.
            Assert.True(SessionMgr.ExportExcel("report.xlsx", DateTime.Now, DateTime.Now));
            var plates = MiniExcel.Query("report.xlsx", useHeaderRow: true)
                .Select(row => ((IDictionary<string, object>)row)["Biển số"]).ToList();
            Assert.Equal(new object[] { "51G-123.45" }, plates);

            // Exporting into a folder that does not exist returns false instead of throwing.
            Assert.False(SessionMgr.ExportExcel(Path.Combine("no_such_folder", "report.xlsx"), DateTime.Now, DateTime.Now));
        }

        [Fact]
        public void CountFollowsWhatIsStored()
        {
            Assert.Equal(0, SessionMgr.CountTotalSession());
            Store("51G-123.45", DateTime.Now);
            Store("30A-999.99", DateTime.Now.AddDays(-3));
            Assert.Equal(2, SessionMgr.CountTotalSession());
        }

        [Fact]
        public void TodaysAndTomorrowsCameraFoldersAreMade()
        {
            Program.saveDir = "";
            Util.CreateTodayDir();
            // An offset of 1 makes tomorrow's folders. Each of Camera1 to Camera4 gets a
            // year\month\day path under saveDir.
            Util.CreateTodayDir(1);
            foreach (DateTime day in new[] { DateTime.Today, DateTime.Today.AddDays(1) })
            {
                for (int camera = 1; camera <= 4; camera++)
                    Assert.True(Directory.Exists(Path.Combine("Camera" + camera, day.ToString("yyyy"), day.ToString("MM"), day.ToString("dd"))));
            }
        }
    }
}
