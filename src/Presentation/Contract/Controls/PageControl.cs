/*
 * Tracks the current page out of a fixed page count and keeps a Description naming the next page,
 * refreshing it whenever CurrentPage is set. Page indexes are zero-based in code and one-based in
 * the text.
 */
using EnsureThat;
using GalaSoft.MvvmLight;

namespace pribeRel.Presentation.Contract.Controls
{
    public class PageControl : ViewModelBase
    {
        private int _currentPage;

        public string LocatorIdentifier { get; set; }

        public int CurrentPage
        {
            get => _currentPage;
            // Uses a plain assignment instead of Set, so only the Description change is notified,
            // not CurrentPage itself.
            set{
                _currentPage = value;
                UpdateDescription();
            }
        }

        public int Pages { get; }

        public PageControl
        (
            string locatorId,
            int pages
        )
        {
            Ensure.String.IsNotNullOrWhiteSpace(locatorId, nameof(locatorId));
            LocatorIdentifier = locatorId;
            Pages = pages;
            
            UpdateDescription();
        }

        private string _description;
        public string Description
        {
            get => _description;
            private set => Set(ref _description, value);
        }

        public string GetNextPageCurrentActionDescription(int pageIndex)
        {
            var nextPageDescription = GetNextPageDescription(pageIndex);

            return string.IsNullOrEmpty(nextPageDescription) ?
                string.Empty :
                $"Display {nextPageDescription}";
        }

        public string GetNextPageFutureActionDescription(int currentIndex)
        {
            var nextPageDescription = GetNextPageDescription(currentIndex);

            return string.IsNullOrEmpty(nextPageDescription) ?
                string.Empty :
                $"Displays {nextPageDescription}";
        }

        public string GetCurrentPageDescription(int currentPage)
        {
            // Converts the zero-based index to one-based text; index 0 with 3 pages reads "Page 1
            // of 3".
            return $"Page {(currentPage + 1)} of {Pages}";
        }

        private string GetNextPageDescription(int currentIndex)
        {
            // With Pages 3 and CurrentPage 0, index 0 moves to 1 and index 1 stays at 1, so both
            // give "page 2 of 3".
            var nextIndex =  CurrentPage == currentIndex ? currentIndex + 1 : currentIndex; // skip to next position if currentIndex is pointing to the current page
            var nextPage = nextIndex + 1;

            // On the last page, for example CurrentPage 2 of 3, nextPage is 4 and the result is
            // empty, so both Display and Displays wrappers return empty too.
            return nextPage <= Pages ?
                $"page {nextPage} of {Pages}" :
                string.Empty;
        }

        private void UpdateDescription()
        {
            Description = GetNextPageFutureActionDescription(CurrentPage);
        }
    }
}
