using System;
using System.Windows;

namespace JALVIREX.PresentationFramework.Services
{
    public enum MessageButton
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel,
    }

    public enum MessageIcon
    {
        None,
        Information,
        Warning,
        Error,
        Question,
    }

    public enum MessageResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No,
    }

    /// <summary>Shows messages and errors in message boxes over the main window.</summary>
    public class MessageBoxService
    {
        public static void ShowError(Exception exception)
        {
            ShowError(exception?.Message);
        }

        public static void ShowError(string message)
        {
            ShowMessage(message, "Error", MessageButton.OK, MessageIcon.Error);
        }

        public static MessageResult ShowMessage(string message, string title, MessageButton button, MessageIcon icon)
        {
            var boxButton = button == MessageButton.OKCancel ? MessageBoxButton.OKCancel
                : button == MessageButton.YesNo ? MessageBoxButton.YesNo
                : button == MessageButton.YesNoCancel ? MessageBoxButton.YesNoCancel : MessageBoxButton.OK;
            var boxImage = icon == MessageIcon.Information ? MessageBoxImage.Information
                : icon == MessageIcon.Warning ? MessageBoxImage.Warning
                : icon == MessageIcon.Error ? MessageBoxImage.Error
                : icon == MessageIcon.Question ? MessageBoxImage.Question : MessageBoxImage.None;
            var owner = WindowsManager.Instance.AppMainWindow;
            var result = owner != null ? MessageBox.Show(owner, message, title, boxButton, boxImage) : MessageBox.Show(message, title, boxButton, boxImage);
            switch (result)
            {
                case MessageBoxResult.OK: return MessageResult.OK;
                case MessageBoxResult.Cancel: return MessageResult.Cancel;
                case MessageBoxResult.Yes: return MessageResult.Yes;
                case MessageBoxResult.No: return MessageResult.No;
                default: return MessageResult.None;
            }
        }
    }
}
