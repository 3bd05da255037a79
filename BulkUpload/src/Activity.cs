namespace BulkUpload
{
	using System;
	using Autodesk.Connectivity.WebServices;
	using Autodesk.DataManagement.Client.Framework.Currency;
	using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
	using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
	using Autodesk.DataManagement.Client.Framework.Vault.Internal;
	using Autodesk.DataManagement.Client.Framework.Vault.Settings;
	using BulkUpload.BApp;

	/// <summary>
	/// Represents capabilities any operation that requires single line execution.
	/// </summary>
	public class Activity
	{
		/// <summary>
		/// Initializes a new instance of <see cref="Activity"/> class with specified settings.
		/// </summary>
		/// <param name="type">Type of the activity.</param>
		/// <param name="time">Timstamp of the activity.</param>
		public Activity(ActivityType type, DateTime time)
		{
			// Both values are fixed at construction; the private setters mean an Activity is never
			// changed after it is built.
			this.Type = type;
			this.DateTime = time;
		}

		/// <summary>
		/// Gets the type of the current <see cref="Activity"/>.
		/// </summary>
		public ActivityType Type { get; private set; }

		/// <summary>
		/// Gets the timestamp of the current <see cref="Activity"/>.
		/// </summary>
		public DateTime DateTime { get; private set; }
	}
}
