/*
 * Fills the directory-synchronization tab of the management form from the current DirSync status
 * (curDsInfo) and base configuration (baseDsConfig), and handles the notification-mail grid.
 * InitDsTab calls the panel initializers in a fixed order. InitDsInProgressPanel picks the running
 * event into curDsEvent, which the progress-detail, last-incremental and next-sync panels then
 * read, and it tunes timerDs, whose ticks request a new refresh. Upload percentages come from a
 * progress file under the DirSync data directory, which is opened exclusively with brief retries;
 * the last parsed values are cached in _previousMainUploadProgress and
 * _previousPluginUploadProgress. The notification handlers edit a BindingList bound to the grid,
 * validate each edited address and flag the configuration as changed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.DirSync.Common;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    public partial class Main : Form
    {
        #region Dir Sync

        /// <summary>
        /// Initializes the configuration summary info.
        /// </summary>
        private void InitDsConfigSummaryPanel()
        {
            // Builds the human-readable configuration lines for lstDSConfig from the first
            // domain's sync policy, the delete threshold and the log levels. It also reveals the
            // user, group and room count labels whose text InitDsStatisticsPanel fills.
            IDirSyncConfiguration config = this.baseDsConfig;
            ISyncDomain domain = config.Domains[0];//By default DS is supporting the domain at index at 0.
            IDomainSyncPolicy dsp = domain.DomainSyncPolicy;

            List<string> listConfig = new List<string>();

            // Three comma-separated buckets of object display names: enabled with a filter,
            // enabled without a filter, and disabled. all stays true only while every criterion is
            // enabled and unfiltered, which includes an empty criteria list.
            var filterButNotBlocked = string.Empty;
            var allUnfiltered = string.Empty;
            var notSynchronized = string.Empty;
            var all = true;

            foreach (IObjectSelectionCriteria osc in dsp.ObjectSelectionCriteria)
            {
                // A count label is shown as soon as its type appears in the criteria, whether or
                // not that type is enabled.
                if (osc.ObjectType.Equals("User", StringComparison.OrdinalIgnoreCase))
                {
                    this.lblDSCsUsers.Visible = true;
                }
                else if (osc.ObjectType.Equals("Group", StringComparison.OrdinalIgnoreCase))
                {
                    this.lblDSCsGroups.Visible = true;
                }

                var curObjectType = DSUtil.ObjectsDisplay(osc.ObjectType);

                if (!osc.Enabled)
                {
                    all = false;
                    // The separator is added only once the bucket is non-empty, so two disabled
                    // types give "A, B" with no leading comma.
                    notSynchronized = notSynchronized + (string.IsNullOrEmpty(notSynchronized) ? string.Empty : ", ") + curObjectType;
                }
                else if (string.IsNullOrEmpty(osc.Filter))
                {
                    allUnfiltered = allUnfiltered + (string.IsNullOrEmpty(allUnfiltered) ? string.Empty : ", ") + curObjectType;
                }
                else
                {
                    all = false;
                    filterButNotBlocked = filterButNotBlocked + (string.IsNullOrEmpty(filterButNotBlocked) ? string.Empty : ", ") + curObjectType;
                }
            }

            // With no container bases set, the container modifier is blank and the formatted
            // sentences carry no container qualification.
            var inTheSpecifiedContainers = (dsp.Bases == null || dsp.Bases.Count == 0) ? string.Empty : Resources.InTheSpecifiedContainers;

            // Example: User enabled with no filter and Group enabled with a filter leave all
            // false, so two lines are added, one naming User's display name as fully synced and
            // one naming Group's as filtered. With every type enabled and unfiltered, only the
            // single all-objects line appears.
            if (all)
            {
                listConfig.Add(string.Format(CultureInfo.CurrentCulture, Resources.AllObjectsWillBeSynchronizedModifier, inTheSpecifiedContainers));
            }
            else
            {
                if (!string.IsNullOrEmpty(allUnfiltered))
                {
                    listConfig.Add(string.Format(CultureInfo.CurrentCulture, Resources.AllUnfilteredListWillBeSynchronizedModifier, allUnfiltered, inTheSpecifiedContainers));
                }
                if (!string.IsNullOrEmpty(filterButNotBlocked))
                {
                    listConfig.Add(string.Format(CultureInfo.CurrentCulture, Resources.SomeUnfilteredListWillBeSynchronizedModifier, filterButNotBlocked, inTheSpecifiedContainers));
                }
                if (!string.IsNullOrEmpty(notSynchronized))
                {
                    listConfig.Add(string.Format(CultureInfo.CurrentCulture, Resources.NoBlockedListWillBeSynchronizedModifier, notSynchronized, inTheSpecifiedContainers));
                }
            }

            // Rooms are mentioned only when the policy enables room identification and the form's
            // curSyncRoomToggle is also set.
            if (dsp.RoomIdentifier != null &&
                dsp.RoomIdentifier.Enabled 
                && curSyncRoomToggle
                )
            {
                this.lblDSCsRooms.Visible = true;
                listConfig.Add(Resources.RoomWillBeIdentified);
            }

            //Delete threshold
            string thresholdNumber;
            if (config.DeleteThresholdEnabled)
            {
                // An enabled threshold of 0 is shown as "?" rather than as a number; a threshold
                // of 500 prints as 500 in the current culture.
                thresholdNumber = config.DeleteThreshold == 0 ? "?" : config.DeleteThreshold.ToString(CultureInfo.CurrentCulture);
                listConfig.Add(string.Format(CultureInfo.CurrentCulture, Resources.DeleteThresholdHasBeenSetToNumObjects, thresholdNumber));
            }
            else
            {
                listConfig.Add(Resources.DeleteThresholdHasBeenDisabled);
            }

            //Logging Level
            listConfig.Add(string.Format(CultureInfo.CurrentCulture, Resources.LogLevelIs, config.LogLevel, config.LogLevelToCloud));

            // The list box is cleared first, so repeated refreshes replace the lines rather than
            // append them.
            lstDSConfig.Items.Clear();
            foreach (var configLog in listConfig)
            {
                lstDSConfig.Items.Add(configLog);
            }
        }

        /// <summary>
        /// Initializes the connector info.
        /// </summary>
        private void InitDsConnectorPanel()
        {
            // The grid is rebuilt on each refresh. Column 0 holds the status bullet image with a
            // status tooltip, column 1 the connector type name, and column 2 the last connection
            // time in short date/time ("g") form, or Unavailable.
            dgvDsConnectors.Rows.Clear();
            foreach (IConnectorStatus connector in curDsInfo.ConnectorStatus)
            {
                int index = dgvDsConnectors.Rows.Add();
                dgvDsConnectors.Rows[index].Cells[0].Value = GetDsConnectorStatusBullet(connector.Status);
                dgvDsConnectors.Rows[index].Cells[0].ToolTipText = GetConnectorStatusText(connector.Status);
                dgvDsConnectors.Rows[index].Cells[1].Value = connector.ConnectorType.Name;
                dgvDsConnectors.Rows[index].Cells[2].Value = connector.LastConnectionTime.HasValue ? connector.LastConnectionTime.Value.ToString("g", CultureInfo.CurrentCulture.DateTimeFormat) : Resources.Unavailable;
            }
        }

        /// <summary>
        /// Initializes the in progress panel.
        /// </summary>
        private void InitDsInProgressPanel()
        {
            // Get the in-progress event
            // In most case, only one event can be in-progress
            // Just select the first one
            curDsEvent = null;
            // The first event whose state has a non-empty Phase is treated as running, and events
            // without a state or phase are passed over. curDsEvent is reset first, so an idle
            // service leaves it null for the later panels that read it.
            foreach (IEventInformation evt in curDsInfo.EventInformation)
            {
                if (evt.EventState != null && !string.IsNullOrEmpty(evt.EventState.Phase))
                {
                    curDsEvent = evt;
                    break;
                }
            }

            string curResult;
            if (curDsEvent != null)
            {
                this.lblDSSipConnectorName.Text = string.IsNullOrEmpty(curDsEvent.ConnectorType.Name) ? Resources.Unknown : Util.StringToLabel(curDsEvent.ConnectorType.Name);
                // IsSyncNow on the issuer separates on-demand runs from other runs and selects the
                // Requested label variants.
                bool isSyncNow = IsSyncNow(curDsEvent.Issuer);
                if (isSyncNow)
                {
                    lblDSSipType.Text = curDsEvent.EventType == EventType.IncrementalSync ? Resources.RequestedIncremental : Resources.RequestedFull;
                }
                else
                {
                    lblDSSipType.Text = curDsEvent.EventType == EventType.IncrementalSync ? Resources.Incremental : Resources.Full;
                }
                pbDSSipProgress.Visible = true;
                // This blue bullet does not last: the final statements of the method always
                // replace it with a color chosen by the service mode.
                pbDSSipBullet.Image = Resource.bullet_blue;
                curResult = Resources.InProgress;
                lblDSSipStartTime.Text = curDsEvent.StartTime.ToString("g", CultureInfo.CurrentCulture.DateTimeFormat);
                IEventState state = curDsEvent.EventState;
                string phase = state.Phase;
                this.lblDSSipPhaseTask.Text = phase;
            }
            else
            {
                this.lblDSSipConnectorName.Text = string.Empty;
                this.lblDSSipType.Text = string.Empty;
                curResult = Resources.Idle;
                this.lblDSSipStartTime.Text = string.Empty;
                this.pbDSSipProgress.Visible = false;
                this.lblDSSipPhaseTask.Text = string.Empty;
            }

            // Render upload progress detail
            this.RenderDsProgressDetail();

            // The timer stays enabled only while a sync is running or a faster refresh was
            // requested through dirSyncRefreshTime; when neither holds, it is disabled here.
            timerDs.Enabled = curDsEvent != null || dirSyncRefreshTime != 0;
            if (curDsEvent != null)
            {
                // Stop and Start around the Interval change restart the countdown with the new
                // period. While a sync runs, a requested time such as 2000 ms is used once. Later
                // ticks fall back to 5 * OneSecond because dirSyncRefreshTime is zeroed.
                timerDs.Stop();
                // Set its refresh rate to 5s(5000ms) or the requested refresh time
                // And then resume it to the default value
                timerDs.Interval = dirSyncRefreshTime == 0 ? 5 * OneSecond : dirSyncRefreshTime;
                // Clear this variable so that its value will not take effect alawys.
                dirSyncRefreshTime = 0;
                timerDs.Start();
            }
            else if (curDsEvent == null && dirSyncRefreshTime != 0)
            {
                // No running event is seen yet, but a refresh was requested, so polling continues
                // at the requested period and the attempts are counted. Once curRefreshTime
                // reaches MaxRefreshTime both values reset, and the next idle refresh disables the
                // timer.
                timerDs.Stop();
                // if the CLI/UI don't recognize the new event state, then wait another five Timer circle and refresh again.
                // At most, repeat five times
                timerDs.Interval = dirSyncRefreshTime;
                timerDs.Start();
                curRefreshTime++;
                if (curRefreshTime >= MaxRefreshTime)
                {
                    // If after 5 times' repeation, it still can't recognize the latest event state, then set the refresh rate to the default value
                    dirSyncRefreshTime = 0;
                    curRefreshTime = 0;
                }
            }

            // To get the latest progress phase.
            pbDSSipBullet.Image = curDsMode == Mode.Enabled ? Resource.bullet_green : (curDsMode == Mode.Paused ? Resource.bullet_orange : Resource.bullet_red);
            // The status text and bullet follow the service mode. In progress or Idle is shown
            // only when the mode is Enabled; otherwise Paused or Stopped is shown regardless of
            // any running event.
            lblDSSyncInProgress.Text = curDsMode == Mode.Enabled ? curResult : (curDsMode == Mode.Paused ? Resources.Paused : Resources.Stopped);
        }

        /// <summary>
        /// Renders the ds progress detail.
        /// </summary>
        private void RenderDsProgressDetail()
        {
            // This relies on curDsEvent having been chosen already. With no running event, the
            // cached upload values return to -1, so the next event starts from N/A rather than
            // from old percentages.
            if (curDsEvent == null)
            {
                // Always render from 0% after a new data-flow event occur
                this._previousMainUploadProgress = this._previousPluginUploadProgress = -1;

                // Not in-progress
                this.tblDSProgressDetail.Visible = false;
                return;
            }

            // Upload percentages come from the shared progress file and processing percentages
            // from the event state; -1 in any slot means the value is not available.
            int[] progressDetails = ReadSharedUploadProgress();

            var eventState = this.curDsEvent.EventState;
            int mainUpload = progressDetails[0];
            int mainProcess = eventState.MainProcessProgress;
            int pluginUpload = progressDetails[1];
            int pluginProcess = eventState.PluginProcessProgress;
            // The panel appears once any of the four values is available. For example, an upload
            // of 40 with the others at -1 shows "40%" next to three "N/A" labels.
            if (mainUpload == -1 && mainProcess == -1 && pluginUpload == -1 && pluginProcess == -1)
            {
                // No progress detail available, hide the progress detail rendering panel and labels
                this.tblDSProgressDetail.Visible = false;
                return;
            }

            // At least one progress detail available.
            // Color the value if it's available
            Label[] labels = new Label[] { this.lblDSProgressDetailMainUpload, this.lblDSProgressDetailMainProcess, this.lblDSProgressDetailPluginUpload, this.lblDSProgressDetailPluginProcess };
            int[] progresses = new int[] { mainUpload, mainProcess, pluginUpload, pluginProcess };
            for (int i = 0; i < labels.Length; i++)
            {
                this.RenderSingleDetailProgress(labels[i], progresses[i]);
            }
            this.tblDSProgressDetail.Visible = true;
        }

        /// <summary>
        /// Clears the cached percentages and deletes the shared progress file. A failed delete is
        /// retried with 20 ms sleeps while the elapsed-time check still passes; if every attempt
        /// fails, the file is left in place.
        /// </summary>
        internal void ResetSharedUploadProgress()
        {
            // Reset the progress value,
            // After this, new events should begin its progress rendering from 0%
            // rather than from the last progress values.
            this._previousMainUploadProgress = this._previousPluginUploadProgress = -1;

            string sharedStatusFile = StatusFile;
            if (!File.Exists(sharedStatusFile))
            {
                return;
            }

            // Delete this file if exists and no other process is accessing
            DateTime start = DateTime.Now;
            while (DateTime.Now.Subtract(start).Milliseconds < 100)
            {
                try
                {
                    File.Delete(sharedStatusFile);
                    break;
                }
                catch
                {
                    // Ignore it and retry: Sync Server might be reading this file
                    Thread.Sleep(20);
                }
            }
        }

        /// <summary>
        /// Returns {main upload, plugin upload}. It starts from the last successfully parsed
        /// values, so a failed or partial read repeats the previous percentages instead of dropping
        /// to N/A.
        /// </summary>
        private int[] ReadSharedUploadProgress()
        {
            // Upload progress from main-process, upload progress from plugin-process
            int[] progressDetails = new int[] { _previousMainUploadProgress, _previousPluginUploadProgress };

            // The stream is opened exclusively, so the writing process cannot rewrite the file
            // during the read. Null means the file is absent or stayed locked.
            FileStream lockedStatusFile = this.GetSharedStatusFileLock(StatusFile);
            if (lockedStatusFile == null)
            {
                // If couldn't read shared status file at this round, progress-detail
                // values may already have been released, fill it up if plugin completed
                IEventState evtState = this.curDsEvent.EventState;
                // Without the file, upload is treated as finished. Main shows 100 when the event
                // reports main processing above 0, and plugin shows 100 when the cached plugin
                // upload value is above 0; otherwise the cached values stay.
                if (evtState.MainProcessProgress > 0)
                {
                    progressDetails[0] = 100;
                }
                if (this._previousPluginUploadProgress > 0)
                {
                    progressDetails[1] = 100;
                }

                // Display fake '100%' as last resort
                return progressDetails;
            }
            // Disposing the reader also disposes the underlying stream, which releases the
            // exclusive lock for the writer.
            using (lockedStatusFile)
            using (StreamReader reader = new StreamReader(lockedStatusFile))
            {
                // The expected content is two lines, such as "main=40" then "plugin=-1", which
                // yields {40, -1}. A missing line or a wrong prefix returns the cached values
                // unchanged.
                string line1 = reader.ReadLine();
                string prefix1 = "main=";
                if (line1 == null || !line1.StartsWith(prefix1))
                {
                    return progressDetails;
                }

                string line2 = reader.ReadLine();
                string prefix2 = "plugin=";
                if (line2 == null || !line2.StartsWith(prefix2))
                {
                    return progressDetails;
                }

                try
                {
                    // Each value is cached as soon as it parses. If the plugin line is not an
                    // integer, the main value is still updated while plugin keeps its previous
                    // value.
                    progressDetails[0] = Convert.ToInt32(line1.Substring(prefix1.Length));
                    _previousMainUploadProgress = progressDetails[0];
                    progressDetails[1] = Convert.ToInt32(line2.Substring(prefix2.Length));
                    _previousPluginUploadProgress = progressDetails[1];
                }
                catch (Exception)
                {
                    // Ignored, just wait a little while to retry
                }
            }
            return progressDetails;
        }

        private static string StatusFile
        {
            get
            {
                // The path is DataDirectory\MainPayLoad\progress.txt and is recomputed on every
                // access.
                string mainPayLoadDirectory = Calranex.GarvaZo.Identity.DirSync.Common.DSConfig.DataDirectory;
                string progressPayLoadDirectory = Path.Combine(mainPayLoadDirectory, "MainPayLoad");
                return Path.Combine(progressPayLoadDirectory, "progress.txt");
            }
        }

#region read hub sync engine data file shared status
/// <summary>
/// Gets the state of the shared status file.
/// </summary>
/// <param name="file">The file.</param>
/// <returns></returns>
private FileStream GetSharedStatusFileLock(string file)
{
    // Retries the exclusive open with 20 ms pauses while the elapsed-time check passes; a missing
    // file returns null at once rather than waiting. The caller owns the returned stream and must
    // dispose it.
    DateTime start = DateTime.Now;
    while (DateTime.Now.Subtract(start).Milliseconds < 100)
    {
        if (!File.Exists(file)) 
        { 
            // File may have been deleted because of transfer finished(We are defaulting to success after plugin uploaded file)
            return null; 
        }

        try
        {
            return File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
        }
        catch 
        {
            // File is being updated by another program, retry several times
            Thread.Sleep(20);
        }
    }

    return null; // Should return fake '100%' progress
}
#endregion read hub sync engine data file shared status

        /// <summary>
        /// Renders the single detail progress.
        /// </summary>
        /// <param name="lbl">The LBL.</param>
        /// <param name="progress">The progress.</param>
        private void RenderSingleDetailProgress(Label lbl, int progress)
        {
            // Negative values mean unavailable and print N/A; a value of 75 prints "75%".
            lbl.Text = progress < 0 ? "N/A" : progress + "%";
        }

        /// <summary>
        /// Initializes the last full sync info.
        /// </summary>
        private void InitDsLastFullSyncPanel()
        {
            // Get last full sync event
            IEventInformation fullSyncEvt = null;
            // Uses the first completed full sync in list order. An entry whose EventState is set
            // is still running and is skipped.
            string lastSyncResultString = string.Empty;
            if (curDsInfo.EventInformation != null)
            {
                foreach (IEventInformation eventInfo in curDsInfo.EventInformation)
                {
                    if (eventInfo.EventState == null && eventInfo.EventType == EventType.FullSync)
                    {
                        fullSyncEvt = eventInfo;
                        break;
                    }
                }
            }
            if (fullSyncEvt != null)
            {
                this.lblDSLfsConnectorName.Text = fullSyncEvt.ConnectorType != null ? Util.StringToLabel(fullSyncEvt.ConnectorType.Name) : string.Empty;
                this.lblDSLfsStartTime.Text = fullSyncEvt.StartTime.ToString("g", CultureInfo.CurrentCulture.DateTimeFormat);
                this.lblDSLfsFinishTime.Text = fullSyncEvt.EndTime.HasValue ? fullSyncEvt.EndTime.Value.ToString("g", CultureInfo.CurrentCulture.DateTimeFormat) : string.Empty;

                // Success maps to a green bullet and warnings to orange. Any other return code
                // gives red, with the event's message, or the generic Error text when the message
                // is empty.
                if (fullSyncEvt.Result.ReturnCode == ReturnCode.Success)
                {
                    pbDSLfsBullet.Image = Resource.bullet_green;
                    lastSyncResultString = Resources.NoErrors;
                }
                else if (fullSyncEvt.Result.ReturnCode == ReturnCode.SuccessWithWarnings)
                {
                    pbDSLfsBullet.Image = Resource.bullet_orange;
                    lastSyncResultString = Resources.Warnings;
                }
                else
                {
                    pbDSLfsBullet.Image = Resource.bullet_red;

                    lastSyncResultString = string.IsNullOrEmpty(fullSyncEvt.Result.Message) ? Resources.Error : fullSyncEvt.Result.Message;
                }
                bool isSyncNow = IsSyncNow(fullSyncEvt.Issuer);
                lblDSLfsType.Text = isSyncNow ? Resources.RequestedFull : Resources.Full;
            }
            else
            {
                // With no completed full sync found, the panel shows None with a blue bullet and
                // the plain Full type.
                this.lblDSLfsConnectorName.Text = Resources.None;
                this.lblDSLfsStartTime.Text = string.Empty;
                this.lblDSLfsFinishTime.Text = string.Empty;
                lastSyncResultString = string.Empty;
                this.pbDSLfsBullet.Image = Resource.bullet_blue;
                lblDSLfsType.Text = Resources.Full;
            }

            this.lblDSLfsStatus.Text = lastSyncResultString;
        }

        /// <summary>
        /// Initializes the last incremental sync info.
        /// </summary>
        private void InitDsLastIncrementalSyncPanel()
        {
            // Get last incremental event
            IEventInformation incrementalEvt = null;
            // dirSyncEvt is the first DirSync-specific event in the list. It feeds only the
            // delete-threshold handling below, independent of which event the incremental labels
            // describe.
            IDirSyncEventInformation dirSyncEvt = null;
            string curSyncResult = string.Empty;
            if (curDsInfo.EventInformation != null)
            {
                foreach (object evyObj in curDsInfo.EventInformation)
                {
                    if (evyObj is IDirSyncEventInformation)
                    {
                        dirSyncEvt = (IDirSyncEventInformation)evyObj;
                        break;
                    }
                }

                foreach (IEventInformation eventInfo in curDsInfo.EventInformation)
                {
                    // Aborted incremental runs are skipped, so the panel shows the first
                    // incremental event that ended with any other result.
                    if (eventInfo.Result.ReturnCode != ReturnCode.Aborted
                        && eventInfo.EventType == EventType.IncrementalSync)
                    {
                        incrementalEvt = eventInfo;
                        break;
                    }
                }
            }

            if (incrementalEvt != null)
            {
                this.lblDSLisConnectorName.Text = incrementalEvt.ConnectorType != null ? Util.StringToLabel(incrementalEvt.ConnectorType.Name) : string.Empty;
                this.lblDSLisStartTime.Text = incrementalEvt.StartTime.ToString("g", CultureInfo.CurrentCulture.DateTimeFormat);
                this.lblDSLisFinishTime.Text = incrementalEvt.EndTime.HasValue ? incrementalEvt.EndTime.Value.ToString("g", CultureInfo.CurrentCulture.DateTimeFormat) : string.Empty;
                bool isSyncNow = IsSyncNow(incrementalEvt.Issuer);
                this.lblDSLisType.Text = isSyncNow ? Resources.RequestedIncremental : Resources.Incremental;
                if (incrementalEvt.Result.ReturnCode == ReturnCode.Success)
                {
                    pbDSLisBullet.Image = Resource.bullet_green;
                    curSyncResult = Resources.NoErrors;
                    this.lblDSLisStatus.Text = Util.StringToLabel(curSyncResult);
                }
                else if (incrementalEvt.Result.ReturnCode == ReturnCode.SuccessWithWarnings)
                {
                    pbDSLisBullet.Image = Resource.bullet_orange;
                    curSyncResult = Resources.Warnings;
                    this.lblDSLisStatus.Text = Util.StringToLabel(curSyncResult);
                }
                else
                {
                    // On failure the status label shows only the generic Error. The detailed
                    // message goes into curSyncResult, which is shown in lblDSCurrentSyncStatus
                    // below.
                    pbDSLisBullet.Image = Resource.bullet_red;
                    curSyncResult = string.IsNullOrEmpty(incrementalEvt.Result.Message) ? Resources.Error : incrementalEvt.Result.Message;
                    this.lblDSLisStatus.Text = Resources.Error;
                }
            }
            else
            {
                this.lblDSLisConnectorName.Text = Resources.None;
                this.lblDSLisStartTime.Text = string.Empty;
                this.lblDSLisFinishTime.Text = string.Empty;
                this.lblDSCurrentSyncStatus.Text = string.Empty;
                this.lblDSLisStatus.Text = string.Empty;
                this.lblDSLisType.Text = Resources.Incremental;
                this.pbDSLisBullet.Image = Resource.bullet_blue;
            }

            // The override button is hidden by default and shown only in the delete-threshold
            // case.
            btnDSLisOverride.Visible = false;
            if (dirSyncEvt != null)
            {
                switch(dirSyncEvt.Result.ServiceCode)
                {
                    case DirSyncServiceCodeConstants.DeleteThresholdReached:
                        // When the threshold is hit, this message replaces the incremental result.
                        // With an override requested, it reads as overriding now when curDsEvent
                        // is set, or on the next sync when idle, so it depends on
                        // InitDsInProgressPanel having run first. Without an override it reports
                        // NumberToBeDeleted and the override button is shown.
                        curSyncResult = dirSyncEvt.DeleteThresholdOverrideRequested
                                        ? (this.curDsEvent == null ? Resources.WillOverrideThresholdOnNextSync : Resources.OverridingThreshold)
                                        : string.Format(CultureInfo.CurrentCulture, Resources.HitThresholdLimit, dirSyncEvt.NumberToBeDeleted);
                        btnDSLisOverride.Visible = !dirSyncEvt.DeleteThresholdOverrideRequested;
                        break;
                    default:
                        break;
                }
            }
            lblDSCurrentSyncStatus.Text = Util.StringToLabel(curSyncResult);
        }

        /// <summary>
        /// Initializes the next sync info.
        /// </summary>
        private void InitDsNextSyncPanel()
        {
            // The loop has no break, so when several schedules share a type, the last one in the
            // list wins.
            INextSchedule fullSchedule = null;
            INextSchedule incSchedule = null;
            if (curDsInfo.NextScheduledEvent != null)
            {
                foreach (INextSchedule schedule in curDsInfo.NextScheduledEvent)
                {
                    if (schedule.EventType == EventType.IncrementalSync)
                    {
                        incSchedule = schedule;
                    }
                    if (schedule.EventType == EventType.FullSync)
                    {
                        fullSchedule = schedule;
                    }
                }
            }

            //when both of the syncs are running, but still no the event information
            if (curDsEvent != null && curDsEvent.EventType == EventType.FullSync)
            {
                this.lblDSNsFullStart.Text = Resources.SynchronizationInProgress;
            }
            else if (fullSchedule == null)
            {
                // Cron schedule disabled, no schedule, so means 'Manual'
                this.lblDSNsFullStart.Text = Resources.NotScheduled;

            }
            else if (IsSyncNow(fullSchedule.Issuer))
            {
                // Override-scheduled, 'Manual'
                this.lblDSNsFullStart.Text = Resources.Requested;
            }
            else
            {
                // Precedence for the full slot: a running full sync, then no schedule (Not
                // scheduled), then an on-demand issuer (Requested), then the scheduled time. A
                // schedule without a time shows the next-connector-connection text.
                this.lblDSNsFullStart.Text = fullSchedule.Time.HasValue ? fullSchedule.Time.Value.ToString("g", CultureInfo.CurrentCulture.DateTimeFormat) : Resources.NextConnectorConnection;
            }

            // The incremental slot follows the same precedence as the full slot above.
            if (curDsEvent != null && curDsEvent.EventType == EventType.IncrementalSync)
            {
                this.lblDSNsIncrementalStart.Text = Resources.SynchronizationInProgress;
            }
            else if (incSchedule == null)
            {
                // Trigger-based, 'N/A'
                this.lblDSNsIncrementalStart.Text = Resources.NotScheduled;
            }
            else if (IsSyncNow(incSchedule.Issuer))
            {
                // Trigger now, 'Manual'
                this.lblDSNsIncrementalStart.Text = Resources.Requested;
            }
            else
            {
                this.lblDSNsIncrementalStart.Text = incSchedule.Time.HasValue ? incSchedule.Time.Value.ToString("g", CultureInfo.CurrentCulture.DateTimeFormat) : Resources.NextConnectorConnection;
            }
        }

        /// <summary>
        /// Initializes the sync schedule info.
        /// </summary>
        private void InitDsSchedulePanel()
        {
            // Whether full sync enabled
            if (!baseDsConfig.FullSyncEnabled)
            {
                this.lblDSSsFull.Text = Resources.Disabled;
            }
            else
            {
                // The full-sync line shows the cron schedule as formatted by Util only when full
                // sync is enabled; the incremental interval is shown in every case.
                this.lblDSSsFull.Text = Util.FullScheduleToString(baseDsConfig.FullSyncCronSchedule);
            }

            this.lblDSSsIncremental.Text = Util.GetIncrementalSyncIntervalString(baseDsConfig.IncrementalSyncInterval);
        }

        /// <summary>
        /// Initializes the statistics info.
        /// </summary>
        private void InitDsStatisticsPanel()
        {
            // Counts appear only when there is exactly one statistics entry and it is directory
            // statistics for DSDomainName, compared case-insensitively. Otherwise the labels are
            // cleared, except with zero or several entries, where they are left untouched.
            object[] statistics = curDsInfo.Statistics.ToArray();

            // Only one domain can be supported.
            if (statistics == null || statistics.Length != 1)
            {
                return;
            }

            IDirSyncDomainStatistics domStats = null;
            foreach (object obj in statistics)
            {
                IDirSyncDomainStatistics tempDomStats = obj as IDirSyncDomainStatistics;
                if (tempDomStats != null && tempDomStats.DomainName != null
                    && tempDomStats.DomainName.Equals(DSDomainName, StringComparison.OrdinalIgnoreCase))
                {
                    domStats = tempDomStats;
                    break;
                }
            }

            if (domStats != null)
            {
                uint? numOfUsers = DSUtil.GetObjectCount(domStats.ObjectCount, "User");
                // The "#,#" format groups thousands, so 12345 becomes "12,345" in en-US. A count
                // of 0 renders as empty text, and a type with no count also yields empty text.
                lblDSCsUsers.Text = numOfUsers.HasValue ? numOfUsers.Value.ToString("#,#", CultureInfo.CurrentCulture) : string.Empty;
                uint? numOfGroups = DSUtil.GetObjectCount(domStats.ObjectCount, "Group");
                lblDSCsGroups.Text = numOfGroups.HasValue ? numOfGroups.Value.ToString("#,#", CultureInfo.CurrentCulture) : string.Empty;
                uint? numOfRooms = DSUtil.GetObjectCount(domStats.ObjectCount, "Room");
                lblDSCsRooms.Text = numOfRooms.HasValue ? numOfRooms.Value.ToString("#,#", CultureInfo.CurrentCulture) : string.Empty;
            }
            else
            {
                lblDSCsUsers.Text = string.Empty;
                lblDSCsGroups.Text = string.Empty;
                lblDSCsRooms.Text = string.Empty;
            }
        }

        /// <summary>
        /// Order matters here. The in-progress panel sets curDsEvent, which the progress-detail,
        /// last-incremental and next-sync panels read, and the config summary toggles the
        /// visibility of count labels the statistics panel fills. Without DirSync info, every panel
        /// keeps its previous contents, but the sync model info is still updated.
        /// </summary>
        private void InitDsTab()
        {
            // skip the null data info because the info retrieving may fail when certain thing goes wrong
            if (curDsInfo != null)
            {
                // For in-progress sync
                this.InitDsInProgressPanel();
                // Last incremental sync section
                this.InitDsLastIncrementalSyncPanel();
                // Last full sync
                this.InitDsLastFullSyncPanel();
                // Next sync
                this.InitDsNextSyncPanel();
                // For Sync Schedule
                this.InitDsSchedulePanel();
                // Statistics info
                this.InitDsStatisticsPanel();
                // Directory connectors
                this.InitDsConnectorPanel();

                // dir sync config info
                this.InitDsConfigSummaryPanel();
            }

            // Sync model info
            this.UpdateSyncModelInfo();
        }

        /// <summary>
        /// Each tick asks RefreshInfo for the DirSync service; InitDsInProgressPanel sets both the
        /// interval and whether the timer runs.
        /// </summary>
        private void TimerDs_Tick(object sender, EventArgs e)
        {
            this.RefreshInfo(ServiceType.DirSync);
        }
#endregion

#region Verify Notification Mails in Configuration

        /// <summary>
        /// Appends an empty receiver, selects and scrolls to the last visible row, opens its first
        /// cell for editing, and then marks the configuration changed.
        /// </summary>
        private void Btn_AddNotify_Click(object sender, EventArgs e)
        {
            // BindingList will auto sync with DataGridView
            BindingList<NotificationReceiver> data = this.DGV_NotifyMails.DataSource as BindingList<NotificationReceiver>;
            if (data == null)
            {
                data = new BindingList<NotificationReceiver>();
            }
            data.Add(new NotificationReceiver());

            // Focus on a new row
            this.DGV_NotifyMails.Update();
            // The new receiver is appended at the end, so the last visible row is taken to be it.
            // BeginEdit(true) selects the cell's whole text.
            int lastRow = this.DGV_NotifyMails.Rows.GetLastRow(DataGridViewElementStates.Visible);
            this.DGV_NotifyMails.Rows[lastRow].Selected = true;
            this.DGV_NotifyMails.FirstDisplayedScrollingRowIndex = lastRow;
            this.DGV_NotifyMails.CurrentCell = this.DGV_NotifyMails[0, lastRow];
            this.DGV_NotifyMails.BeginEdit(true);

            // Config Changed
            ConfigChanged();
        }

        private void Btn_RemoveNotify_Click(object sender, EventArgs e)
        {
            // Every selected row bound to a receiver is removed from the bound list, which also
            // removes it from the grid. The status icon and message are cleared and the selection
            // reset whether or not anything was removed.
            DataGridViewSelectedRowCollection rows = this.DGV_NotifyMails.SelectedRows;
            if (rows != null)
            {
                BindingList<NotificationReceiver> data = this.DGV_NotifyMails.DataSource as BindingList<NotificationReceiver>;
                if (data != null)
                {
                    // Config Changed
                    ConfigChanged();

                    foreach (DataGridViewRow row in rows)
                    {
                        if (row != null)
                        {
                            NotificationReceiver receiver = row.DataBoundItem as NotificationReceiver;
                            if (receiver != null)
                            {
                                data.Remove(receiver);
                            }
                        }
                    }
                }
            }

            this.PB_NotifyMails.Image = null;
            this.Lbl_NotifyStatusMsg.Text = string.Empty;
            this.DGV_NotifyMails.ClearSelection();
        }

        private void DGV_NotifyMails_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Indicate the verify status by an icon in the column of 'VerifyStatus'
            if (this.DGV_NotifyMails.Columns[e.ColumnIndex].HeaderText.Equals("VerifyStatus"))
            {
                if (e.Value == null)
                {
                    return;
                }

                // The cell value is parsed as an enum name, ignoring case, and the cell displays
                // the matching image instead of the text; a null value leaves the cell unchanged.
                NotificationVerifyStatus verifyStatus = (NotificationVerifyStatus)Enum.Parse(typeof(NotificationVerifyStatus), e.Value.ToString(), true);
                e.Value = ConvertNotificationVerifyStatusToImage(verifyStatus);
            }
        }

        private void DGV_NotifyMails_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Restores the white background that CellBeginEdit turned light blue and trims the
            // text in both the cell and the local value. It then validates the value and shows the
            // resulting icon and message for that single receiver.
            DataGridViewCell cell = this.DGV_NotifyMails[e.ColumnIndex, e.RowIndex];
            cell.Style.BackColor = System.Drawing.Color.White;
            string value = cell.Value as string;
            if (!string.IsNullOrEmpty(value))
            {
                cell.Value = value.Trim();
                value = value.Trim();
            }
            NotificationReceiver receiver = this.DGV_NotifyMails.Rows[e.RowIndex].DataBoundItem as NotificationReceiver;
            // If the row has no bound receiver, a new one is built from the value so the status
            // can still be computed and shown; it is not added to the list.
            if (receiver == null)
            {
                receiver = new NotificationReceiver(value);
            }
            receiver.VerifyStatus = ValidateNotifyMail(value);

            this.PB_NotifyMails.Image = ConvertNotificationVerifyStatusToImage(receiver.VerifyStatus);
            this.Lbl_NotifyStatusMsg.Text = ConvertNotificationVerifyStatusToMessage(receiver.VerifyStatus);

            ConfigChanged();
        }

        private void DGV_NotifyMails_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Light blue marks the cell under edit until CellEndEdit resets it.
            DataGridViewCell cell = this.DGV_NotifyMails[e.ColumnIndex, e.RowIndex];
            cell.Style.BackColor = System.Drawing.Color.LightBlue;
        }

#endregion
    }
}
