/*
 * Wraps one exchange with the update web service. The (bool, string) constructor immediately asks
 * whether an upgrade is available and copies the answer into the properties. The string
 * constructor only carries a stored request id, so that CompleteUpgrade can report the outcome of
 * an earlier upgrade. RequsetId links the two: RequestUpgrade fills it from the approved request
 * and CompleteUpgrade sends it back.
 */
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.DirSync.Update.Lib
{
	public class UpdateManager
	{
		private string _requsetId = string.Empty;
		private bool _manualCheck;
		private string _currentVersion;
		private string _downloadUrl = string.Empty;
		private bool _needUpgrade;
		private bool _isAutoUpgrade;
		private string _targetVersion = string.Empty;
		private UpdateWebService _updateService;

		public string RequsetId
		{
			get { return _requsetId; }
			set { _requsetId = value; }
		}

		public string DownloadUrl
		{
			get { return _downloadUrl; }
			set { _downloadUrl = value; }
		}

		public bool NeedUpgrade
		{
			get { return _needUpgrade; }
			set { _needUpgrade = value; }
		}

		public bool IsAutoUpgrade
		{
			get { return _isAutoUpgrade; }
			set { _isAutoUpgrade = value; }
		}

		public string TargetVersion
		{
			get { return _targetVersion; }
			set { _targetVersion = value; }
		}

		public UpdateManager(bool manualCheck, string currentVersion)
        {
			_updateService = new UpdateWebService();
            _manualCheck = manualCheck;
            _currentVersion = currentVersion;
            RequestUpgrade();
        }


		public UpdateManager(string requestId)
		{
			RequsetId = requestId;
		    _updateService = new UpdateWebService();
		}

		public void RequestUpgrade()
		{
			var result = _updateService.RequestUpgrade(_manualCheck, _currentVersion);
			// Any failed or empty reply is treated as no upgrade, and the other properties keep
			// their previous values.
			if (result.returnInfo == null || result.returnInfo.code != ReturnCode.success || result.result == null)
			{
				NeedUpgrade = false;
				return;
			}
			// When the server says the version is not upgradable, NeedUpgrade is left unchanged,
			// which is false for a freshly constructed manager.
			if (result.result.upgradable)
			{
				NeedUpgrade = true;
				DownloadUrl = result.result.downloadLink;
				IsAutoUpgrade = result.result.autoUpgradable;
				RequsetId = result.result.approvedUpgradeRequestId;
				TargetVersion = result.result.upgradableVersion;
			}
		}

		public void CompleteUpgrade(bool isSuccessful)
		{
			_updateService.CompleteUpgrade(isSuccessful, RequsetId);
		}
	}
}
