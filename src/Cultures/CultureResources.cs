/*
 * Finds which cultures have satellite resource assemblies beside the executable and switches the
 * culture of the Resources class. It then refreshes the ObjectDataProvider stored as application
 * resource "ResourcesInstance" so bound UI text picks up the new language. The folder scan runs
 * once per process, guarded by a static flag, and fills a static list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using JalraLix.Properties;
using Solvimex.Utility.Misc;

namespace JalraLix.Cultures
{
    /// <summary>
    /// 言語説明
    /// </summary>
    public class CultureResources
    {
        /// <summary>
        /// Set only after a full scan, so later calls, including the one in every constructor, add
        /// no duplicates.
        /// </summary>
        private static bool bFoundInstalledCultures = false;

        static public List<CultureInfo> SupportedCultures
        {
            get
            {
                return pSupportedCultures;
            }
        }
        private static List<CultureInfo> pSupportedCultures = new List<CultureInfo>();

        public CultureResources()
        {
            GetInstalledCultures();
        }

        static public void GetInstalledCultures()
        {
            if (bFoundInstalledCultures == false)
            {
                LogHelper.Write("Get Installed cultures:");
                CultureInfo info = new CultureInfo("");

                // A subdirectory counts when its name is a culture name and it holds "<executable
                // name>.resources.dll". Names that are not cultures throw ArgumentException and
                // are skipped.
                foreach (string directory in Directory.GetDirectories(System.Windows.Forms.Application.StartupPath))
                {
                    try
                    {
                        DirectoryInfo dir = new DirectoryInfo(directory);
                        info = CultureInfo.GetCultureInfo(dir.Name);
                        if (dir.GetFiles(Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location) + ".resources.dll").Length > 0)
                        {
                            pSupportedCultures.Add(info);
                            LogHelper.Write(" Found Culture: {0} [{1}]", info.DisplayName, info.Name);
                        }
                    }
                    catch (ArgumentException)
                    {
                        continue;
                    }
                }

                bFoundInstalledCultures = true;
            }
        }

        public Resources GetResourceInstance()
        {
            return new Resources();
        }

        public Resources GetResourceInstance(CultureInfo culture)
        {
            if (culture != null)
            {
                // Resources.Culture is static, so setting it affects every Resources instance. A
                // null culture keeps the current one.
                Resources.Culture = culture;
            }

            return new Resources();
        }

        private static ObjectDataProvider m_provider;
        public static ObjectDataProvider ResourceProvider
        {
            get
            {
                // The lookup result is cached after the first hit and stays null while no
                // Application exists.
                if ((m_provider == null) && (Application.Current != null))
                {
                    m_provider = (ObjectDataProvider)Application.Current.FindResource("ResourcesInstance");
                }
                return m_provider;
            }
        }

        public static void ChangeCulture(CultureInfo culture)
        {
            Resources.Culture = culture;
            // Requires a running Application with the "ResourcesInstance" resource. Refresh makes
            // the provider re-create its object so bindings reread strings in the new culture.
            ResourceProvider.Refresh();
        }
    }
}
