/*
 * Holds an environment property name and two flags; only the constructors assign them, and the
 * private setters stop outside code from changing them later.
 */
using System;

namespace Obdalia.Int.Pub.Utils
{
	/// <summary>
	/// Represents an Environment Property with name and "Use Machine Name" boolean.
	/// </summary>
	public class EnvironmentProperty
	{
		#region Properties

		public string EnvironmentPropertyName { get; private set; }

		public bool UseMachineName { get; private set; }

		public bool QuickCache { get; private set; }

		#endregion
		#region Construction and Destruction

		/// <summary>
		/// QuickCache is not assigned here, so it keeps the bool default of false.
		/// </summary>
		public EnvironmentProperty(string sPropertyName, bool bUseMachineName)
		{
			this.EnvironmentPropertyName = sPropertyName;
			this.UseMachineName = bUseMachineName;
		}

		public EnvironmentProperty(string sPropertyName, bool bUseMachineName, bool bQuickCache)
		{
			this.EnvironmentPropertyName = sPropertyName;
			this.UseMachineName = bUseMachineName;
			this.QuickCache = bQuickCache;
		}
		#endregion
	}
}
