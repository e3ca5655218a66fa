/*
 * Backs a yes/no dialog shown in a MaterialDesign DialogHost, which can require the user to type a
 * given text before confirming. The constructors chain down to the four-argument one, which fills
 * in the labels. The richer constructors turn on confirmation when they are given a non-blank
 * text. ValidateCommand closes the host with true and CancelCommand with false, and that value
 * becomes the result the caller awaits. ValidateCommand stays disabled until ConfirmText matches
 * TextToConfirm.
 */
using CommunityToolkit.Mvvm.Input;
using ZALDATIX.ERP.UI.Shared.Model;
using MaterialDesignThemes.Wpf;
using System.Windows;

namespace ZALDATIX.ERP.TabletApplication.ViewModel
{
    public class ValidationDialogViewModel : MyObservableObject
    {
        public string Title { get; private set; }
        public string Message { get; private set; }
        public bool NeedConfirmation { get; private set; }
        public string TextToConfirm { get; private set; }
        public string YesLabel { get; private set; }
        public string NoLabel { get; private set; }

        private string _confirmText;
        /// <summary>
        /// Notifying the command on every change lets the validate button enable as soon as the
        /// typed text matches.
        /// </summary>
        public string ConfirmText { get { return _confirmText; } set { SetProperty(ref _confirmText, value); ValidateCommand.NotifyCanExecuteChanged(); } }
        private bool _isCaseSensitive;
        public bool IsCaseSensitive { get { return _isCaseSensitive; } set { SetProperty(ref _isCaseSensitive, value); } }

        //Constructor
        public ValidationDialogViewModel(string title, string message, string yesLabel, string noLabel)
        {
            // The plain constructors leave confirmation off, so ValidateCommand is always enabled
            // for them.
            NeedConfirmation = false;
            Title = title;
            Message = message;
            YesLabel = yesLabel;
            NoLabel = noLabel;
        }
/// <summary>
/// Defaults the button labels to "Oui" and "Non".
/// </summary>
public ValidationDialogViewModel(string title, string message)
            : this(title, message, "Oui", "Non")
        {}
/// <summary>
/// Message only; the title stays null.
/// </summary>
public ValidationDialogViewModel(string message)
            : this(null, message)
        {}
        public ValidationDialogViewModel(string title, string message, string confirmationText)
            : this(title, message, confirmationText, false, "Oui", "Non")
        {}
        public ValidationDialogViewModel(string title, string message, string confirmationText, bool isCaseSensitive)
            : this(title, message, confirmationText, isCaseSensitive, "Oui", "Non")
        {}
        public ValidationDialogViewModel(string title, string message, string confirmationText, bool isCaseSensitive, string yesLabel, string noLabel)
            : this(title, message, yesLabel, noLabel)
        {
            // A null, empty or whitespace-only confirmationText leaves NeedConfirmation false, so
            // the dialog then behaves like the plain yes/no form.
            if (!string.IsNullOrWhiteSpace(confirmationText))
            {
                NeedConfirmation = true;
                TextToConfirm = confirmationText;
                IsCaseSensitive = isCaseSensitive;
            }
        }


        #region Commands

        #region ValidateCommand

        private RelayCommand _validateCommand;
        public RelayCommand ValidateCommand => _validateCommand ?? (_validateCommand = new RelayCommand(Validate
                                                                                                        , () =>
                                                                                                        {
                                                                                                            // Before anything is typed ConfirmText is null, so
                                                                                                            // the button starts disabled. Case-insensitive
                                                                                                            // matching lowers both strings: with TextToConfirm
                                                                                                            // DELETE, typing delete enables the button, while a
                                                                                                            // case-sensitive dialog needs DELETE exactly.
                                                                                                            if (NeedConfirmation)
                                                                                                            {
                                                                                                                if (!IsCaseSensitive)
                                                                                                                    return TextToConfirm?.ToLower() == ConfirmText?.ToLower();
                                                                                                                return TextToConfirm == ConfirmText;
                                                                                                            }
                                                                                                            return true;
                                                                                                        }
                                                                                                        ));
        private void Validate()
        {
            // The true parameter is handed back as the result of the awaited DialogHost.Show.
            DialogHost.CloseDialogCommand.Execute(true, null);
        }

        #endregion

        #region CancelCommand

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));
        private void Cancel()
        {
            // false tells the caller that the user declined.
            DialogHost.CloseDialogCommand.Execute(false, null);
        }

        #endregion

        #endregion
    }
}
