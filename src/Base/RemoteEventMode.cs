/*
 * Lists the remote event modes; MainWindow casts each incoming integer mode to these zero-based
 * values.
 */
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace JalraLix.Base
{
    // リモートイベント発行モード
    public enum RemoteEventMode
    {
        ActiveWindow = 0,   // アクティブウィンドウ
        ActiveMenu,         // アクティブメニュー
        TerminateApp        // アプリケーション終了
    }
}
