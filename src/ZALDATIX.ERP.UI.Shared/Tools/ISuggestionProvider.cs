using System.Collections;

namespace ZALDATIX.ERP.UI.Shared.Tools
{
    /// <summary>
    /// Gives the suggestions matching the text typed in a search box.
    /// </summary>
    public interface ISuggestionProvider
    {
        string Filter { get; set; }

        IEnumerable Suggestions { get; }
    }
}
