/*
 * Checks when the confirmation dialog's validate command may run. With no text to confirm it
 * always may. With one, the typed ConfirmText must match it, ignoring case unless the fourth
 * argument asks for an exact match.
 */
using Xunit;
using ZALDATIX.ERP.TabletApplication.ViewModel;

namespace SymphonieTab.Tests
{
    public class ConfirmationDialogTests
    {
        [Fact]
        public void Without_a_text_to_confirm_yes_is_always_possible()
        {
            Assert.True(new ValidationDialogViewModel("Quitter", "Voulez-vous quitter ?").ValidateCommand.CanExecute(null));
        }

        [Fact]
        public void The_typed_text_must_match_ignoring_case_unless_case_sensitive()
        {
            // The third argument is the text the user must type; the extra true on the next line
            // makes the comparison case-sensitive.
            var ignoringCase = new ValidationDialogViewModel("Supprimer", "Tapez le code", "CH-2026-001");
            var caseSensitive = new ValidationDialogViewModel("Supprimer", "Tapez le code", "CH-2026-001", true);

            // Nothing has been typed yet, so validation is refused.
            Assert.False(ignoringCase.ValidateCommand.CanExecute(null));
            ignoringCase.ConfirmText = "ch-2026-001";
            Assert.True(ignoringCase.ValidateCommand.CanExecute(null));

            caseSensitive.ConfirmText = "ch-2026-001";
            Assert.False(caseSensitive.ValidateCommand.CanExecute(null));
            caseSensitive.ConfirmText = "CH-2026-001";
            Assert.True(caseSensitive.ValidateCommand.CanExecute(null));
        }
    }
}
