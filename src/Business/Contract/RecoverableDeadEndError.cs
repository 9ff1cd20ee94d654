/*
 * Wraps a coded error with title, description and an optional inner exception for a dead end that
 * can be recovered from.
 */
using pribeRel.Core.Exceptions;
using System;

namespace pribeRel.Business.Contract {

    public class RecoverableDeadEndError : CodedException {
        public RecoverableDeadEndError(string code, string title, string description,
            Exception innerException = null)
            : base(code, title, description, innerException) {
        }
    }
}
