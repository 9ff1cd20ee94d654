/*
 * Titled section item with an observable Expanded flag and a sequence of child items of type T.
 */
using System.Collections.Generic;

namespace pribeRel.Presentation.Contract.Steps
{
    public interface IStepSectionAccordionItem<T> : IStepSectionItem
    {
        ObservableProperty<bool> Expanded { get; }
        IEnumerable<T> Items { get; }
    }
}
