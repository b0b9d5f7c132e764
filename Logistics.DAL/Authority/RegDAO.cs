/*
 * Keeps the registration data in TB_Reg as key/value rows and answers whether the product is
 * registered. HasReged needs a non-blank registration-code row plus the days row and the
 * start-date row, which it decrypts with DES through EncryptionHelper and then parses. Reg writes
 * or updates the code row. GetSn turns a source string into a SHA-256-based serial, and
 * GetLocalTime reads the database server's clock.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using Logistics.Model.Authority;
using Logistics.Utility;

namespace Logistics.DAL.Authority
{
    /// <summary>
    /// 注册信息（TB_Reg，键为字符串）的数据访问。
    /// 行 '注册码' 存放用户输入的注册码；'可用天数'、'注册开始日期' 由软件商写入，RegMgr 读取并解密。
    /// 本类不生成任何注册码、密钥或加密值。
    /// </summary>
    public class RegDAO : NHDAO<RegEntity, string>
    {
        /// <summary>
        /// 存放注册码的行的键
        /// </summary>
        private const string REG_CODE_ID = "注册码";

        /// <summary>
        /// 软件商写入的 '可用天数'、'注册开始日期' 行的键，及 RegMgr 解密它们所用的密钥
        /// </summary>
        private const string DAYS_ID = "可用天数";
        private const string DATE_ID = "注册开始日期";
        private const string REG_KEY = "CHANGEME";

        /// <summary>
        /// 是否已注册：存在非空的注册码行，且软件商的注册数据齐全有效——
        /// '可用天数' 解密为正整数、'注册开始日期' 解密为日期（与 RegMgr 读取的一致）。
        /// 只存了一个注册码（如错误的序列号）不算注册。
        /// </summary>
        public bool HasReged()
        {
            RegEntity entity = GetById(REG_CODE_ID);
            // Whitespace-only values count as no code, which matches the check Reg applies before
            // saving.
            if (entity == null || string.IsNullOrWhiteSpace(entity.Value))
            {
                return false;
            }
            // A missing row (Decrypt throws), a value that fails to decrypt, or text that does not
            // parse as a number or a date all land in the catch and give false instead of an
            // exception.
            try
            {
                // Days of 0 or below fail the first test, and && then skips decrypting the date.
                return Convert.ToInt32(Decrypt(GetById(DAYS_ID))) > 0
                    && Convert.ToDateTime(Decrypt(GetById(DATE_ID))) > DateTime.MinValue;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 用 RegMgr 的密钥解密一行注册数据；行不存在时抛出异常
        /// </summary>
        private static string Decrypt(RegEntity entity)
        {
            if (entity == null)
            {
                throw new InvalidOperationException("缺少注册数据");
            }
            EncryptionHelper helper = new EncryptionHelper();
            helper.EncryptDecryptKey = REG_KEY;
            helper.DecryptString = entity.Value;
            return helper.DecryptDES();
        }

        /// <summary>
        /// 由源字符串（如机器信息）得出序列号：源字符串 UTF-8 编码后的 SHA-256 摘要，
        /// 取前16个字节，以大写十六进制每4位一组用 '-' 连接（如 1A2B-3C4D-...）。
        /// 这是单向摘要，不含任何密钥，得出的不是注册码。
        /// </summary>
        /// <param name="srcString">源字符串</param>
        public string GetSn(string srcString)
        {
            byte[] hash;
            using (SHA256 sha = SHA256.Create())
            {
                // A null source is hashed as the empty string instead of throwing.
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes(srcString ?? ""));
            }
            StringBuilder sn = new StringBuilder();
            // Only the first 16 of the 32 digest bytes are used. A dash goes before bytes 2, 4, …,
            // 14, so the result is eight groups of four hex digits, 39 characters in all.
            for (int i = 0; i < 16; i++)
            {
                if (i > 0 && i % 2 == 0)
                {
                    sn.Append('-');
                }
                sn.Append(hash[i].ToString("X2"));
            }
            return sn.ToString();
        }

        /// <summary>
        /// 数据库服务器的当前时间（试用期按它计算，不受客户端时钟影响）
        /// </summary>
        public DateTime GetLocalTime()
        {
            object now = OleDbHelper.ExecuteScalar(CommandType.Text, "SELECT GETDATE()");
            return Convert.ToDateTime(now);
        }

        /// <summary>
        /// 保存注册码（在调用方的事务中）：已有注册码行则更新，否则新增
        /// </summary>
        /// <param name="sn">注册码</param>
        public void Reg(string sn)
        {
            // A blank code throws before the table is read, so a stored code is never replaced by
            // spaces.
            if (string.IsNullOrWhiteSpace(sn))
            {
                throw new ArgumentException("注册码不能为空", "sn");
            }
            RegEntity entity = GetById(REG_CODE_ID);
            if (entity == null)
            {
                entity = new RegEntity();
                entity.Id = REG_CODE_ID;
                entity.Value = sn.Trim();
                entity.Remark = "注册码";
                Save(entity);
            }
            else
            {
                // Values are trimmed, so " AB12 " is stored as "AB12".
                entity.Value = sn.Trim();
                Update(entity);
            }
        }
    }
}
