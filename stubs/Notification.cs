// Stand-in for the shared utility library's notification types. ToastNotificationProc is a plain
// stand-in for the system's toast: a small window that shows the model.
using System;
using System.Globalization;
using System.Windows;

namespace Solvimex.Utility.Notification
{
    /// <summary>
    /// Implemented by the notification plug-ins in the notifyplugins folder.
    /// </summary>
    public interface INotificationModel
    {
        string NameSpace { get; }
        string Name { get; }
        void ChangeCulture(CultureInfo ci);
        bool Initalize(string[] args);
    }

    public class ToastNotificationProc
    {
        private readonly string _appId;
        private readonly INotificationModel _model;

        public event EventHandler Unloaded;

        public ToastNotificationProc(string appId, INotificationModel model)
        {
            _appId = appId;
            _model = model;
        }

        public void ShowNotification()
        {
            Window window = new Window
            {
                Title = _appId,
                Content = _model,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                Topmost = true,
            };
            window.Closed += (sender, e) => Unloaded?.Invoke(this, EventArgs.Empty);
            window.Show();
        }
    }
}
