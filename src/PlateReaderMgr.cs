using System.Drawing;

namespace TrackingANPR
{
    /// <summary>The one plate reader of the program, shared by every camera's Recognize task.</summary>
    public class PlateReaderMgr
    {
        static readonly PlateReaderMgr m_instance = new PlateReaderMgr();
        readonly TGMT.PlateReader m_reader = new TGMT.PlateReader();
        readonly object m_locker = new object();

        public static PlateReaderMgr GetInstance()
        {
            return m_instance;
        }

        public TGMT.VehiclePlate Read(Bitmap bmp)
        {
            lock (m_locker)
            {
                return m_reader.Read(bmp);
            }
        }
    }
}
