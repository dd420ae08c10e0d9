/*
 * Wraps another exception in an application exception that records the module where the error
 * arose and whether it has been logged. It keeps the Data entries of the wrapped exception.
 */
using System;
using Obdalia.Int.Pub.Common;

namespace Obdalia.Int.Pub.Utils
{
    public class TcIntException : ApplicationException
    {
        public EnumPublic.ErrorModule eErrorModule;
        public bool bLogged;

        /// <summary>
        /// The inner exception is set one level below exc when exc has an inner exception, and to
        /// exc itself otherwise. exc must not be null, because its InnerException is read before
        /// the constructor body runs.
        /// </summary>
        public TcIntException(EnumPublic.ErrorModule errorModule, string message, Exception exc) : base(message, exc.InnerException == null ? exc : exc.InnerException)
        {
            eErrorModule = errorModule;
            bLogged = false;
            //Transfer all the properties from the original exception, to this new one
            CopyExceptionData(exc);
        }

        public TcIntException(EnumPublic.ErrorModule errorModule, string message, Exception exc, bool Logged) : base(message, exc.InnerException == null ? exc : exc.InnerException)
        {
            eErrorModule = errorModule;
            bLogged = Logged;
            //Transfer all the properties from the original exception, to this new one
            CopyExceptionData(exc);
        }
   
        public TcIntException(EnumPublic.ErrorModule errorModule, string message) : base(message)
        {
            eErrorModule = errorModule;
            bLogged = false;
        }

        /// <summary>
        /// Adds every Data entry of exc to this exception's Data, which starts empty. An exc with
        /// no entries adds nothing.
        /// </summary>
        private void CopyExceptionData(Exception exc)
        {
            if (exc.Data != null && exc.Data.Count > 0)
            {
                foreach (System.Collections.DictionaryEntry item in exc.Data)
                    this.Data.Add(item.Key, item.Value);
            }
        }
    }

}
