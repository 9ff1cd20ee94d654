/*
 * Base for section parts with change-notifying Clickable, Enabled and Description; only subclasses
 * may change Clickable and Enabled.
 */
using GalaSoft.MvvmLight;

namespace pribeRel.Presentation.Contract.Steps
{
    public abstract class StepSectionBase : ViewModelBase, IStepSection
    {
        private bool _clickable;
        private bool _enabled;
        private string _description;

        public bool Clickable
        {
            get => _clickable;
            protected set => Set(ref _clickable, value);
        }

        public bool Enabled
        {
            get => _enabled;
            protected set => Set(ref _enabled, value);
        }

        public virtual string Description
        {
            get => _description;
            set => Set(ref _description, value);
        }

        /// <summary>
        /// Fields are written directly, so construction raises no PropertyChanged. Later changes go
        /// through Set, which notifies only when the value differs.
        /// </summary>
        protected StepSectionBase(bool clickable, bool enabled)
        {
            _clickable = clickable;
            _enabled = enabled;
        }
    }
}
