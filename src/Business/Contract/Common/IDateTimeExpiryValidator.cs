/*
 * Decides whether a validity time has passed, with the current time passed in.
 */
using System;

namespace pribeRel.Business.Contract.Common
{
    public interface IDateTimeExpiryValidator
    {
        bool HasExpired(DateTime valid, DateTime now);
    }
}
