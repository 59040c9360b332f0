/*
 * Finds another running process with the same name as this one and sends window messages to its
 * main window, using the id registered under "TDU_MESSAGE". The sub-code travels in wParam.
 * PostActiveWindow posts the activate code and returns at once. SendActiveMenu sends the menu code
 * synchronously and passes the menu name as a global atom in lParam. The id is registered once,
 * when the static constructor builds the singleton.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Solvimex.Utility.Misc;

namespace JalraLix.Base
{
    public class WindowMessageManager
    {
        /// <summary>
        /// These values match the wParam of the messages sent, and the IntPtr properties below
        /// expose them so a receiver can compare.
        /// </summary>
        private enum SubMessage
        {
            _activeWindow = 0,
            _activeMenu = 1,
            _terminateApp = 2,
        }

        private static readonly WindowMessageManager _instance;
        private uint _msgId;

        public uint MessageId { get { return _msgId; } }

        public IntPtr ActiveWindow
        {
            // Returns the sub-code as an IntPtr, so a receiver can compare it directly with an
            // incoming wParam.
            get { return (IntPtr)(int)SubMessage._activeWindow; }
        }

        public IntPtr ActiveMenu
        {
            get { return (IntPtr)(int)SubMessage._activeMenu; }
        }

        public IntPtr TerminateApp
        {
            get { return (IntPtr)(int)SubMessage._terminateApp; }
        }

        public void PostActiveWindow()
        {
            Process app = getExistProcess();
            // With no other copy running, nothing is sent.
            if (app != null)
            {
                NativeMethods.PostMessage(app.MainWindowHandle, _msgId, (IntPtr)(int)SubMessage._activeWindow, IntPtr.Zero);
            }
        }

        public void SendActiveMenu(string menu)
        {
            Process app = getExistProcess();
            if (app != null)
            {
                // The name travels as a global atom, which the other process can read back;
                // SendMessage blocks until the target handles it, so deleting the atom right after
                // is valid.
                ushort atom = NativeMethods.GlobalAddAtom(menu);
                NativeMethods.SendMessage(app.MainWindowHandle, _msgId, (IntPtr)(int)SubMessage._activeMenu, (IntPtr)atom);
                NativeMethods.GlobalDeleteAtom(atom);
            }
        }

        public static WindowMessageManager Instance { get { return _instance; } }

        static WindowMessageManager()
        {
            _instance = new WindowMessageManager();
        }

        private WindowMessageManager()
        {
            // The same string yields the same id in every process, so both copies agree on the
            // message number.
            _msgId = NativeMethods.RegisterWindowMessage("TDU_MESSAGE");
        }

        private Process getExistProcess()
        {
            Process hThisProcess = Process.GetCurrentProcess();
            // Compares process names ordinally and excludes this process's own id. If several
            // other copies exist, only the first one found is targeted.
            Process process = Process.GetProcesses()
                .Where(process0 =>
                       process0.Id != hThisProcess.Id &&
                       process0.ProcessName.Equals(hThisProcess.ProcessName, System.StringComparison.Ordinal)
                   ).FirstOrDefault();
            return process;
        }


    }
}
