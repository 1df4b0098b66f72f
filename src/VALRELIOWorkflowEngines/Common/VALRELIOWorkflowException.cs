/*
 * Base for workflow exceptions. It keeps an error code and its arguments, and builds Message on
 * each read from a prefix that the subclass supplies. The base Exception gets a null message, so
 * the overridden Message is the text callers see.
 */
using System;

namespace VALRELIO.Workflow.Common
{
    /// <summary>
    /// 工作流异常的基类，消息由错误码前缀、错误码和参数组成
    /// </summary>
    public abstract class VALRELIOWorkflowException : Exception
    {
        private readonly string _errorCode;

        private readonly Object[] _parameters;

        /// <summary>
        /// The overloads without parameters pass an empty array, so string.Join has a list to join
        /// and Message ends in empty parentheses.
        /// </summary>
        protected VALRELIOWorkflowException(string errorCode) : this((Exception)null, errorCode, new Object[0]) { }
        protected VALRELIOWorkflowException(string errorCode, params Object[] parameters) : this((Exception)null, errorCode, parameters) { }

        protected VALRELIOWorkflowException(Exception innerException, string errorCode) : this(innerException, errorCode, new Object[0]) { }
        protected VALRELIOWorkflowException(Exception innerException, string errorCode, params Object[] parameters) : base(null, innerException)
        {
            _errorCode = errorCode;
            _parameters = parameters;
        }

        /// <summary>
        /// 错误码前缀，由各模块的异常给出
        /// </summary>
        protected abstract string ErrorCodePrefix { get; }

        public override string Message
        {
            get
            {
                // With prefix "P", code "NODE_NOT_FOUND" and parameters "leave" and "x", this
                // gives "P.NODE_NOT_FOUND(leave, x)". Each parameter is turned into text by
                // string.Join.
                return string.Format("{0}.{1}({2})", this.ErrorCodePrefix, _errorCode, string.Join(", ", _parameters));
            }
        }
    }
}
