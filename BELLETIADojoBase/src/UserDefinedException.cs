using System;

namespace BELLETIA.Dojo.Base
{
    /// <summary>
    /// 自訂例外: its Message is the message id.
    /// </summary>
    public class UserDefinedException : Exception
    {
        public UserDefinedException(string messageId)
            : base(messageId)
        {
        }
    }
}
