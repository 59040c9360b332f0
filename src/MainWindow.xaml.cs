/*
 * Hosts the main WPF window, which sizes itself to the monitor work area, picks a landscape or
 * portrait layout, and reacts to remote events and one window message. On Loaded it binds the
 * singleton view model, runs resizeWindow, centers itself, registers with RemoteDataServer and
 * watches scroll bar visibility. A display change reruns resizeWindow with a fresh
 * PixelScaleTransformer. resizeWindow converts design sizes to device pixels, asks isLandscapeMode
 * for the layout, and lets WrapResizeWindow shrink and center the native window. The final size is
 * converted back to set mainVB, the window bounds and the view model scale. Remote terminate
 * events, the terminate window message, the close button and closing the window all shut down the
 * application.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

using Solvimex.Utility.Misc;

using JalraLix.Base;
using JalraLix.ViewModel;
using System.Windows.Media;

using Point = System.Windows.Point;
using Application = System.Windows.Application;

namespace JalraLix
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Singleton view model, assigned only in MainWindow_Loaded; resizeWindow and the
        /// ActiveMenu handler check it for null before using it.
        /// </summary>
        private MainWindowViewModel _viewmodel;
        /// <summary>
        /// Native source and hook kept so MainWindow_Unloaded can remove the same hook delegate
        /// that OnSourceInitialized added.
        /// </summary>
        private HwndSource _source;
        private HwndSourceHook _sourcehook;
        /// <summary>
        /// One-shot timer started at the end of Loaded; its first tick stops it and posts a
        /// thumbnail update message.
        /// </summary>
        private DispatcherTimer _inittimer;
        /// <summary>
        /// Read once from the registry in the constructor; when false, isLandscapeMode returns true
        /// unless App.IsPortraitMode forces portrait.
        /// </summary>
        private bool _isSupportedPortraitMode;
        /// <summary>
        /// Converts between WPF units and device pixels; recreated when display settings change so
        /// later conversions use the new settings.
        /// </summary>
        private Solvimex.Utility.View.Misc.PixelScaleTransformer pixelScaleTransformer;

        /// <summary>
        /// Design size of each layout in WPF units; resizeWindow scales the window from these and
        /// gives mainGrid exactly these sizes.
        /// </summary>
        private static class ConstantValue
        {
            public static readonly double LandscapeWidth = 859.0;
            public static readonly double LandscapeHeight = 488.0;
            public static readonly double PortraitWidth = 672.0;
            public static readonly double PortraitHeight = 571.0;
        }

        public MainWindow()
        {
            InitializeComponent();
            // Created after InitializeComponent with this window; resizeWindow depends on it for
            // every size conversion.
            this.pixelScaleTransformer = new Solvimex.Utility.View.Misc.PixelScaleTransformer(this);

            // A left press anywhere on the window starts a drag, while the content area and
            // content object use a handler that lets the current content veto the drag.
            this.MouseLeftButtonDown += this.Drag_MouseLeftButtonDown;
            this.MainContents.MouseLeftButtonDown += this.Drag_MouseLeftButtonDownForContent;
            this.contentObj.MouseLeftButtonDown += this.Drag_MouseLeftButtonDownForContent;

            Loaded += (MainWindow_Loaded);
            Unloaded += (MainWindow_Unloaded);
            Closed += (MainWindow_Closed);

            Title = Properties.Resources.App_Name;
            // DataContext stays null until Loaded assigns the view model, so bindings have no
            // source before then.
            this.DataContext = null;

            this.TouchEnter += (sender, e) =>
            {
                e.Handled = true;
            };
            this.TouchMove += (sender, e) =>
            {
                e.Handled = true;
            };
            this.TouchDown += (sender, e) =>
            {
                e.Handled = true;
            };

            // Display changes rerun the layout sizing through SystemEvents_DisplaySettingsChanged.
            SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;

            _inittimer = new DispatcherTimer();
            // The timer fires only once, 1.5 seconds after Loaded starts it, because the tick
            // handler stops it first.
            _inittimer.Interval = TimeSpan.FromMilliseconds(1500.0);
            _inittimer.Tick += this._inittimer_Tick;

            // Must be set before Loaded, since resizeWindow reads this flag through
            // isLandscapeMode.
            _isSupportedPortraitMode = isSupportedPortraitMode();
        }

        private void _inittimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so the thumbnail update is sent only once.
            _inittimer.Stop();
            updateTaskSwitcherThumbnail();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // The HwndSource exists only once the native window has been created, which is why the
            // hook is installed here and not in the constructor.
            _source = PresentationSource.FromVisual(this) as HwndSource;
            _sourcehook = new HwndSourceHook(this.WndProc);
            _source.AddHook(_sourcehook);
        }

        IntPtr WndProc(
            IntPtr hwnd,
            int msg,
            IntPtr wParam,
            IntPtr lParam, ref bool handled)
        {
            // A terminate request arrives as the manager's message id with the TerminateApp value
            // in wParam; every other message passes through, because handled is never set.
            WindowMessageManager manager = WindowMessageManager.Instance;
            if (msg == manager.MessageId && wParam == manager.TerminateApp)
            {
                Application.Current.Shutdown();
            }

            return IntPtr.Zero;
        }

        private void MainWindow_Closed(object sender, EventArgs e)
        {
            LogHelper.Write("MainWindow Closed");
            // Closing this window ends the whole application.
            Application.Current.Shutdown();
        }

        private void Drag_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            LogHelper.Write("DragMove");
            try
            {
                // DragMove throws InvalidOperationException when the left button is not pressed;
                // that case is logged and ignored.
                this.DragMove();
            }
            catch (InvalidOperationException re)
            {
                LogHelper.Write(re.Message);
            }

        }
        private void Drag_MouseLeftButtonDownForContent(object sender, MouseButtonEventArgs e)
        {
            LogHelper.Write("DragMove");
            try
            {

                // The current content can opt out of dragging by exposing a property named
                // IsDisableDragMove, read here by reflection.
                if (this._viewmodel.ContentObject != null)
                {
                    Type type = this._viewmodel.ContentObject.GetType();
                    var prop = type.GetProperty("IsDisableDragMove");
                    if (prop != null)
                    {
                        // The as-cast yields null when the value is not a bool, and the drag then
                        // goes ahead.
                        bool? isdisabled = prop.GetValue(this._viewmodel.ContentObject) as bool?;
                        if (isdisabled.HasValue)
                        {
                            if (isdisabled.Value)
                            {
                                // Marking the press handled keeps the window-level handler from
                                // starting a drag for it.
                                e.Handled = true;
                                return;
                            }
                        }
                    }
                }

                // Reached when there is no content, no such property, a non-bool value, or false.
                this.DragMove();
            }
            catch (InvalidOperationException exce)
            {
                LogHelper.Write(exce.Message);
            }
        }

        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            try
            {
                // Each pair of changes ends on the original value, but the intermediate
                // assignments still raise property changes before the layout is recalculated.
                this.Width += 1;
                this.Width -= 1;
                this.MaxWidth += 1;
                this.MaxWidth -= 1;
                // A new transformer is built so the resize below uses conversions taken after the
                // display change.
                this.pixelScaleTransformer = new Solvimex.Utility.View.Misc.PixelScaleTransformer(this);
                this.resizeWindow();
            }
            catch (Exception ex)
            {
                // Any failure during the display-change resize is logged and swallowed so the
                // system event handler does not throw.
                LogHelper.Write(ex.Message);
            }
        }
        private void resizeWindow()
        {
            // The current size in device pixels is used only to locate the monitor; it is replaced
            // below by the fixed design size of the chosen layout.
            Point size = this.pixelScaleTransformer.WpfToDevice(new Point(this.Width, this.Height));

            IntPtr handle = new WindowInteropHelper(this).Handle;
            bool isLandscapeMode =
                this.isLandscapeMode(handle, (int)size.X, (int)size.Y);

            // Before Loaded the view model is null, and the mode is then only used locally.
            if (this._viewmodel != null)
            {
                this._viewmodel.IsLandscapeMode = isLandscapeMode;
            }

            if (isLandscapeMode)
            {
                size = this.pixelScaleTransformer.WpfToDevice(
                    new Point(
                        ConstantValue.LandscapeWidth,
                        ConstantValue.LandscapeHeight));
            }
            else
            {
                size = this.pixelScaleTransformer.WpfToDevice(
                    new Point(
                        ConstantValue.PortraitWidth,
                        ConstantValue.PortraitHeight));
            }
            // Example: if the transformer scales by 1.5, landscape 859x488 becomes 1288.5x732, and
            // the int cast truncates this to 1288x732. On a 1280x720 work area the height is
            // fitted first: 720 tall gives width 1267, which fits, so the result is (true, 1267,
            // 720).
            Tuple<bool, int, int> result =
                WrapResizeWindow(
                    handle, (int)size.X, (int)size.Y);

            // When the window was shrunk, the device size is converted back and the scale is the
            // new size over the design size; in the example, 720/1.5 = 480 WPF units over 488
            // gives about 0.98.
            if (result.Item1)
            {
                Point winsize = this.pixelScaleTransformer.DeviceToWpf(
                    new Point(result.Item2, result.Item3));

                this.mainVB.Width = winsize.X;
                this.mainVB.Height = winsize.Y;
                this.mainVB.MinWidth = winsize.X;
                this.mainVB.MinHeight = winsize.Y;
                if (this._viewmodel != null)
                {
                    this._viewmodel.SetMainScale(
                        winsize.X / (isLandscapeMode ? ConstantValue.LandscapeWidth : ConstantValue.PortraitWidth),
                        winsize.Y / (isLandscapeMode ? ConstantValue.LandscapeHeight : ConstantValue.PortraitHeight));
                }
                this.MinWidth = winsize.X;
                this.MinHeight = winsize.Y;
                this.Width = winsize.X;
                this.Height = winsize.Y;
            }
            else
            {
                // Not resized, because the size fits or the handle or size was unusable: the
                // design size is used unchanged, and the view model scale is not touched here.
                double width = (isLandscapeMode ? ConstantValue.LandscapeWidth : ConstantValue.PortraitWidth);
                double height = (isLandscapeMode ? ConstantValue.LandscapeHeight : ConstantValue.PortraitHeight);
                this.mainVB.Width = width;
                this.mainVB.Height = height;
                this.mainVB.MinWidth = width;
                this.mainVB.MinHeight = height;

                this.MinWidth = width;
                this.MinHeight = height;
                this.Width = width;
                this.Height = height;
            }

            // サイズを変更
            if (isLandscapeMode)
            {
                // mainGrid keeps the full design size; only mainVB and the window take the fitted
                // size.
                this.mainGrid.Width = ConstantValue.LandscapeWidth;
                this.mainGrid.Height = ConstantValue.LandscapeHeight;

                // The background is inset 23 wide and 20 tall from the design size, for example
                // 836x468 in landscape.
                this.BackgroundDialogBase.Width = ConstantValue.LandscapeWidth - 23.0;     // 背景縁取りあり
                this.BackgroundDialogBase.Height = ConstantValue.LandscapeHeight - 20.0;   // 背景縁取りあり

            }
            else
            {
                this.mainGrid.Width = ConstantValue.PortraitWidth;
                this.mainGrid.Height = ConstantValue.PortraitHeight;

                this.BackgroundDialogBase.Width = ConstantValue.PortraitWidth - 23.0;      // 背景縁取りあり
                this.BackgroundDialogBase.Height = ConstantValue.PortraitHeight - 20.0;    // 背景縁取りあり
            }
            this.BackgroundDialogBorder.Width = this.BackgroundDialogBase.Width - 4.0; // 背景縁取りあり。border幅2px分。片方2px.x2=4
            this.BackgroundDialogBorder.Height = this.BackgroundDialogBase.Height - 4.0; // 背景縁取りあり。border幅2px分。片方2px.x2=4
        }

        /// <summary>
        /// Acts only when the height exceeds the work area: it pins the window to the top with the
        /// full area height and clips an overflowing width without keeping the aspect ratio.
        /// Otherwise it returns (false, width, height) unchanged without moving the window. A zero
        /// handle gives (false, 0, 0).
        /// </summary>
        public static Tuple<bool, int, int> WrapResizeWindowByHeight(IntPtr handle, int width, int height)
        {

            if (handle == System.IntPtr.Zero)
            {
                return new Tuple<bool, int, int>(false, 0, 0);

            }

            NativeMethods.RECT currentrect = default(NativeMethods.RECT);
            NativeMethods.GetWindowRect(handle, ref currentrect);
            // The monitor is found from the window's current top-left corner plus half the
            // requested size, not from its current size.
            System.Drawing.Point currentcenter = new System.Drawing.Point(currentrect.left + width / 2, currentrect.top + height / 2);
            System.Drawing.Rectangle rect = System.Windows.Forms.Screen.GetWorkingArea(currentcenter);
            bool isresized = false;

            int top = rect.Top + rect.Height / 2 - height / 2;
            int left = rect.Left + rect.Width / 2 - width / 2;
            if (height > rect.Height)
            {

                // タスクバー上だった場合

                isresized = true;
                // サイズ変更時は座標を画面いっぱいに移動する。
                top = rect.Top;

                // サイズ変更値
                height = rect.Height;
                if (width > rect.Width)
                {
                    left = rect.Left;
                    width = rect.Width;
                }


            }

            if ((isresized) && (handle != System.IntPtr.Zero) && (width > 0) && (height > 0))
            {
                NativeMethods.MoveWindow(handle, left, top, width, height, true);
            }
            return new Tuple<bool, int, int>(isresized, width, height);
        }


        /// <summary>
        /// Forced portrait wins, and landscape is returned when portrait is unsupported or there is
        /// no handle. Otherwise it applies the same height-overflow move as
        /// WrapResizeWindowByHeight, then compares the work area's width and height, so a 1080x1920
        /// area gives false.
        /// </summary>
        public bool isLandscapeMode(IntPtr handle, int width, int height)
        {
            if (App.IsPortraitMode)
            {
                LogHelper.Write("LandsscapeMode:false");
                return false;
            }

            if (!this._isSupportedPortraitMode) { return true; }

            if (handle == System.IntPtr.Zero)
            {
                LogHelper.Write("LandsscapeMode:true");
                return true;
            }

            NativeMethods.RECT currentrect = default(NativeMethods.RECT);
            NativeMethods.GetWindowRect(handle, ref currentrect);
            System.Drawing.Point currentcenter = new System.Drawing.Point(currentrect.left + width / 2, currentrect.top + height / 2);
            System.Drawing.Rectangle rect = System.Windows.Forms.Screen.GetWorkingArea(currentcenter);
            bool isresized = false;

            int top = rect.Top + rect.Height / 2 - height / 2;
            int left = rect.Left + rect.Width / 2 - width / 2;
            if (height > rect.Height)
            {

                // タスクバー上だった場合

                isresized = true;
                // サイズ変更時は座標を画面いっぱいに移動する。
                top = rect.Top;

                // サイズ変更値
                height = rect.Height;
                if (width > rect.Width)
                {
                    left = rect.Left;
                    width = rect.Width;
                }


            }

            if ((isresized) && (handle != System.IntPtr.Zero) && (width > 0) && (height > 0))
            {
                NativeMethods.MoveWindow(handle, left, top, width, height, true);
            }
            // A square work area counts as landscape because the comparison is >=.
            if ((rect.Width >= rect.Height))
            {
                LogHelper.Write("LandsscapeMode:" + true.ToString());
                return true;
            }
            LogHelper.Write("LandsscapeMode:" + false.ToString());
            return false;
        }
        /// <summary>
        /// Fits the requested device size into the work area while keeping the aspect ratio,
        /// centers the window there, and reports whether it had to shrink. Height is fitted first
        /// and width is checked afterwards, so both limits hold at the end.
        /// </summary>
        public static Tuple<bool, int, int> WrapResizeWindow(IntPtr handle, int width, int height)
        {

            if (handle == System.IntPtr.Zero)
            {
                LogHelper.Write("handle is 0. Resize aborted.");
                return new Tuple<bool, int, int>(false, 0, 0);
            }
            // Zero or negative sizes abort before any window call and return (false, 0, 0), the
            // same as a zero handle.
            if ((width <= 0) || (height <= 0))
            {
                LogHelper.Write("width or height is 0. Resize aborted.");
                return new Tuple<bool, int, int>(false, 0, 0);
            }

            NativeMethods.RECT currentrect = default(NativeMethods.RECT);
            NativeMethods.GetWindowRect(handle, ref currentrect);
            System.Drawing.Point currentcenter = new System.Drawing.Point(currentrect.left + width / 2, currentrect.top + height / 2);
            Rectangle rect = Screen.GetWorkingArea(currentcenter);

            bool isresized = false;

            //resize、上下に画面外がある-->縦を画面内へ。横も比率に従ってサイズ変更。
            if (height > rect.Height)
            {
                LogHelper.Write("Height is overed. Resize call from " + width.ToString() + " x " + height.ToString());
                isresized = true;
                // 縦横比を計算
                double resizerate = (double)width / (double)height;
                height = rect.Height;
                width = (int)System.Math.Round(
                    (height * resizerate),
                    0,
                    MidpointRounding.AwayFromZero);
                LogHelper.Write("Height is overed. Resize called. Window resized to " + width.ToString() + " x " + height.ToString());
            }
            if (width > rect.Width)
            {
                //上下の再計算後も左右が画面外の場合を考慮し、左右も再計算。
                LogHelper.Write("Width is overed. Resize call from " + width.ToString() + " x " + height.ToString());
                isresized = true;
                // Example: 1600x600 on a 1280-wide area gives rate 0.375, so the size becomes
                // 1280x480.
                double resizerate = (double)height / (double)width;
                width = rect.Width;
                height = (int)System.Math.Round(
                    (width * resizerate),
                    0,
                    MidpointRounding.AwayFromZero);
                LogHelper.Write("Width is overed. Resize called. Window resized to " + width.ToString() + " x " + height.ToString());
            }

            // Centering happens even when nothing was resized, so each call with a positive size
            // moves the window to the middle of that work area.
            int top = rect.Top + rect.Height / 2 - height / 2;
            int left = rect.Left + rect.Width / 2 - width / 2;

            if ((handle != System.IntPtr.Zero) && (width > 0) && (height > 0))
            {
                NativeMethods.MoveWindow(handle, left, top, width, height, true);
                LogHelper.Write("Call NativeMethod.MoveWindow ");
            }
            return new Tuple<bool, int, int>(isresized, width, height);
        }

        private void moveToCenterOfScreen()
        {
            // Uses SystemParameters.WorkArea, which is the primary monitor's work area in WPF
            // units, unlike the per-monitor device-pixel centering in WrapResizeWindow.
            Rect screen = SystemParameters.WorkArea;
            this.Left = (screen.Width / 2) - (this.Width / 2) + screen.Left;
            this.Top = (screen.Height / 2) - (this.Height / 2) + screen.Top;
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The window stays minimized while it is bound, sized and centered, and is restored to
            // Normal at the end.
            this.WindowState = WindowState.Minimized;
            this._viewmodel = MainWindowViewModel.Instance;

            this.DataContext = this._viewmodel;
            // Runs after the view model is assigned, so it can also set the view model's landscape
            // flag and scale.
            this.resizeWindow();
            this.moveToCenterOfScreen();

            // Remote events are handled only from here on; OnTrance queues each one on this
            // window's dispatcher.
            RemoteDataServer.Instance.AddHandler(this.OnTrance);

            // Touch panning follows the computed visibility of both scroll bars, so a change to
            // either one recomputes it.
            DependencyPropertyDescriptor descriptor = DependencyPropertyDescriptor.FromProperty(
                ScrollViewer.ComputedHorizontalScrollBarVisibilityProperty, typeof(ScrollViewer));
            descriptor.AddValueChanged(this.MainContentsScrollViewer, this.HorizontalScrollBarIsChanged);

            DependencyPropertyDescriptor descriptorV = DependencyPropertyDescriptor.FromProperty(
                ScrollViewer.ComputedVerticalScrollBarVisibilityProperty, typeof(ScrollViewer));
            descriptorV.AddValueChanged(this.MainContentsScrollViewer, this.VerticalScrollBarIsChanged);

            // フルスクリーン対策
            this.WindowState = WindowState.Normal;

            // Starts the one-shot delay before the task switcher thumbnail update.
            this._inittimer.Start();
        }

        private void MainWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removes the WndProc hook once; clearing the fields makes any later Unloaded do
            // nothing.
            if ((this._source != null) && (this._sourcehook != null))
            {
                this._source.RemoveHook(this._sourcehook);
                this._source = null;
                this._sourcehook = null;
            }
        }

        /// <summary>
        /// Maps visible scroll bars to a panning mode: both visible gives Both, one visible gives
        /// that axis first, and none disables panning.
        /// </summary>
        private void ScrollBarIsChanged()
        {
            if (this.MainContentsScrollViewer.ComputedHorizontalScrollBarVisibility == Visibility.Visible
                && this.MainContentsScrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
            {
                this.MainContentsScrollViewer.PanningMode = PanningMode.Both;
            }
            // 横
            else if (this.MainContentsScrollViewer.ComputedHorizontalScrollBarVisibility == Visibility.Visible)
            {
                this.MainContentsScrollViewer.PanningMode = PanningMode.HorizontalFirst;
            }
            // 縦
            else if (this.MainContentsScrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
            {
                this.MainContentsScrollViewer.PanningMode = PanningMode.VerticalFirst;
            }
            else
            {
                this.MainContentsScrollViewer.PanningMode = PanningMode.None;
            }
        }
        private void VerticalScrollBarIsChanged(object sender, EventArgs e)
        {
            this.ScrollBarIsChanged();
        }
        private void HorizontalScrollBarIsChanged(object sender, EventArgs e)
        {
            this.ScrollBarIsChanged();
        }
        private void OnTrance(RemoteDataInfo.RemoteDataInfoEventArg e)
        {
            // e.Mode is an integer cast to RemoteEventMode; unknown values reach default and are
            // ignored.
            switch ((RemoteEventMode)e.Mode)
            {
                case RemoteEventMode.ActiveWindow:
                    LogHelper.Write("ActiveWindow Event");
                    // Each action is queued with BeginInvoke, so this handler returns at once and
                    // the window work runs on the window's dispatcher.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.WindowState = WindowState.Normal;
                        this.Activate();
                        // Setting Topmost on and then off brings the window to the front without
                        // leaving it always on top.
                        this.Topmost = true;
                        this.Topmost = false;
                        this.Focus();
                    }));
                    break;
                case RemoteEventMode.ActiveMenu:
                    LogHelper.Write("ActiveMenu Event");
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (this._viewmodel != null)
                        {
                            // The event's Message is passed to the view model to select an item.
                            this._viewmodel.SelectItem(e.Message);
                        }
                    }));
                    break;
                case RemoteEventMode.TerminateApp:
                    LogHelper.Write("Terminate App Event");
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        App.Current.Shutdown();
                    }));
                    break;
                default:
                    break;

            }
        }

        private void ButtonMin_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }


        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Scrolls by the raw wheel delta, so one notch of 120 moves 120 units; marking the
            // event handled stops the ScrollViewer's own wheel scrolling from also running.
            ScrollViewer sv = (ScrollViewer)sender;
            sv.ScrollToVerticalOffset(sv.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        private void updateTaskSwitcherThumbnail()
        {
            // Sends the thumbnail update request with this window's handle as lParam, and is
            // skipped while no HwndSource exists.
            if (_source != null)
            {
                NativeMethods.PostMessage(
                     (System.IntPtr)0xFFFF,
                     TaskSwitcherMessage.TTSMsg,
                     (System.IntPtr)TaskSwitcherMessage.TTSSubMsg_UpdateThumbnail,
                     _source.Handle);
            }
        }

        /// <summary>
        /// Reads IsSupportPortraitMode from HKLM; only an int value (as a REG_DWORD reads back)
        /// equal to 1 enables portrait, and a missing key, a missing value or another type gives
        /// false.
        /// </summary>
        private bool isSupportedPortraitMode()
        {
            using RegistryKey subkey = Registry.LocalMachine.OpenSubKey(@"Software\Solvimex\DisplayUtility\Settings", false);
            if (subkey == null) { return false; }

            object value = subkey.GetValue("IsSupportPortraitMode");
            if ((value != null) && (value is int))
            {
                return (int)value == 1;
            }
            return false;
        }
    }

}
