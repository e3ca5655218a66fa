/*
 * Editable quotation with its id, state and lines, plus an IsLoaded flag that the mapping leaves
 * alone.
 */
using System.Collections.Generic;
using ZALDATIX.ERP.Model.DTO;
using ZALDATIX.ERP.Model.Enum;

namespace ZALDATIX.ERP.UI.Shared.Model.Studies
{
    public class BQuotationToEdit : MyObservableObject
    {
        private int? _id;
        public int? Id { get => _id; set => SetProperty(ref _id, value); }

        private QuotationState _state;
        public QuotationState State { get => _state; set => SetProperty(ref _state, value); }

        private List<QuotationLine> _lines;
        /// <summary>
        /// Lines notifies only when the whole list is replaced; adding, removing or reordering
        /// lines raises nothing.
        /// </summary>
        public List<QuotationLine> Lines { get => _lines; set => SetProperty(ref _lines, value); }

        private bool _isLoaded;
        public bool IsLoaded { get => _isLoaded; set => SetProperty(ref _isLoaded, value); }

        /// <summary>
        /// Numbers the lines from 1 in their current order.
        /// </summary>
        public void RefreshCalculs()
        {
            // A null Lines list numbers nothing; for three lines the indexes become 1, 2 and 3,
            // whatever they held before.
            for (int i = 0; i < (Lines?.Count ?? 0); i++)
            {
                Lines[i].LineIndex = i + 1;
            }
        }
    }
}
