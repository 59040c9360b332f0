using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Solvimex.Utility.Plugin;
using Solvimex.Utility.Notification;
using Solvimex.Utility.Misc;

namespace JalraLix.Model
{
	/// <summary>
	/// Manager for managing notification item.
	/// the notification item is a plugins.
	/// </summary>
	public class NotifactionItemManagerModel : ModelBase
	{
		/// <summary>
		/// Get an model by  nameSpace.name
		/// </summary>
		/// <param name="name">name of the model</param>
		/// <returns>model fined,otherwise null</returns>
		public INotificationModel GetModel(string name)
		{
			// Each call builds a new plug-in manager and reloads the folder, so lookups are not
			// cached. The first item whose "namespace.name" matches exactly (case-sensitive) wins.
			foreach(var item in GetItemsFromPlugins())
			{
				var itemName=string.Format("{0}.{1}",item.NameSpace,item.Name);
				if (name == itemName) return item;
			}

			return null;
		}

		IEnumerable<INotificationModel> GetItemsFromPlugins()
		{
			var pluginManager=new PluginManager<INotificationModel>();
			var path=Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			// The folder is resolved beside the executing assembly, not the working directory.
			path+="\\notifyplugins";
			try {
				pluginManager.LoadPlugins(path);
			}
			catch(Exception exc)
			{
				LogHelper.Write(exc.Message);
				// A load failure is logged and ends the sequence empty, so GetModel returns null
				// instead of throwing.
				yield break;
			}

			foreach(var item in pluginManager.Plugins)
			{
				yield return item.Value;
			}
		}
	}
}
