// Stand-in for the MAS SMS gateway's .NET client (ImApiDotNet.RPTItem), written for this
// project's tests and example: a delivery report handed out by APIClient.receiveRPT.
namespace ImApiDotNet
{
    /// <summary>
    /// 短信回执：短信ID、手机号、状态码（0 = 已送达）、描述、回执时间（yyyy-MM-dd HH:mm:ss）。
    /// </summary>
    public class RPTItem
    {
        private readonly long smID;
        private readonly string mobile;
        private readonly int code;
        private readonly string desc;
        private readonly string rptTime;

        internal RPTItem(long smID, string mobile, int code, string desc, string rptTime)
        {
            this.smID = smID;
            this.mobile = mobile;
            this.code = code;
            this.desc = desc;
            this.rptTime = rptTime;
        }

        public long getSmID() { return smID; }
        public string getMobile() { return mobile; }
        public int getCode() { return code; }
        public string getDesc() { return desc; }
        public string getRptTime() { return rptTime; }
    }
}
