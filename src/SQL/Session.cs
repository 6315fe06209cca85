using System;

namespace TrackingANPR.SQL
{
    /// <summary>One recognised plate, as stored in the table sessions.</summary>
    public class Session
    {
        public string CameraID { get; set; } = "";
        public string Text { get; set; } = "";
        public string Alphanumeric { get; set; } = "";
        public float Score { get; set; }
        public float TextScore { get; set; }
        public string ImagePlatePath { get; set; } = "";
        public string ImageFramePath { get; set; } = "";
        public DateTime Time { get; set; } = DateTime.Now;
    }
}
