/*
 * Produces upload payloads in three phases: lines of the main LDIF file, then the failure file,
 * then a plugin pass. During the first two phases, when plugins exist, each main payload is saved
 * to a MainPayLoad folder beside the main file as a package named by its number. The plugin phase
 * re-reads these saved packages one by one. PostHandle runs after each payload: it tags the
 * payload, advances the phase and writes main and plugin progress percentages to progress.txt in
 * that folder. Empty files are skipped by jumping straight to the next phase.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.DirSync.Common.Plugins;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
    [Serializable]
    public class DirSyncUploadInfo4ZipSingleWithSeparatedTypes : DirSyncUploadInfo4ZipSingle
    {
        private const int VERSION = 3;

        private StreamReader _reader;
        private string _mainFile;
        private long _mainFileSize;
        private string _failureFile;
        private long _failureFileSize;
        private bool _failureFileReaded;
        private DirSyncPluginRunner _pluginRunner;
        private PayloadType _currentPayloadType;
        private bool _eof;
        private string _tmpFolder;

        /// <summary>
        /// failureFile may be null, in which case it counts as size 0; SourceSize is the combined
        /// size used as the denominator for main progress.
        /// </summary>
        public DirSyncUploadInfo4ZipSingleWithSeparatedTypes(String file, string failureFile, String digestAlgorithm, Byte[] digestKey)
            : base(file, digestAlgorithm, digestKey)
        {
            _mainFile = file;
            _mainFileSize = new FileInfo(_mainFile).Length;
            _failureFile = failureFile;
            _failureFileSize = failureFile == null ? 0 : new FileInfo(_failureFile).Length;
            SourceSize = _mainFileSize + _failureFileSize;
        }

        public override int Version
        {
            get
            {
                return VERSION;
            }
        }

        protected override void Init()
        {
            Init4Main();
        }

        protected override bool HasRemaining()
        {
            return !_eof;
        }

        internal override DirSyncPluginRunner PluginRunner
        {
            get
            {
                return _pluginRunner;
            }
        }

        protected override string DoReadLine()
        {
            if (_reader == null)
            {
                return null;
            }
            var result = _reader.ReadLine();
            _eof = result == null;
            return result;
        }

        /// <summary>
        /// Unless DSConfig.SaveTempFiles is set, the failure file and the whole MainPayLoad folder
        /// are deleted, so saved packages do not outlive this object.
        /// </summary>
        public override void Dispose()
        {
            if (_pluginRunner != null)
            {
                _pluginRunner.Dispose();
            }
            DisposeReader();
            if (!DSConfig.SaveTempFiles)
            {
                if (File.Exists(_failureFile))
                {
                    File.Delete(_failureFile);
                }
                DeleteTmpFolder();
            }
            base.Dispose();
        }

        private void DisposeReader()
        {
            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
                _reader = null;
            }
        }

        private void Init4Main()
        {
            // The first runner gets null, so no plugins run during the main and failure phases;
            // SwitchToPluginMode replaces it.
            _pluginRunner = new DirSyncPluginRunner(null);
            _currentPayloadType = PayloadType.main;
            // InitTmpFolder deletes any leftover folder before recreating it, so packages from an
            // earlier run cannot be read in the plugin phase.
            _tmpFolder = Path.Combine(Directory.GetParent(_mainFile).FullName, "MainPayLoad");
            InitTmpFolder();
            if (!HasPlugins)
            {
                // Plugin progress is reported as -1 when there are no plugins.
                _detailUploadProgress4Plugin = -1;
            }

            if (_mainFileSize == 0)
            {
                // MAIN area is done. Go to FAILURE area.
                StartFailure();
                return;
            }

            _reader = OpenLdif(_mainFile);
            _failureFileReaded = false;
            _eof = false;
        }

        /// <summary>
        /// Moves from the main file to the failure file; _failureFileReaded marks that phase so
        /// PostHandle4Main copies rather than splits it.
        /// </summary>
        private void StartFailure()
        {
            DisposeReader();
            if (_failureFileSize == 0)
            {
                // FAILURE area is empty, Go to plugin mode.
                SwitchToPluginMode();
                return;
            }

            _reader = OpenLdif(_failureFile);
            _failureFileReaded = true;
            _eof = false;
        }

        private void InitTmpFolder()
        {
            Logger.Instance.Debug("Init folder {0}", _tmpFolder);
            if (_tmpFolder == null)
            {
                return;
            }
            DeleteTmpFolder();
            CreateTmpFolder();
        }

        private void DeleteTmpFolder()
        {
            if (_tmpFolder == null)
            {
                return;
            }
            var dirInfo = new DirectoryInfo(_tmpFolder);
            if (dirInfo.Exists)
            {
                dirInfo.Delete(true);
            }
        }

        private void CreateTmpFolder()
        {
            Directory.CreateDirectory(_tmpFolder);
        }

        protected override void PostHandle(DirSyncPayloadInfo pi)
        {
            if (_currentPayloadType == PayloadType.main)
            {
                PostHandle4Main(pi);
            }
            else
            {
                // PayloadType.plugin
                PostHandle4Plugin(pi);
            }

            ShareUploadProgress();
        }

        private void ShareUploadProgress()
        {
            var progress = "main=" + _detailUploadProgress4Main +
                Environment.NewLine + "plugin=" + _detailUploadProgress4Plugin;
            DoShareUploadProgress(progress);
        }

        /// <summary>
        /// Progress is dropped, not queued, when the file cannot be locked; the next PostHandle
        /// call writes a newer value.
        /// </summary>
        private void DoShareUploadProgress(string progress)
        {
            var file = Path.Combine(_tmpFolder, _statusShareFile);
            var locker = GetSharedStatusFileLock(file);
            if (locker == null)
            {
                Logger.Instance.Debug("Can't get status file lock. Discard this progress share: {0}", progress);
                return;
            }
            Logger.Instance.Debug("Upload progress: {0}", progress);
            using (locker)
            {
                using (var writer = new StreamWriter(locker))
                {
                    writer.Write(progress);
                }
            }
        }

        /// <summary>
        /// Retries an exclusive write open, sleeping 20 ms after each failure; returns null if no
        /// attempt succeeds before the loop ends.
        /// </summary>
        private FileStream GetSharedStatusFileLock(string file)
        {
            var start = DateTime.Now;
            FileStream result = null;
            while (DateTime.Now.Subtract(start).Milliseconds < 100)
            {
                try
                {
                    result = File.Open(file, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None);
                    return result;
                }
                catch
                {
                    Thread.Sleep(20);
                }
            }
            return result;
        }

        // hand on failure file ater handle main file
        private bool NeedHandleFailureFile()
        {
            if (_failureFileSize == 0)
            {
                return false;
            }
            return !_failureFileReaded;
        }

        /// <summary>
        /// Done4Type is true only for the last payload of the failure file, or of the main file
        /// when there is no failure file. Without plugins nothing is saved and only the switch to
        /// the failure file happens.
        /// </summary>
        private void PostHandle4Main(DirSyncPayloadInfo pi)
        {
            pi.PayloadType = PayloadType.main;
            pi.ReferredMainPackageNo = 0;
            pi.Done4Type = !NeedHandleFailureFile() && !HasNextPayloadInfo();
            pi.Done4OneMainTypePackage = false;

            RefreshMainUploadProgress(pi);
            if (!HasPlugins)
            {
                if (!HasNextPayloadInfo() && NeedHandleFailureFile())
                {
                    StartFailure();
                }
                return;
            }
            // While reading the main file each payload is saved as its own package; in the failure
            // phase only the last payload triggers a copy of the whole failure file under that
            // payload's number.
            if (!_failureFileReaded)
            {
                SaveMainPayload(pi);
                if (!HasNextPayloadInfo() && NeedHandleFailureFile())
                {
                    StartFailure();
                    return;
                }
            }
            else if (!HasNextPayloadInfo())
            {
                SaveFailurePayload(pi);
            }
            if(pi.Done4Type)
            {
                SwitchToPluginMode();
            }
        }

        /// <summary>
        /// A package is counted once even if PostHandle sees its number again. Example: SourceSize
        /// 1000 and packages of 300 and 200 give 30 then 50, and the final payload forces 100.
        /// </summary>
        private void RefreshMainUploadProgress(DirSyncPayloadInfo pi)
        {
            if (pi.Done4Type)
            {
                _detailUploadProgress4Main = 100;
                return;
            }
            if (pi.PackageNo != _previousMainPackageNo)
            {
                _uploadedMainSize += pi.SourceSize;
            }
            _previousMainPackageNo = pi.PackageNo;
            _detailUploadProgress4Main = Math.Min((int)(100 * _uploadedMainSize / SourceSize), 100);
        }

        /// <summary>
        /// Plugin payloads point back to the saved main package they came from and are numbered 1,
        /// 2, … within it; after the last one, the next saved package is opened.
        /// </summary>
        private void PostHandle4Plugin(DirSyncPayloadInfo pi)
        {
            pi.PayloadType = PayloadType.plugin;
            pi.ReferredMainPackageNo = _currMainPackageNo;

            pi.Done4Type = !HasNextPayloadInfo() && !HasNextMainPackageReader();
            pi.Done4OneMainTypePackage = !HasNextPayloadInfo();
            pi.PackageNo = _currPluginPackageNo = _currPluginPackageNo + 1;

            RefreshPluginUploadProgress(pi);
            if (!HasNextPayloadInfo())
            {
                SwitchToNextMainPackageReader();
            }
        }

        /// <summary>
        /// Each saved package gets an equal share of 100, and the read position inside the current
        /// package adds a fraction of that share. Example: 4 packages, index 1, 500 of 1000 bytes
        /// read gives 25 + 12 = 37; after the last payload of a package the index is counted as
        /// finished.
        /// </summary>
        private void RefreshPluginUploadProgress(DirSyncPayloadInfo pi)
        {
            var mainPackageCount = _mainPackageFiles.Count;
            var calculatedPackageIdx = _currMainPackageIdx;
            if (!HasNextPayloadInfo())
            {
                calculatedPackageIdx ++;
                ReadedContentLength = 0;
            }
            var baseProgress = calculatedPackageIdx * 100 / mainPackageCount;
            var resolution = (100 / mainPackageCount);
            var extraProgress = 0;
            if (_currMainPackageSize != 0)
            {
                extraProgress = (int)(resolution * ReadedContentLength / _currMainPackageSize);
            }

            _detailUploadProgress4Plugin = Math.Min(baseProgress + extraProgress, 100);
            if (pi.Done4Type)
            {
                _detailUploadProgress4Plugin = 100;
            }
        }

        /// <summary>
        /// Payloads that are empty after trimming are not saved, so they yield no package and no
        /// plugin pass.
        /// </summary>
        private void SaveMainPayload(DirSyncPayloadInfo pi)
        {
            var payload = pi.RawContent.Trim();
            if (payload.Length == 0)
            {
                return;
            }

            CreateTmpFolder();
            var savedPath = GenMainPayloadFilePath(pi.PackageNo);
            using (var writer = new StreamWriter(savedPath, false, Encoding.UTF8))
            {
                writer.Write(payload);
            }
            _mainPackageFiles.Add(savedPath);
        }

        private void SaveFailurePayload(DirSyncPayloadInfo pi)
        {
            if (_failureFileSize == 0)
            {
                return;
            }
            var destPath = GenMainPayloadFilePath(pi.PackageNo);
            File.Copy(_failureFile, destPath);
            _mainPackageFiles.Add(destPath);
        }

        /// <summary>
        /// The file name is only the package number, which SwitchToNextMainPackageReader parses
        /// back with Convert.ToInt32.
        /// </summary>
        private string GenMainPayloadFilePath(uint pkgNo)
        {
            return Path.Combine(_tmpFolder, pkgNo.ToString());
        }

        /// <summary>
        /// If no packages were saved, no reader is opened, so DoReadLine returns null at once.
        /// </summary>
        private void SwitchToPluginMode()
        {
            DisposeReader();

            SwitchToNextMainPackageReader();
            _detailUploadProgress4Plugin = 1;

            // From here on every line is reported as not matching the attribute matcher.
            MyAttributeMatcher = line => { return false; };

            _pluginRunner = new DirSyncPluginRunner(Plugins);
            _currentPayloadType = PayloadType.plugin;
        }

        private bool HasNextMainPackageReader()
        {
            // _currMainPackageIdx starts at -1, so the first check asks whether any package was
            // saved at all.
            return _currMainPackageIdx + 1 < _mainPackageFiles.Count;
        }

        /// <summary>
        /// Size and read length are reset before the check, so plugin progress does not carry a
        /// finished package's numbers into the next one.
        /// </summary>
        private void SwitchToNextMainPackageReader()
        {
            DisposeReader();
            _currMainPackageSize = 0;
            ReadedContentLength = 0;
            if (!HasNextMainPackageReader())
            {
                return;
            }

            _currMainPackageIdx++;
            var currentFile = _mainPackageFiles[_currMainPackageIdx];
            _currMainPackageSize = new FileInfo(currentFile).Length;

            _reader = OpenLdif(currentFile);
            var currentPkgNo = Convert.ToInt32(Path.GetFileName(currentFile));
            _currMainPackageNo = currentPkgNo;
            _currPluginPackageNo = 0;
            _eof = false;
        }

        private bool HasPlugins
        {
            get
            {
                return Plugins != null && Plugins.Any();
            }
        }

        private int _currMainPackageNo;

        private uint _currPluginPackageNo;

        private int _detailUploadProgress4Main;

        private long _uploadedMainSize;

        private uint _previousMainPackageNo;

        private int _detailUploadProgress4Plugin;

        private List<string> _mainPackageFiles = new List<string>();
        /// <summary>
        /// -1 means no saved package has been opened yet.
        /// </summary>
        private int _currMainPackageIdx = -1;
        private long _currMainPackageSize;

        private String _statusShareFile = "progress.txt";
    }
}
