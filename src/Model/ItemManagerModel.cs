/*
 * Builds the rows of item view models that the display shows. The singleton gathers built-in items
 * and plugin items into a dictionary keyed by Name. It skips items listed under the registry
 * Disabled key or not supported by the system. It then places the items into rows, following the
 * registry Order key when that key exists and a fixed default order otherwise. The indexer returns
 * one row and ItemDepth gives the number of rows. Both only read rows built once during
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Windows;
using Microsoft.Win32;
using Solvimex.Utility.Misc;
using Solvimex.Utility.Plugin;
using JalraLix.ViewModel;

namespace JalraLix.Model
{
    public class ItemManagerModel : ModelBase
    {

        #region  Singleton pattern
        private static readonly ItemManagerModel _instance;
        /// <summary>
        /// Outer index is the row and inner index is the position within the row. Loading always
        /// produces one or two rows, because at least one item always exists and every leftover
        /// item goes to the last row.
        /// </summary>
        private List<List<IItemViewModel>> _items;

        public ObservableCollection<IItemViewModel> ViewModelItems { get; set; }

        /// <summary>
        /// Returns null for an index at or past ItemDepth. A negative index still passes the check
        /// and reaches List's indexer, which throws ArgumentOutOfRangeException.
        /// </summary>
        public List<IItemViewModel> this[int i]
        {
            get
            {
                if (_items == null)
                {
                    return null;
                }
                if (i < _items.Count)
                {
                    return _items[i];
                }
                return null;
            }
        }
        public int ItemDepth
        {
            get
            {
                if (_items == null)
                {
                    return 0;
                }
                else
                {
                    return _items.Count;
                }

            }

        }

        public static ItemManagerModel Instance { get { return _instance; } }
        static ItemManagerModel()
        {
            _instance = new ItemManagerModel();
        }

        private ItemManagerModel()
        {
            _items = new List<List<IItemViewModel>>();
            initalize();
        }
        #endregion

        private void initalize()
        {
            // Clearing first keeps rows from being added twice if initialization runs again.
            _items.Clear();
            loadItems();

        }
        public static bool IsAboveWindows10()
        {
            return Environment.OSVersion.Version.Major >= 10;
        }


        /// <summary>
        /// Built-in items are added before plugins, so on a name clash the item added first is
        /// kept and the later plugin is skipped.
        /// </summary>
        private void loadItems()
        {
            // システム本体に標準搭載された機能のロード
            Dictionary<string, IItemViewModel> allitems = new Dictionary<string, IItemViewModel>();
            // Holds registry value names, matched either as "NameSpace.Name" or as a bare Name.
            // For example, an entry "Foo" disables an item named Foo in any namespace, while
            // "Ns.Foo" disables only the one whose NameSpace is Ns.
            List<string> disabledItems = getDisabledItems();

            IItemViewModel[] priorityitems = new IItemViewModel[]{Solvimex.Display.TextScale.ViewModel.TextScaleItemViewModel.Instance,
                Solvimex.Display.Color.ViewModel.GammaCorrectionItemViewModel.Instance,
                Solvimex.Display.SplitScreen.ViewModel.SplitScreenInstallItemViewModel.Instance,
                Solvimex.Display.SplitScreen.ViewModel.SplitScreenSettingsItemViewModel.Instance
            };

            foreach (IItemViewModel item in priorityitems)
            {
                if (disabledItems.Contains(String.Format("{0}.{1}", item.NameSpace, item.Name)) ||
                    disabledItems.Contains(item.Name))
                {
                    LogHelper.Write("Disabled: {0}.{1}", item.NameSpace, item.Name);
                }
                else
                {
                    if (item.IsSupprotedBySystem)
                    {
                        // Dictionary.Add throws on a duplicate key, so the built-in items must
                        // have distinct Names.
                        allitems.Add(item.Name, item);
                        LogHelper.Write("Load: {0}.{1}", item.NameSpace, item.Name);
                    }
                }
            }
            // プラグインファイルからのロード
            foreach (IItemViewModel item in GetItemsFromPlugins())
            {
                if (disabledItems.Contains(String.Format("{0}.{1}", item.NameSpace, item.Name)) ||
                    disabledItems.Contains(item.Name))
                {
                    LogHelper.Write("Disabled: {0}.{1}", item.NameSpace, item.Name);
                }
                else
                {
                    // Plugins that report no system support are dropped, just as built-in items
                    // are.
                    if (item.IsSupprotedBySystem && !allitems.ContainsKey(item.Name))
                    {
                        allitems.Add(item.Name, item);
                        LogHelper.Write("Load Plugin: {0}.{1}", item.NameSpace, item.Name);
                    }
                }
            }

            // アイテムが見つからない場合は空のアイテムを追加
            if (allitems.Count <= 0)
            {
                // Adds a placeholder so that the ordering step always has at least one item, which
                // guarantees at least one row.
                EmptyItemViewModel evm = new EmptyItemViewModel();
                allitems.Add(evm.Name, evm);
            }

            // レジストリからアイテム表示順の取得を試みる
            if (!loadItemsByRegistryOrder(allitems))
            {
                // レジストリから表示順が取得できない場合のデフォルト順
                loadItemsByDefaultOrder(allitems);
            }
        }

        /// <summary>
        /// アイテム表示順をデフォルト順でロードする
        /// </summary>
        /// <param name="allitems"></param>
        private void loadItemsByDefaultOrder(Dictionary<string, IItemViewModel> allitems)
        {
            // 表示順１：テキストスケール
            if (allitems.ContainsKey("TextScale"))
            {
                // TextScale, when present, gets the first row to itself.
                List<IItemViewModel> items = new List<IItemViewModel>();
                items.Add(allitems["TextScale"]);
                _items.Add(items);
                allitems.Remove("TextScale");
            }

            // 2段目
            if (allitems.Count > 0)
            {
                List<IItemViewModel> item2 = new List<IItemViewModel>();
                string[] itemNames2 = new string[] { "Color", "SplitScreenInstaller", "SplitScreen" };

                // Color, SplitScreenInstaller and SplitScreen lead the second row in that order.
                // Any of them that is missing is skipped.
                foreach (string str in itemNames2)
                {
                    if (allitems.ContainsKey(str))
                    {
                        item2.Add(allitems[str]);
                        allitems.Remove(str);
                    }
                }

                // 残り全部を２段目に追加
                foreach (KeyValuePair<string, IItemViewModel> keyvalue in allitems)
                {
                    // Leftover items follow in the dictionary's enumeration order. Example: items
                    // {TextScale, Color, Foo} give rows [[TextScale], [Color, Foo]], and {Color}
                    // alone gives the single row [[Color]].
                    item2.Add(keyvalue.Value);
                }

                if (item2.Count > 0)
                {
                    _items.Add(item2);
                }


            }

        }

        /// <summary>
        ///  レジストリからアイテムの表示順をロードする
        /// </summary>
        /// <param name="allitems"></param>
        /// <returns></returns>
        private bool loadItemsByRegistryOrder(Dictionary<string, IItemViewModel> allitems)
        {
            /*
             * Order の最初のキーに表示順情報、それ以降はサブキーで制御
             * Order > 
             *      表示順（サブキー以外の名前順） > 
             *                                  値の名前で昇順にソート　
             *                                  テキストスケールは値の名前が "TextScale" 
             *      サブキー（名前順） > 
             *                                  値の名前で昇順にソート
             */
            using (RegistryKey parent = Registry.LocalMachine.OpenSubKey("Software\\Solvimex\\DisplayUtility\\Settings\\Order", false))
            {
                // Without the Order key the caller falls back to the default order.
                if (parent == null)
                {
                    return false;
                }

                // 表示順１　テキストスケール
                List<IItemViewModel> item1 = loadItemsFromRegistryOrder(parent, ref allitems);
                if (item1.Count > 0)
                {
                    _items.Add(item1);
                }

                // 2以降
                List<IItemViewModel> item = new List<IItemViewModel>();
                List<string> subkeys = new List<string>(parent.GetSubKeyNames());
                // Subkeys are visited in sorted name order. Their items are concatenated, each in
                // its own value-name order, to form the second row.
                subkeys.Sort();
                foreach (string subkeyname in subkeys)
                {
                    using (RegistryKey subkey = parent.OpenSubKey(subkeyname, false))
                    {
                        item.AddRange(loadItemsFromRegistryOrder(subkey, ref allitems));
                    }
                }

                // 残り全部を２段目に追加
                foreach (KeyValuePair<string, IItemViewModel> keyvalue in allitems)
                {
                    // Items not named anywhere under Order are appended to the second row, so no
                    // loaded item is lost.
                    item.Add(keyvalue.Value);
                }

                if (item.Count > 0)
                {
                    _items.Add(item);
                }


            }
            // Returns true even when the key names nothing. Example: an empty Order key with items
            // {TextScale, Color} gives one row holding both, and TextScale does not get a row of
            // its own.
            return true;
        }

        /// <summary>
        /// レジストリ位置からアイテムより、アイテムのモデルのリストを返す
        /// </summary>
        /// <param name="regkey">レジストリキー</param>
        /// <param name="allitems">pluginから読み込で登録されたアイテム</param>
        /// <returns>モデルのリスト</returns>
        private List<IItemViewModel> loadItemsFromRegistryOrder(RegistryKey regkey, ref Dictionary<string, IItemViewModel> allitems)
        {
            List<IItemViewModel> items = new List<IItemViewModel>();

            List<string> values = new List<string>(regkey.GetValueNames());
            // List.Sort compares strings, not numbers. Names "1", "2" and "10" are therefore
            // visited as "1", "10", "2".
            values.Sort();
            foreach (string str in values)
            {
                // Only plain REG_SZ values count. Expandable strings, DWORDs and other kinds are
                // skipped.
                if (regkey.GetValueKind(str) == RegistryValueKind.String)
                {
                    string s = regkey.GetValue(str) as string;
                    // Names that are unknown, disabled, unsupported or already placed are ignored,
                    // because they are not in allitems or no longer in it.
                    if (!string.IsNullOrEmpty(s) && allitems.ContainsKey(s))
                    {
                        items.Add(allitems[s]);
                        // Removing the item marks it as placed. A name listed twice is used only
                        // once, and the item is kept out of the leftovers.
                        allitems.Remove(s);
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// サポート対象外の機能・用途の表示を非表示にするためにレジストリを比較する
        /// </summary>
        /// <returns></returns>
        private List<string> getDisabledItems()
        {
            List<string> items = new List<string>();
            using (RegistryKey regkey = Registry.LocalMachine.OpenSubKey("Software\\Solvimex\\DisplayUtility\\Settings\\Disabled", false))
            {
                if (regkey == null)
                {
                    return items;
                }

                string[] values = regkey.GetValueNames();
                // Only the value names are used and the value data is ignored. A missing key
                // yields an empty list, so nothing is disabled.
                items.AddRange(values);
            }
            return items;
        }

        /// <summary>
        /// plugins フォルダの DLL からコンポーネントを読み込む
        /// </summary>
        /// <returns></returns>
        private IEnumerable<IItemViewModel> GetItemsFromPlugins()
        {
            // An iterator whose body runs only when loadItems enumerates it. It scans the
            // "plugins" subfolder next to the running assembly.
            PluginManager<IItemViewModelInstance> pm = new PluginManager<IItemViewModelInstance>();
            string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            folder += "\\plugins";
            try
            {
                pm.LoadPlugins(folder);
            }
            catch (Exception ex)
            {
                LogHelper.Write(ex.Message);
                // If loading the folder fails, the error is logged and no plugins are returned,
                // while the built-in items still load.
                yield break;
            }
            foreach (var item in pm.Plugins)
            {
                IItemViewModel vm = null;
                try
                {
                    vm = item.Value.Instance;
                }
                catch (Exception ex)
                {
                    LogHelper.Write(ex.Message);
                    // A plugin whose Instance getter throws is logged and skipped, and the rest
                    // are still returned. A null instance is skipped without logging.
                    continue;
                }
                if (vm != null)
                {
                    yield return vm;
                }
            }
            yield break;
        }

    }
}
