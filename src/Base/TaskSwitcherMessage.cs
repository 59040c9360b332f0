/*
 * Gets a window message id registered by name and provides two sub-message codes for it. The id is
 * registered on the first read of TTSMsg and cached for every later read.
 */
using Solvimex.Utility.Misc;

namespace JalraLix.Base
{
    class TaskSwitcherMessage
    {
        public const uint TTSSubMsg_ReloadConfig    = 0;
        public const uint TTSSubMsg_UpdateThumbnail = 1;

        private static bool _isregistermsg = false;
        private static uint _ttsmsg;
        public static uint TTSMsg
        {
            // RegisterWindowMessage returns the same id for the same string in every process, so
            // other processes registering this name receive matching messages.
            get { registerMessage(); return _ttsmsg; }
        }

        private static void registerMessage()
        {
            if (!_isregistermsg)
            {
                _ttsmsg = NativeMethods.RegisterWindowMessage("TosTaskSwitcher_Message");
                _isregistermsg = true;
            }
        }
    }
}
