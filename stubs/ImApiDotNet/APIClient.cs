// Stand-in for the MAS SMS gateway's .NET client (ImApiDotNet.APIClient), written for this
// project's tests and example. The real client cannot be had. This one connects to nothing:
// it checks its arguments, accepts messages into a static in-memory list (AcceptedMessages),
// and reports each accepted message once, as delivered, through receiveRPT.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ImApiDotNet
{
    /// <summary>
    /// MAS 短信网关客户端的替身：init 建立会话，sendSM 接收短信，receiveRPT 取回执，release 结束会话。
    /// 返回 0 表示成功，负数表示失败。
    /// </summary>
    public class APIClient
    {
        private static readonly object sync = new object();
        private static readonly List<AcceptedMessage> accepted = new List<AcceptedMessage>();
        private static long lastId;

        // messages accepted by this session whose delivery report has not been handed out yet
        private readonly Queue<AcceptedMessage> unreported = new Queue<AcceptedMessage>();
        private bool initialised;

        /// <summary>
        /// Every message accepted so far, by any client, in order of acceptance (read-only).
        /// </summary>
        public static ReadOnlyCollection<AcceptedMessage> AcceptedMessages
        {
            get
            {
                lock (sync)
                {
                    return new List<AcceptedMessage>(accepted).AsReadOnly();
                }
            }
        }

        /// <summary>
        /// Opens a session with the gateway at <paramref name="ip"/>.
        /// Returns 0 on success, -1 when the address or user is missing.
        /// </summary>
        public int init(string ip, string user, string password, string apiCode, string database)
        {
            if (string.IsNullOrWhiteSpace(ip) || string.IsNullOrWhiteSpace(user))
            {
                initialised = false;
                return -1;
            }
            initialised = true;
            return 0;
        }

        /// <summary>
        /// Accepts one message for <paramref name="mobile"/>. <paramref name="smID"/> is the caller's
        /// id for it (used in the delivery report); 0 lets the client assign one.
        /// Returns 0 on success, -2 without a session, -3 when mobile or content is empty.
        /// </summary>
        public int sendSM(string mobile, string content, long smID)
        {
            if (!initialised)
            {
                return -2;
            }
            if (string.IsNullOrWhiteSpace(mobile) || string.IsNullOrEmpty(content))
            {
                return -3;
            }
            lock (sync)
            {
                long id = ++lastId;
                AcceptedMessage message = new AcceptedMessage(id, smID != 0 ? smID : id, mobile.Trim(), content, DateTime.Now);
                accepted.Add(message);
                unreported.Enqueue(message);
            }
            return 0;
        }

        /// <summary>
        /// Delivery reports for the messages this session accepted and has not reported yet:
        /// each accepted message is reported once, as delivered (code 0).
        /// </summary>
        public RPTItem[] receiveRPT()
        {
            List<RPTItem> items = new List<RPTItem>();
            if (!initialised)
            {
                return items.ToArray();
            }
            lock (sync)
            {
                while (unreported.Count > 0)
                {
                    AcceptedMessage message = unreported.Dequeue();
                    items.Add(new RPTItem(message.SmID, message.Mobile, 0, "DELIVRD",
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// Ends the session. Messages not yet reported stay in AcceptedMessages but are no longer reported.
        /// </summary>
        public void release()
        {
            lock (sync)
            {
                unreported.Clear();
            }
            initialised = false;
        }
    }

    /// <summary>
    /// A message the stand-in accepted (what a test reads from APIClient.AcceptedMessages).
    /// </summary>
    public sealed class AcceptedMessage
    {
        internal AcceptedMessage(long id, long smID, string mobile, string content, DateTime acceptTime)
        {
            Id = id;
            SmID = smID;
            Mobile = mobile;
            Content = content;
            AcceptTime = acceptTime;
        }

        /// <summary>Id the client assigned on acceptance (1, 2, 3, ...).</summary>
        public long Id { get; private set; }
        /// <summary>The caller's id for the message, as reported by RPTItem.getSmID().</summary>
        public long SmID { get; private set; }
        public string Mobile { get; private set; }
        public string Content { get; private set; }
        public DateTime AcceptTime { get; private set; }
    }
}
