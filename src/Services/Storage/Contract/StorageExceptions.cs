/*
 * Exceptions for failed storage access, each wrapping the underlying exception under its own fixed
 * message.
 */
using System;
using pribeRel.Core.Exceptions;

namespace pribeRel.Services.Storage.Contract
{
    /// <summary>
    /// This is the only code. All three exceptions below report it, so only their type and message
    /// tell them apart.
    /// </summary>
    public enum StorageExceptionCode
    {
        Inaccessible
    }

    public class StorageWriteFailedException : CodedException
    {
        public StorageWriteFailedException(Exception exception)
            : base(StorageExceptionCode.Inaccessible.ToString(), "", "Unable to write to storage", exception)
        {
        }
    }

    public class StorageReadFailedException : CodedException
    {
        public StorageReadFailedException(Exception exception)
            : base(StorageExceptionCode.Inaccessible.ToString(), "", "Unable to read from storage", exception)
        {
        }
    }

    public class StorageKeyNotFoundException : CodedException
    {
        public StorageKeyNotFoundException(Exception exception)
            : base(StorageExceptionCode.Inaccessible.ToString(), "", "Unable to remove the key from storage", exception)
        {
        }
    }
}
