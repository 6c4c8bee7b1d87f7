/*
 * Event data with one flag, set at construction, that tells handlers whether a selection process
 * has started.
 */
using System;

namespace Jalnetro.Components.Documents.API
{
    internal class SelectionProcessEventArgs : EventArgs
    {
        public bool IsSelectionStarted { get; }

        public SelectionProcessEventArgs(bool isSelectionStarted)
        {
            IsSelectionStarted = isSelectionStarted;
        }
    }
}
