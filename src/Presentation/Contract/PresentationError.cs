/*
 * Error shown in place of a view model. It satisfies IViewModel with fixed answers: always valid,
 * never loading, no error banner and an empty screen name. It carries a code, title, description
 * and an optional exception. PresentationErrorWithAction adds a step factory on top of this.
 */
using System;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using Newtonsoft.Json;
using System.ComponentModel;

namespace pribeRel.Presentation.Contract
{
    public class PresentationError : IViewModel
    {
        private const string ErrorTitle = "System error";
        private const string ErrorDescription = "An error occurred while processing your request. Try again.";

        /// <summary>
        /// Separate from any view model's Messages collection, and nothing in this class reads it.
        /// </summary>
        public ObservableCollection<PageMessage> Messages { get; } = new ObservableCollection<PageMessage>();
        public string Code { get; }
        public string Title { get; }
        public string Description { get; }
        public System.Exception Exception { get; private set; }

        /// <summary>
        /// Newtonsoft uses this constructor when deserializing, matching JSON property names to the
        /// parameters. Null values throw, but empty strings pass.
        /// </summary>
        [JsonConstructor]
        public PresentationError(string code, string title, string description)
        {
            EnsureThat.Ensure.String.IsNotNull(title, nameof(title));
            EnsureThat.Ensure.String.IsNotNull(description, nameof(description));
            EnsureThat.Ensure.String.IsNotNull(code, nameof(code));

            Title = title;
            Description = description;
            Code = code;
        }

        /// <summary>
        /// Fills in the generic system-error title and description.
        /// </summary>
        public PresentationError(string code) : this(code, ErrorTitle, ErrorDescription)
        { }

        public PresentationError(string code, string title, string description, System.Exception exception)
            : this(code, title, description)
        {
            // Exception is only ever set through this constructor, and here it must not be null.
            EnsureThat.EnsureArg.IsNotNull(exception);
            Exception = exception;
        }

        public PageErrorMessage ErrorMessage => null;
        public bool ShowLoading => false;
        public string ScreenName => string.Empty;

        public bool IsValid()
        {
            return true;
        }

        public void Reset()
        {
        }
    }

    public class PresentationErrorWithAction : PresentationError
    {
        /// <summary>
        /// The step factory is stored without a null check.
        /// </summary>
        public readonly Func<IStep> Action;

        public PresentationErrorWithAction(string code, Func<IStep> action) : base(code)
        {
            Action = action;
        }

        public PresentationErrorWithAction(string code, string title, string description, Func<IStep> action) : base(code, title, description)
        {
            Action = action;
        }
    }
}
