using Logistics.Model.Cash;

namespace Logistics.DAL.Cash
{
    /// <summary>
    /// 用户登帐明细（CB_UserAccountDetail）的数据访问：增改删查均由 NHDAO 提供。
    /// </summary>
    public class UserAccountDetailDAO : NHDAO<UserAccountDetailEntity, long>
    {
    }
}
