/*
 * Converts a value to a target type. When the target is Nullable<T>, it unwraps it to T first,
 * because Convert.ChangeType cannot target a nullable type itself.
 */
using System;
using System.ComponentModel;

namespace Logistics.Model
{
    /// <summary>
    /// 类型转换辅助类
    /// </summary>
    public class ConvertHelper
    {
        #region ChangeType
        /// <summary>
        /// 更改类型
        /// </summary>
        /// <param name="value"></param>
        /// <param name="conversionType"></param>
        /// <returns></returns>
        public static object ChangeType(object value, Type conversionType)
        {
            if (conversionType.IsGenericType && conversionType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                // A null value for a nullable target returns null at once. For example, ("5",
                // int?) becomes a conversion to int, which gives 5.
                if (value == null)
                    return null;

                NullableConverter nullableConverter = new NullableConverter(conversionType);
                conversionType = nullableConverter.UnderlyingType;
            }

            return Convert.ChangeType(value, conversionType);
        }

        #endregion
    }
}
