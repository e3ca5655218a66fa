// Stand-in for MaterialDesignThemes.Wpf (not served here): a DialogHost that shows a dialog's content
// over its own content, found by its Identifier, and closes the last one opened.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf
{
    public class DialogHost : ContentControl
    {
        private static readonly List<DialogHost> LoadedHosts = new List<DialogHost>();
        private static readonly List<DialogHost> OpenHosts = new List<DialogHost>();

        public static readonly DependencyProperty IdentifierProperty = DependencyProperty.Register(
            nameof(Identifier), typeof(object), typeof(DialogHost));

        public static readonly DependencyProperty DialogContentProperty = DependencyProperty.Register(
            nameof(DialogContent), typeof(object), typeof(DialogHost));

        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            nameof(IsOpen), typeof(bool), typeof(DialogHost));

        /// <summary>
        /// Closes the dialog opened last, with the command's parameter as its result.
        /// </summary>
        public static CloseDialogCommandType CloseDialogCommand { get; } = new CloseDialogCommandType();

        private TaskCompletionSource<object> _result;

        public object Identifier
        {
            get => GetValue(IdentifierProperty);
            set => SetValue(IdentifierProperty, value);
        }

        public object DialogContent
        {
            get => GetValue(DialogContentProperty);
            set => SetValue(DialogContentProperty, value);
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        static DialogHost()
        {
            var dialog = new FrameworkElementFactory(typeof(ContentPresenter));
            dialog.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(DialogContent)) { RelativeSource = RelativeSource.TemplatedParent });
            dialog.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);
            dialog.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);

            var overlay = new FrameworkElementFactory(typeof(Border));
            overlay.SetValue(Border.BackgroundProperty, new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0)));
            overlay.SetBinding(VisibilityProperty, new Binding(nameof(IsOpen)) { RelativeSource = RelativeSource.TemplatedParent, Converter = new BooleanToVisibilityConverter() });
            overlay.AppendChild(dialog);

            var grid = new FrameworkElementFactory(typeof(Grid));
            grid.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            grid.AppendChild(overlay);

            TemplateProperty.OverrideMetadata(typeof(DialogHost), new FrameworkPropertyMetadata(new ControlTemplate(typeof(DialogHost)) { VisualTree = grid }));
        }

        public DialogHost()
        {
            Loaded += (s, e) =>
            {
                if (!LoadedHosts.Contains(this))
                    LoadedHosts.Add(this);
            };
            Unloaded += (s, e) => LoadedHosts.Remove(this);
        }

        /// <summary>
        /// Shows content in the loaded DialogHost whose Identifier equals dialogIdentifier, and returns
        /// the value given when the dialog closes.
        /// </summary>
        public static Task<object> Show(object content, object dialogIdentifier)
        {
            // When several loaded hosts share the Identifier, this stub picks the last one loaded,
            // unlike MaterialDesignThemes, which throws an InvalidOperationException.
            var host = LoadedHosts.LastOrDefault(h => Equals(h.Identifier, dialogIdentifier))
                ?? throw new InvalidOperationException($"No loaded DialogHost has the Identifier {dialogIdentifier}.");
            if (host.IsOpen)
                throw new InvalidOperationException("The DialogHost is already open.");

            host._result = new TaskCompletionSource<object>();
            host.DialogContent = content;
            host.IsOpen = true;
            OpenHosts.Add(host);
            return host._result.Task;
        }

        private void Close(object result)
        {
            OpenHosts.Remove(this);
            IsOpen = false;
            DialogContent = null;
            _result.TrySetResult(result);
        }

        /// <summary>
        /// This stub's command is a plain ICommand that closes whichever host opened last, unlike
        /// MaterialDesignThemes, where CloseDialogCommand is a RoutedCommand that closes the
        /// DialogHost it is routed to.
        /// </summary>
        public class CloseDialogCommandType : ICommand
        {
            /// <summary>
            /// This event is never raised in this stub, so bound controls do not re-query
            /// CanExecute as dialogs open and close, unlike a RoutedCommand.
            /// </summary>
            public event EventHandler CanExecuteChanged { add { } remove { } }

            public bool CanExecute(object parameter) => OpenHosts.Count > 0;

            public void Execute(object parameter) => OpenHosts.LastOrDefault()?.Close(parameter);

            public void Execute(object parameter, IInputElement target) => Execute(parameter);
        }
    }
}
