/*
 * Drives the CalranexDirSync Windows service through a ServiceController that each instance owns
 * until Dispose. Each command method sends one custom control code and reports only whether
 * sending threw, and Status reduces the controller state to three values. After Dispose the
 * controller is null, so the exceptions that follow are caught: commands return false and Status
 * returns NotInstalled.
 */
using System;
using System.ServiceProcess;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
	/// <summary>
	/// Sends custom control codes to the "CalranexDirSync" service. Every command returns false
	/// instead of throwing when it fails.
	/// </summary>
	public sealed class DirSyncWindowsServiceCommand : IDisposable
	{
		private ServiceController sc = new ServiceController("CalranexDirSync");

		private static string serviceDisplayName;

		public static string ServiceName
		{
			get
			{
				return "CalranexDirSync";
			}
		}

		/// <summary>
		/// Read once from the installed service and cached in a static field for all later reads.
		/// </summary>
		public static string ServiceDisplayName
		{
			get
			{
				if (serviceDisplayName == null)
				{
					using (ServiceController serviceController = new ServiceController(DirSyncWindowsServiceCommand.ServiceName))
					{
						DirSyncWindowsServiceCommand.serviceDisplayName = serviceController.DisplayName;
					}
				}
				return DirSyncWindowsServiceCommand.serviceDisplayName;
			}
		}

		public DirSyncWindowsServiceCommand()
		{
		}

		public bool StartNetworksniffer()
		{
			bool result = false;
			try
			{
				this.sc.ExecuteCommand((int)DirSyncServiceCommand.StartNetworkSniffer);
				result = true;
			}
			catch (Exception)
			{
			}
			return result;
		}

		public bool StopNetworksniffer()
		{
			bool result = false;
			try
			{
				this.sc.ExecuteCommand((int)DirSyncServiceCommand.StopNetworkSniffer);
				result = true;
			}
			catch (Exception)
			{
			}
			return result;
		}

		public bool CancelTestRun()
		{
			bool result = false;
			try
			{
				this.sc.ExecuteCommand((int)DirSyncServiceCommand.CancelTestRunRequest);
				result = true;
			}
			catch (Exception)
			{
			}
			return result;
		}

		public bool CheckWork()
		{
			bool result = false;
			try
			{
				this.sc.ExecuteCommand((int)DirSyncServiceCommand.CheckWork);
				result = true;
			}
			catch (Exception)
			{
			}
			return result;
		}

		public bool ConfigChanged()
		{
			bool result = false;
			try
			{
				this.sc.ExecuteCommand((int)DirSyncServiceCommand.ConfigChanged);
				result = true;
			}
			catch (Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// Clearing sc makes a second call do nothing.
		/// </summary>
		public void Dispose()
		{
			if (this.sc != null)
			{
				this.sc.Dispose();
				this.sc = null;
			}
		}

		public bool ProcessTestRun()
		{
			bool result = false;
			try
			{
				this.sc.ExecuteCommand((int)DirSyncServiceCommand.ProcessTestRunRequest);
				result = true;
			}
			catch (Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// Any exception while reading the state, such as for a service that is not installed or a
		/// disposed command, maps to NotInstalled. Every state other than Running maps to
		/// NotRunning.
		/// </summary>
		public DirSyncServiceStatus Status()
		{
			DirSyncServiceStatus result;
			try
			{
				if (this.sc.Status != ServiceControllerStatus.Running)
				{
					result = DirSyncServiceStatus.NotRunning;
					return result;
				}
			}
			catch (Exception)
			{
				result = DirSyncServiceStatus.NotInstalled;
				return result;
			}
			result = DirSyncServiceStatus.Running;
			return result;
		}
	}
}
