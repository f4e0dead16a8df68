namespace DockingModule
{
    /// <summary>
    /// One docking plugin response, copied out of the native callback for DockingService.Update.
    /// </summary>
    public class CMessage
    {
        public int nResponseID;
        public int nRequestID;
        public int nRetCode;
        public int nResponseType;
        public byte[] strInfo;
        public uint nLength;
        public string strInfo2;
    }
}
