/*
 * Reads and writes registration data through RegDAO. Reg wraps its write in a transaction on
 * NHHelper.Instance. The two getters at the end load an entry stored under a fixed key,
 * DES-decrypt its value with EncryptionHelper and parse the result. A missing entry, or a value
 * that cannot be decrypted or parsed, gives a sentinel value instead of an exception.
 */
using System;

using Logistics.DAL;
using Logistics.DAL.Authority;
using Logistics.Model.Authority;
using Logistics.Utility;

namespace Logistics.BusinessFacade.Authority
{
    public class RegMgr
    {
        log4net.ILog log = log4net.LogManager.GetLogger(typeof(RegMgr));

        #region RegMgr方法

        public bool HasReged()
        {
            RegDAO dao = new RegDAO();

            return dao.HasReged();
        }

        public string GetSn(string srcString)
        {
            RegDAO dao = new RegDAO();
            return dao.GetSn(srcString);
        }

        public DateTime GetLocalTime()
        {
            RegDAO dao = new RegDAO();
            return dao.GetLocalTime();
        }

        public void Reg(string sn)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();
                RegDAO dao = new RegDAO();
                dao.Reg(sn);
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
        }

        public int GetAvailableDays()
        {
            RegDAO dao = new RegDAO();
            RegEntity entity = dao.GetById("可用天数");
            // A missing entry gives -1, the same value as a failed decrypt or parse, so callers
            // cannot tell the two cases apart.
            if (entity == null)
                return -1;

            EncryptionHelper helper = new EncryptionHelper();
            helper.EncryptDecryptKey = "CHANGEME";
            helper.DecryptString = entity.Value;
            // Only decryption and conversion sit inside the try; any exception there, such as a
            // non-numeric plaintext, yields -1.
            try
            {
                return Convert.ToInt32(helper.DecryptDES());
            }
            catch
            {
                return -1;
            }
        }

        public DateTime GetRegDateTime()
        {
            RegDAO dao = new RegDAO();
            RegEntity entity = dao.GetById("注册开始日期");
            // A missing entry, a failed decrypt and a failed date parse all return
            // DateTime.MinValue.
            if (entity == null)
                return DateTime.MinValue;

            EncryptionHelper helper = new EncryptionHelper();
            helper.EncryptDecryptKey = "CHANGEME";
            helper.DecryptString = entity.Value;
            try
            {
                return Convert.ToDateTime(helper.DecryptDES());
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        #endregion
    }
}
