/*
 * Groups an optional header, dashboard header, items and footer. It is created not clickable and
 * enabled, and ItemList starts empty so it can be enumerated before any items are set.
 */
using System.Collections.Generic;
using System.Linq;

namespace pribeRel.Presentation.Contract.Steps
{
    public class StepSection : StepSectionBase
    {
        public StepSectionHeader Header { get; set; }

        public StepSectionActionHeader DashboardHeader { get; set; }

        public IEnumerable<StepSectionItem> ItemList { get; set; } = Enumerable.Empty<StepSectionItem>();

        public StepSectionFooter Footer { get; set; }

        public StepSection() : base(false, true)
        {
        }
    }
}
