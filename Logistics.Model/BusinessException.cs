/*
 * Exception for business-rule violations; only the message is passed to the base.
 */
using System;
namespace Logistics.Model
{
    class BusinessException : System.Exception
    {
        internal BusinessException(string code, string message)
            : base(message)
        {
        }
    }
}
