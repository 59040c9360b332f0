/*
 * Parses the command-line switches at startup and takes one of three paths. It can show a single
 * toast notification and exit when the toast closes. It can forward a launch, quit or activation
 * request to an instance that is already running. Or, as the first instance, it opens the main
 * window. A named mutex decides which instance is first, and RemoteDataClient carries the requests
 * to the running instance. The assembly resolver is hooked first so the display proxy loads from
 * the DLL that matches the process bitness.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using JalraLix.Base;
using JalraLix.Cultures;
using JalraLix.Model;
using Solvimex.Utility.Misc;
using Solvimex.Utility.Notification;

namespace JalraLix
{
    /// <summary>
    /// 同一プロセスが存在する場合は処理を終了させることにより多重起動を防いでいる
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// 起動オプション
        /// </summary>
        private enum CommandOption
        {
            /// <summary>
            /// Before the first switch, the option is None, so any leading value falls into the
            /// default branches and is ignored.
            /// </summary>
            None,
            Locale,
            Launch,
            Notification,
            NotificationOption,
            PortraitMode,
            Log,
            Debug,
            Quit,
        }

        /// <summary>
        /// Created with initial ownership. It is kept for the life of the first instance and
        /// disposed on the quit and secondary-instance paths.
        /// </summary>
        private Mutex _CurrentMutex = null;

        /// <summary>
        /// Set as soon as /portrait is seen. Because it is static, other code can read it without
        /// an App reference.
        /// </summary>
        public static bool IsPortraitMode = false;

        /// <summary>
        /// 起動イベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStartup(StartupEventArgs e)
        {
            // Hooked before anything else runs so the first reference to Solvimex.Display.proxy is
            // redirected to the helper library built for this process's bitness.
            AppDomain.CurrentDomain.AssemblyResolve += SolvimexDisplayResolveEventHandler;

            // Holds the last switch seen, so every later value is applied to it until another
            // switch appears. For example, "/notifyopt a b" adds both a and b, while "/launch x y"
            // leaves launchOption as y.
            CommandOption option = CommandOption.None;
            string notifyName = string.Empty;
            string launchOption = string.Empty;
            bool isQuit = false;
            List<string> notifOptList = new List<string>();
            CultureInfo ci = null;
            

            foreach (var arg in e.Args)
            {

                // Switches match case-insensitively, and continue keeps a switch from also being
                // treated as a value. Values after /debug, /portrait or /quit reach the default
                // branch and are dropped.
                switch (arg.ToLower())
                {
                    case "/locale":
                        option = CommandOption.Locale;
                        continue;

                    case "/launch":
                        option = CommandOption.Launch;
                        continue;

                    case "/log":
                        option = CommandOption.Log;
                        continue;

                    case "/debug":
                        option = CommandOption.Debug;
                        LogHelper.UnInit();
                        LogHelper.Init("", "", LogHelper.LogDest.CONSOLE, true);
                        LogHelper.SetForceOutput(true);
                        LogHelper.Write("Start Logging for debugger");
                        continue;

                    case "/notify":
                        option = CommandOption.Notification;
                        continue;

                    case "/notifyopt":
                        option = CommandOption.NotificationOption;
                        continue;

                    case "/portrait":
                        option = CommandOption.PortraitMode;
                        IsPortraitMode = true;
                        continue;

                    case "/quit":
                        option = CommandOption.Quit;
                        isQuit = true;
                        continue;

                    default:
                        break;
                }



                switch (option)
                {
                    case CommandOption.Locale:
                        try
                        {
                            // An unknown culture name throws and leaves ci null. A second /locale
                            // value makes Properties.Add throw on the duplicate "culture" key
                            // after the culture has already been changed, and both failures are
                            // swallowed.
                            ci = CultureInfo.CreateSpecificCulture(arg);
                            CultureResources.ChangeCulture(ci);
                            Application.Current.Properties.Add("culture", ci);
                        }
                        catch (Exception)
                        {
                        }
                        break;

                    case CommandOption.Launch:
                        launchOption = arg;
                        break;

                    case CommandOption.Notification:
                        notifyName = arg;
                        break;

                    case CommandOption.NotificationOption:
                        notifOptList.Add(arg);
                        break;

                    case CommandOption.Log:
                        LogHelper.UnInit();
                        // Each /log value reinitializes logging with that argument and a file
                        // destination, so the last value wins.
                        LogHelper.Init(arg, "", LogHelper.LogDest.FILE, true);
                        LogHelper.SetForceOutput(true);
                        LogHelper.SetFocceWithDateTime(true);
                        LogHelper.Write("Start Logging");
                        break;

                    default:
                        break;
                }
            }

            // Notification mode returns before the mutex is touched, so a toast can appear while
            // the main instance runs. The process then lives until the toast unloads.
            if (!string.IsNullOrEmpty(notifyName))
            {
                ShowNotificaton(notifyName, notifOptList.ToArray(), ci);
                return;
            }
            
            // Mutex = プロセスチェック
            var createNew = false;
            try
            {
                // createNew is true only when this process created the mutex. If construction
                // throws, createNew stays false and _CurrentMutex stays null, so the process acts
                // as a secondary instance.
                _CurrentMutex = new Mutex(true, "SOLVIMEX_SmartView_Utility", out createNew);
                LogHelper.Write("Create Mutex");
            }
            catch
            {
            }

            // 起動の場合
            if (!string.IsNullOrEmpty(launchOption))
            {
                // The first instance stores the value in application properties for the window to
                // pick up, while a later instance sends it to the running one.
                if (createNew)
                {
                    // プロセスが存在しない場合はパラメータを付加してウィンドウ起動させる
                    Current.Properties.Add("launch", launchOption);
                }
                else
                {
                    // 引数付起動/急速起動
                    RemoteDataClient.Instance.SendMessage(RemoteDataClient.Message.APP_LAUNCH, launchOption);
                }
            }

            // 終了の場合は何もしないで終了
            if (isQuit)
            {
                // /quit sends APP_QUIT only when another instance holds the mutex. A first
                // instance given /quit just exits without opening a window.
                if (!createNew)
                {
                    RemoteDataClient.Instance.SendMessage(RemoteDataClient.Message.APP_QUIT, launchOption);
                }

                if (_CurrentMutex != null)
                {
                    _CurrentMutex.Dispose();
                }

                Application.Current.Shutdown();
                return;
            }

            {
                // Only the mutex creator shows MainWindow, which keeps the app to one
                // window-owning process.
                if (createNew)
                {
                    LogHelper.Init("", "", LogHelper.LogDest.CONSOLE, true);

                    // 次の場合は新規起動
                    var window = new MainWindow();
                    window.Show();
                }

                // A secondary instance releases its handle, sends OTHER and shuts down. With
                // /launch it therefore sends APP_LAUNCH first and then OTHER.
                if (!createNew)
                {
                    if (_CurrentMutex != null)
                    {
                        LogHelper.Write("Dispose Mutex");
                        _CurrentMutex.Dispose();
                    }

                    RemoteDataClient.Instance.SendMessage(RemoteDataClient.Message.OTHER, string.Empty);

                    Current.Shutdown();
                }
            }

        }

        protected override void OnExit(ExitEventArgs e)
        {
            LogHelper.Write("OnExit");
            base.OnExit(e);
        }

        private static Assembly SolvimexDisplayResolveEventHandler(object sender, ResolveEventArgs args)
        {
            // args.Name is the full display name, so the prefix test matches whatever version or
            // token follows.
            if (args.Name.StartsWith("Solvimex.Display.proxy", StringComparison.OrdinalIgnoreCase))
            {
                var pathDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // For example, a 64-bit process loads Solvimex.Display.x64.dll from the
                // executable's folder.
                var pathName = Path.Combine(pathDir, string.Format("Solvimex.Display.{0}.dll", Environment.Is64BitProcess ? "x64" : "x86"));

                try
                {
                    return Assembly.LoadFile(pathName);
                }
                catch (Exception e)
                {
                    // On a load failure, the exception text is shown and null is returned, leaving
                    // the runtime to report the unresolved assembly.
                    System.Windows.Forms.MessageBox.Show(e.ToString());
                }
            }

            // Null tells the runtime this handler does not supply the requested assembly.
            return null;
        }

        /// <summary>
        /// 前プロセスを起動する（活性）
        /// </summary>
        /// <returns></returns>
        public static bool ShowPrevProcess()
        {
            // Another process counts as a previous instance when its name matches this one exactly
            // but its Id differs.
            var hThisProcess = Process.GetCurrentProcess();

            var process = Process.GetProcesses()
                .Where(process1 => process1.Id != hThisProcess.Id
                                   && process1.ProcessName.Equals(hThisProcess.ProcessName, StringComparison.Ordinal))
                .FirstOrDefault();

            if (process != null)
            {
                // The activation request is posted through WindowMessageManager rather than
                // addressed to the found process. The method returns true whenever such a process
                // exists.
                WindowMessageManager.Instance.PostActiveWindow();
                return true;
            }

            return false;
        }

        /// <summary>
        /// 通知ウインドウを表示する
        /// </summary>
        private static void ShowNotificaton(string name, string[] args, CultureInfo ci)
        {
            // The model is looked up by name, and the culture is applied before Initalize so the
            // toast uses it. A missing model or a false result from Initalize ends the process,
            // and a shown toast ends it through toast_Unloaded.
            LogHelper.Init("", "", LogHelper.LogDest.LOGPANEL, true);

            NotifactionItemManagerModel notificationManager = new NotifactionItemManagerModel();

            INotificationModel notifyModel = notificationManager.GetModel(name);
            if (notifyModel != null)
            {
                if (ci != null)
                {
                    notifyModel.ChangeCulture(ci);
                }

                if (notifyModel.Initalize(args))
                {
                    ToastNotificationProc toast = new ToastNotificationProc("Solvimex.Display.Utility", notifyModel);
                    toast.Unloaded += new EventHandler(toast_Unloaded);
                    toast.ShowNotification();
                }
                else
                {
                    Application.Current.Shutdown();
                }
            }
            else
            {
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Closing the toast is the only thing that ends a successful notification-only process.
        /// </summary>
        static void toast_Unloaded(object sender, EventArgs e)
        {
            Application.Current.Shutdown();
        }
    }
}
