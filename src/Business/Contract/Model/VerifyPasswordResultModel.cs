/*
 * Models the three outcomes of a password check as sealed subclasses of an abstract base. Success
 * sets Matched with zero attempts and delay. A bad attempt carries the remaining attempts with
 * zero delay. A lockout carries the delay with zero attempts. The private setters keep the values
 * fixed after construction, so only the subclasses decide which combination exists.
 */
namespace pribeRel.Business.Contract.Model
{
    public abstract class VerifyPasswordResultModel
    {
        public bool Matched { get; private set; }
        public int RemainingAttempts { get; private set; }
        public int LockedDelay { get; private set; }

        protected VerifyPasswordResultModel(bool matched, int remainingAttempts, int lockedDelay)
        {
            Matched = matched;
            RemainingAttempts = remainingAttempts;
            LockedDelay = lockedDelay;
        }
    }

    public sealed class VerifyPasswordResultSuccessModel : VerifyPasswordResultModel
    {
        public VerifyPasswordResultSuccessModel() : base(true, 0, 0)
        {
        }
    }

    public sealed class VerifyPasswordResultBadAttemptModel : VerifyPasswordResultModel
    {
        public VerifyPasswordResultBadAttemptModel(int remainingAttempts) : base(false, remainingAttempts, 0)
        {
        }
    }

    public sealed class VerifyPasswordResultLockedOutModel : VerifyPasswordResultModel
    {
        public VerifyPasswordResultLockedOutModel(int lockedDelay) : base(false, 0, lockedDelay)
        {
        }
    }
}
