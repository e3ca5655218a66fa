/*
 * Each change of Filter starts a search that is not awaited, and its results are kept only if
 * Filter still holds the text searched for when it ends.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using ZALDATIX.ERP.UI.Shared.Model;

namespace ZALDATIX.ERP.UI.Shared.Tools
{
    /// <summary>
    /// Suggestions given by an asynchronous search, made again each time Filter changes.
    /// </summary>
    public class AsyncSuggestionProvider : MyObservableObject, ISuggestionProvider
    {
        private readonly Func<string, Task<IEnumerable>> _search;

        public AsyncSuggestionProvider(Func<string, Task<IEnumerable>> search)
        {
            _search = search;
        }

        private string _filter;
        public string Filter
        {
            get => _filter;
            set
            {
                if (SetProperty(ref _filter, value))
                    _ = RefreshSuggestionsAsync(value);
            }
        }

        private IEnumerable _suggestions;
        public IEnumerable Suggestions { get => _suggestions; private set => SetProperty(ref _suggestions, value); }

        private async Task RefreshSuggestionsAsync(string filter)
        {
            var suggestions = await _search(filter);
            // Example: typing a, then ab, starts two searches; if the one for a ends last, filter
            // is a but _filter is ab, so its results are dropped.
            if (filter == _filter)
                Suggestions = suggestions;
        }
    }
}
