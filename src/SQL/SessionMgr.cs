using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using MiniExcelLibs;
using TGMTcs;

namespace TrackingANPR.SQL
{
    /// <summary>The sessions stored in the database that TGMTsqlite.LoadDatabase opened.</summary>
    public static class SessionMgr
    {
        const string TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
        static readonly object m_locker = new object();
        static SQLiteConnection m_tableCreatedOn;

        // The open connection, with the table created on it if missing. Callers hold m_locker.
        static SQLiteConnection Connection()
        {
            SQLiteConnection connection = TGMTsqlite.GetInstance().connection;
            if (connection != m_tableCreatedOn)
            {
                using (SQLiteCommand command = new SQLiteCommand(
                    "CREATE TABLE IF NOT EXISTS sessions (ID INTEGER PRIMARY KEY AUTOINCREMENT, CameraID TEXT, Text TEXT, " +
                    "Alphanumeric TEXT, Score REAL, TextScore REAL, ImagePlatePath TEXT, ImageFramePath TEXT, Time TEXT)", connection))
                {
                    command.ExecuteNonQuery();
                }
                m_tableCreatedOn = connection;
            }
            return connection;
        }

        public static void AddSession(Session session)
        {
            lock (m_locker)
            {
                using (SQLiteCommand command = new SQLiteCommand(
                    "INSERT INTO sessions (CameraID, Text, Alphanumeric, Score, TextScore, ImagePlatePath, ImageFramePath, Time) " +
                    "VALUES (@camera, @text, @alphanumeric, @score, @textScore, @platePath, @framePath, @time)", Connection()))
                {
                    command.Parameters.AddWithValue("@camera", session.CameraID);
                    command.Parameters.AddWithValue("@text", session.Text);
                    command.Parameters.AddWithValue("@alphanumeric", session.Alphanumeric);
                    command.Parameters.AddWithValue("@score", session.Score);
                    command.Parameters.AddWithValue("@textScore", session.TextScore);
                    command.Parameters.AddWithValue("@platePath", session.ImagePlatePath);
                    command.Parameters.AddWithValue("@framePath", session.ImageFramePath);
                    command.Parameters.AddWithValue("@time", session.Time.ToString(TIME_FORMAT, CultureInfo.InvariantCulture));
                    command.ExecuteNonQuery();
                }
            }
        }

        public static int CountTotalSession()
        {
            lock (m_locker)
            {
                using (SQLiteCommand command = new SQLiteCommand("SELECT COUNT(*) FROM sessions", Connection()))
                {
                    return Convert.ToInt32(command.ExecuteScalar());
                }
            }
        }

        /// <summary>The sessions from from's day through to's day inclusive, newest first.</summary>
        public static List<Session> GetSessions(DateTime from, DateTime to)
        {
            List<Session> sessions = new List<Session>();
            lock (m_locker)
            {
                using (SQLiteCommand command = new SQLiteCommand(
                    "SELECT CameraID, Text, Alphanumeric, Score, TextScore, ImagePlatePath, ImageFramePath, Time FROM sessions " +
                    "WHERE Time >= @from AND Time < @to ORDER BY Time DESC, ID DESC", Connection()))
                {
                    command.Parameters.AddWithValue("@from", from.Date.ToString(TIME_FORMAT, CultureInfo.InvariantCulture));
                    command.Parameters.AddWithValue("@to", to.Date.AddDays(1).ToString(TIME_FORMAT, CultureInfo.InvariantCulture));
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            sessions.Add(new Session
                            {
                                CameraID = reader.GetString(0),
                                Text = reader.GetString(1),
                                Alphanumeric = reader.GetString(2),
                                Score = (float)reader.GetDouble(3),
                                TextScore = (float)reader.GetDouble(4),
                                ImagePlatePath = reader.GetString(5),
                                ImageFramePath = reader.GetString(6),
                                Time = DateTime.ParseExact(reader.GetString(7), TIME_FORMAT, CultureInfo.InvariantCulture)
                            });
                        }
                    }
                }
            }
            return sessions;
        }

        /// <summary>Writes an .xlsx of the sessions from from's day through to's day; false when the export fails.</summary>
        public static bool ExportExcel(string path, DateTime from, DateTime to)
        {
            try
            {
                var rows = GetSessions(from, to).Select(s => new Dictionary<string, object>
                {
                    { "Thời gian", s.Time.ToString(TIME_FORMAT, CultureInfo.InvariantCulture) },
                    { "Camera", s.CameraID },
                    { "Biển số", s.Text },
                    { "Điểm vùng biển số", s.Score },
                    { "Điểm đọc", s.TextScore },
                    { "Ảnh biển số", s.ImagePlatePath },
                    { "Ảnh toàn cảnh", s.ImageFramePath }
                }).ToList();
                MiniExcel.SaveAs(path, rows, overwriteFile: true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
