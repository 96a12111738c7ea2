/*
 * Exception that wraps an ErrorDefinition and shows its Title and Description as the alert title
 * and message, whatever text was given as the exception message.
 */
using System;

using QuasaDex.Iodd.Core;

namespace EvroDex.Core
{
    public class CsddErrorException : NMException
    {
        public override string AlertTitle {
            get {
                return _underlyingError.Title;
            } 
        }

        public override string AlertMessage {
            get {
                return _underlyingError.Description;
            }
        }

        private readonly ErrorDefinition _underlyingError;

        /// <summary>
        /// errorDefinition must not be null: this constructor and the next read its Description for
        /// the base message, and the alert properties read it later.
        /// </summary>
        public CsddErrorException(ErrorDefinition errorDefinition)
            : base(errorDefinition.Description)
        {
            _underlyingError = errorDefinition;
        }

        public CsddErrorException(ErrorDefinition errorDefinition, Exception e)
            : base(errorDefinition.Description, e)
        {
            _underlyingError = errorDefinition;
        }

        public CsddErrorException(ErrorDefinition errorDefinition, string message)
            : base(message)
        {
            _underlyingError = errorDefinition;
        }

        public CsddErrorException(ErrorDefinition errorDefinition, string message, Exception e)
            : base(message, e)
        {
            _underlyingError = errorDefinition;
        }
    }
}
