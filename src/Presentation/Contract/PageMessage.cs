/*
 * Plain message record; ApplicationViewModelBase reads Type to pick out error messages.
 */
using System;

namespace pribeRel.Presentation.Contract
{
    public class PageMessage
    {
        public string Code { get; set; }
        public string Type { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
