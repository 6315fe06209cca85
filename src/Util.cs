using System;
using System.IO;

namespace TrackingANPR
{
    public static class Util
    {
        /// <summary>Makes today's Camera1 to Camera4 \yyyy\MM\dd folders under Program.saveDir.</summary>
        public static void CreateTodayDir()
        {
            CreateTodayDir(0);
        }

        /// <summary>Makes the camera folders of the day that lies daysAhead days after today.</summary>
        public static void CreateTodayDir(int daysAhead)
        {
            DateTime day = DateTime.Today.AddDays(daysAhead);
            for (int i = 1; i <= 4; i++)
            {
                Directory.CreateDirectory(Path.Combine(Program.saveDir, "Camera" + i, day.ToString("yyyy"), day.ToString("MM"), day.ToString("dd")));
            }
        }
    }
}
