/*
 * Workflow exception for the process runtime engine. The four constructors pass the error code,
 * optional format parameters and optional inner exception straight to the base class. The only
 * thing this class adds is the PROCESSRUNTIMEENGINE error-code prefix, supplied through
 * ErrorCodePrefix.
 */
using System;
using VALRELIO.Workflow.Common;
namespace VALRELIO.Workflow.ProcessRunTimeEngines
{
    public class VALRELIOProcessRunTimeEngineException : VALRELIOWorkflowException
    {
        const string PREFIX = "PROCESSRUNTIMEENGINE";

            
        public VALRELIOProcessRunTimeEngineException(string errorCode) : base(errorCode) { }
        public VALRELIOProcessRunTimeEngineException(string errorCode, params Object[] parameters) : base(errorCode, parameters) { }

        public VALRELIOProcessRunTimeEngineException(Exception innerException, string errorCode) : base(innerException, errorCode) { }
        public VALRELIOProcessRunTimeEngineException(Exception innerException, string errorCode, params Object[] parameters) : base(innerException, errorCode, parameters) { }
       
        protected override string ErrorCodePrefix
        {
            get { return PREFIX; }
        }
    }
}
