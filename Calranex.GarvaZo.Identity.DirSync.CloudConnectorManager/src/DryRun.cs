/*
 * A dialog that presents the result of a directory-sync dry run and lets the user accept, cancel,
 * export the result, or opt into deleting mismatched objects. One dry-run manager is held in
 * static state shared by all instances: RequestDryRun creates and starts it, and the static
 * handlers pass its progress and completion to callbacks the caller registers. When the form loads
 * it parses the manager's ResultOutput into per-action row lists and counts. It then fills the
 * grids, summary labels and delete-threshold message, and shows or hides the mismatched and room
 * tabs according to the sync-control settings. Closing through OK or Cancel disposes the shared
 * manager, so RequestDryRun has to run again before another instance can show results.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Calranex.GarvaZo.Identity.ConnectorService.Management.DryRun;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    public partial class DryRun : Form
    {
        /// <summary>
        /// Caps each grid at 1000 rows: 999 real rows plus one "More..." marker row. typeCount
        /// keeps counting past the cap.
        /// </summary>
        private const int MaxRows = 1000;
        /// <summary>
        /// Shared by every instance and by the static methods. It is replaced in RequestDryRun and
        /// disposed and nulled when the dialog is closed with OK or Cancel.
        /// </summary>
        private static IDryRunManager dryRunMgr = null;

        /// <summary>
        /// Optional callback that receives each progress message. HandleProgressChanged skips it
        /// while it is null.
        /// </summary>
        private static ReportProgress reportProgressMethod;

        internal static ReportProgress ReportProgressMethod
        {
            get
            {
                return DryRun.reportProgressMethod;
            }
            set
            {
                DryRun.reportProgressMethod = value;
            }
        }

        /// <summary>
        /// Optional callback that receives the final state, plus the message only when the run
        /// succeeded.
        /// </summary>
        private static DryRunReturn dryRunResultMethod;

        internal static DryRunReturn DryRunResultMethod
        {
            get
            {
                return DryRun.dryRunResultMethod;
            }
            set
            {
                DryRun.dryRunResultMethod = value;
            }
        }

        private bool _isConfirm;
        private int _deleteThreshold;
        private bool _isShowIsolated;
        /// <summary>
        /// Full number of result lines per action key, filled by ParseDryRunData. It can exceed the
        /// rows actually stored for display, for example 1500 against 1000 rows.
        /// </summary>
        private Dictionary<string, int> typeCount = new Dictionary<string, int>();
        /// <summary>
        /// Starts true and is overwritten from the sync control in DryRun_Load. While it stays
        /// true, BtnSaveResults_Click leaves "ObjectIsolated" lines out of the export.
        /// </summary>
        private bool _isDeleteIsolated = true;

        /// <summary>
        /// InitializeComponent must run first so the controls exist. The three flags are only read
        /// later, in DryRun_Load.
        /// </summary>
        public DryRun(bool confirm, int deleteThreshold, bool showIsolated = true)
        {
            InitializeComponent();
            _isConfirm = confirm;
            _deleteThreshold = deleteThreshold;
            _isShowIsolated = showIsolated;
        }

        /// <summary>
        /// Does nothing when no manager exists or the current one is no longer running.
        /// </summary>
        internal static void CancelDryRun()
        {
            if (dryRunMgr != null)
            {
                if (dryRunMgr.IsRunning)
                    dryRunMgr.Cancel();
            }
        }

        /// <summary>
        /// Disposes any earlier manager first so only one is held at a time. The handlers are
        /// attached before Start so that events raised once the run begins reach the static
        /// callbacks.
        /// </summary>
        internal static void RequestDryRun(ISyncDomain domain)
        {
            if (dryRunMgr != null)
            {
                dryRunMgr.Dispose();
                dryRunMgr = null;
            }

            dryRunMgr = Program.ConnectorSession.GetDirSyncContext().CreateDryRunManager(domain);
            dryRunMgr.ProgressChanged += HandleProgressChanged;
            dryRunMgr.Completed += HandleCompleted;

            dryRunMgr.Start();
        }

        /// <summary>
        /// Forwards only the status message text. The event is dropped when no progress callback is
        /// registered.
        /// </summary>
        static void HandleProgressChanged(object sender, DryRunEventArgs args)
        {
            if (ReportProgressMethod != null)
            {
                string dryRunMessage = args.Status.Message;
                ReportProgressMethod.Invoke(dryRunMessage);
            }
        }

        static void HandleCompleted(object sender, DryRunEventArgs args)
        {
            if (DryRunResultMethod != null)
            {
                DryRunState result = args.Status.State;

                // On success the status message is passed on. For any other state the callback
                // receives null instead of the message.
                if (result == DryRunState.Success)
                    DryRunResultMethod.Invoke(args.Status.State, args.Status.Message);
                else
                    DryRunResultMethod.Invoke(args.Status.State, null);
            }
        }

        /// <summary>
        /// Appends one grid row per token array. Token 0 is the action key and is not shown, so
        /// tokens 1, 2 and 3 fill the type, distinguished-name and display-name columns. A
        /// "More..." marker row therefore shows that text in the first column. Null data leaves the
        /// grid untouched.
        /// </summary>
        private static void SetTabData(TabPage page, List<string[]> data)
        {
            if (data != null)
            {
                // Relies on the grid being the first control on the page. On the mismatched tab
                // the grid was added before the two labels, so index 0 is still the grid.
                var control = page.Controls[0];
                if (control is DataGridView)
                {
                    DataGridView dataGridView = control as DataGridView;
                    int index;

                    foreach (string[] tokens in data)
                    {
                        index = dataGridView.Rows.Add();
                        for (int y = 1; y < tokens.Length; ++y)
                        {
                            dataGridView.Rows[index].Cells[y - 1].Value = tokens[y];
                        }
                    }
                    // Clears the selection the grid places on its first row after filling, so no
                    // row appears highlighted.
                    if (dataGridView.RowCount > 0)
                        dataGridView.Rows[0].Selected = false;
                }
            }
        }

        /// <summary>
        /// When there is no manager or no output, every count stays zero and the grids stay empty.
        /// The summary labels and tab titles still get their count prefixes.
        /// </summary>
        private void DryRun_Load(object sender, EventArgs e)
        {
            // In confirm mode there is nothing to save, so only a Done button is left.
            if (_isConfirm)
            {
                btnOK.Visible = false;
                btnCancel.Text = Resources.Done;
            }

            List<string[]> admins = new List<string[]>();
            List<string[]> users = new List<string[]>();
            List<string[]> rooms = new List<string[]>();
            List<string[]> groups = new List<string[]>();
            List<string[]> objAdded = new List<string[]>();
            List<string[]> objMatched = new List<string[]>();
            List<string[]> isolatedObjs = new List<string[]>();

            int admin_count = 0;
            int user_count = 0;
            int room_count = 0;
            int group_count = 0;
            int contact_count = 0;
            int obj_add_count = 0;
            int obj_matched_count = 0;
            int total_deleted = 0;
            int obj_isolated = 0;

            // ParseDryRunData fills typeCount as a side effect. Every key present in tabDataList
            // also has an entry in typeCount, which makes the lookups below safe.
            SortedList<string, List<string[]>> tabDataList = null;
            if (dryRunMgr != null)
            {
                tabDataList = ParseDryRunData(dryRunMgr.ResultOutput);
            }

            if (tabDataList != null)
            {
                if (tabDataList.ContainsKey("AdminDeleted"))
                {
                    admins = tabDataList["AdminDeleted"];
                    admin_count = typeCount["AdminDeleted"];
                }
                if (tabDataList.ContainsKey("UserDeleted"))
                {
                    users = tabDataList["UserDeleted"];
                    user_count = typeCount["UserDeleted"];
                }
                if (tabDataList.ContainsKey("RoomDeleted"))
                {
                    rooms = tabDataList["RoomDeleted"];
                    room_count = typeCount["RoomDeleted"];
                }
                if (tabDataList.ContainsKey("GroupDeleted"))
                {
                    groups = tabDataList["GroupDeleted"];
                    group_count = typeCount["GroupDeleted"];
                }
                if (tabDataList.ContainsKey("ObjectAdded"))
                {
                    objAdded = tabDataList["ObjectAdded"];
                    obj_add_count = typeCount["ObjectAdded"];
                }
                if (tabDataList.ContainsKey("ObjectMatched"))
                {
                    objMatched = tabDataList["ObjectMatched"];
                    obj_matched_count = typeCount["ObjectMatched"];
                }
                if (tabDataList.ContainsKey("ObjectIsolated"))
                {
                    isolatedObjs = tabDataList["ObjectIsolated"];
                    obj_isolated = typeCount["ObjectIsolated"];
                }
                // The check mark and the "no mismatched object" tip stay visible only when there
                // are no mismatched objects.
                if (obj_isolated > 0)
                {
                    lbIsolatedTip.Visible = false;
                    pBIsolatedCheck.Visible = false;
                }

                // Always hidden first, which moves the threshold row up 36 pixels. ShowIsolatedTab
                // below moves it back down when the tab should appear.
                HideIsolatedTab();
                ISyncControl syncCtrlInfo = Util.GetSyncControl();
    
                if (syncCtrlInfo!=null)
                {
                    _isDeleteIsolated = syncCtrlInfo.DeleteIsolated;
                    // With deletion of mismatched objects enabled and popups allowed, the list is
                    // shown in a separate modal dialog instead of the tab. If it returns OK with a
                    // changed delete flag, this form closes with Retry. Any result other than OK
                    // closes it without setting a result.
                    if (obj_isolated > 0 && (_isDeleteIsolated == true && _isShowIsolated))
                    {
                        DryRunIsolatedUserList IsolatedUserPopUp = new DryRunIsolatedUserList(dryRunMgr, isolatedObjs, obj_isolated);
                        if (IsolatedUserPopUp.ShowDialog() == DialogResult.OK)
                        {
                            if (IsolatedUserPopUp.IsDeleteFlagChanged)
                            {
                                this.DialogResult = DialogResult.Retry;
                                Close();
                            }
                        }
                        else
                        {
                            Close();
                        }
                    }
                    else if(obj_isolated>0 && _isDeleteIsolated==false)
                    {
                        // Only when deletion is disabled do the mismatched objects get their own
                        // tab, which carries the "Delete all objects" link.
                        ShowIsolatedTab();
                    }
                    // Hiding the room tab also moves the mismatched and threshold rows up 36
                    // pixels each. For example, lblDeleteThreshold goes from 292 to 256 after the
                    // isolated row is hidden, then to 220.
                    bool isEnableRoom = syncCtrlInfo.RoomSyncToggle;
                    if (!isEnableRoom)
                    {
                        HideRoomTab();
                    }
                }

                // Only the delete categories count toward the threshold. Added and matched objects
                // are excluded.
                total_deleted = admin_count + user_count + group_count + contact_count + room_count;
            }

            // Titles use the full counts from typeCount, not the stored row counts. For example,
            // 1500 users show as "1500 …" over a grid of 999 rows plus "More...".
            tabAdminsDeleted.Text = admin_count.ToString(CultureInfo.CurrentCulture) + " " + tabAdminsDeleted.Text;
            tabUsersDeleted.Text = user_count.ToString(CultureInfo.CurrentCulture) + " " + tabUsersDeleted.Text;
            tabRoomsDeleted.Text = room_count.ToString(CultureInfo.CurrentCulture) + " " + tabRoomsDeleted.Text;
            tabGroupsDeleted.Text = group_count.ToString(CultureInfo.CurrentCulture) + " " + tabGroupsDeleted.Text;
            tabObjectsAdded.Text = obj_add_count.ToString(CultureInfo.CurrentCulture) + " " + tabObjectsAdded.Text;
            tabObjectsInCloud.Text = obj_matched_count.ToString(CultureInfo.CurrentCulture) + " " + tabObjectsInCloud.Text;
            tabObjectsIsolated.Text = obj_isolated.ToString(CultureInfo.CurrentCulture) + " " + tabObjectsIsolated.Text;
            SetTabData(tabAdminsDeleted, admins);
            SetTabData(tabUsersDeleted, users);
            SetTabData(tabRoomsDeleted, rooms);
            SetTabData(tabGroupsDeleted, groups);
            SetTabData(tabObjectsAdded, objAdded);
            SetTabData(tabObjectsInCloud, objMatched);
            SetTabData(tabObjectsIsolated, isolatedObjs);

            // These concatenations format the counts with the current culture by default, as the
            // explicit ToString calls above do.
            lblAdminsDeleted.Text = admin_count + "   " + lblAdminsDeleted.Text;
            lblUsersDeleted.Text = user_count + "   " + lblUsersDeleted.Text;
            lblRoomsDeleted.Text = room_count.ToString(CultureInfo.CurrentCulture) + "   " + lblRoomsDeleted.Text;
            lblGroupsDeleted.Text = group_count + "   " + lblGroupsDeleted.Text;
            lblObjectsAdded.Text = obj_add_count + "   " + lblObjectsAdded.Text;
            lblObjectsInCloud.Text = obj_matched_count + "   " + lblObjectsInCloud.Text;
            lblObjectsIsolated.Text = obj_isolated + "   " + lblObjectsIsolated.Text;

            // A threshold of zero or less clears the message and leaves the warning icon hidden.
            // Equality counts as exceeded: threshold 5 with 5 deletions shows the icon. With no
            // deletions the shorter message is used, and otherwise the not-exceeded message. Each
            // count chooses singular or plural wording separately.
            if (_deleteThreshold <= 0)
            {
                lblDeleteThreshold.Text = string.Empty;
            }
            else if (_deleteThreshold <= total_deleted)
            {
                // The icon was left hidden by the designer, so only this branch shows it.
                pbDeleteThreshold.Visible = true;
                lblDeleteThreshold.Text = string.Format(CultureInfo.CurrentCulture, Resources.DeleteThresholdExceededMessage, _deleteThreshold,
                    _deleteThreshold == 1 ? Resources.Object : Resources.Objects, total_deleted,
                    total_deleted == 1 ? Resources.Object : Resources.Objects);
            }
            else if (total_deleted == 0)
            {
                lblDeleteThreshold.Text = string.Format(CultureInfo.CurrentCulture, Resources.DeleteThresholdNotExceededNoObjectsMessage, _deleteThreshold,
                    _deleteThreshold == 1 ? Resources.Object : Resources.Objects);
            }
            else
            {
                lblDeleteThreshold.Text = string.Format(CultureInfo.CurrentCulture, Resources.DeleteThresholdNotExceededMessage, _deleteThreshold,
                    _deleteThreshold == 1 ? Resources.Object : Resources.Objects, total_deleted,
                    total_deleted == 1 ? Resources.Object : Resources.Objects);
            }
        }

        /// <summary>
        /// Nulling the shared manager after Close means any later instance shows empty results
        /// until RequestDryRun runs again.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();

            if (dryRunMgr != null)
            {
                dryRunMgr.Dispose();
                dryRunMgr = null;
            }
        }

        /// <summary>
        /// Same disposal as BtnCancel_Click. Only the dialog result differs, so the caller can tell
        /// the two apart.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();

            if (dryRunMgr != null)
            {
                dryRunMgr.Dispose();
                dryRunMgr = null;
            }
        }

        /// <summary>
        /// Writes a tab-separated file: a header row, then every result line that does not begin
        /// with "#". Any failure while writing is reported in a message box and the dialog stays
        /// open.
        /// </summary>
        private void BtnSaveResults_Click(object sender, EventArgs e)
        {
            saveDryRunFileDialog.Title = Resources.DryRunFileDialogTitle;
            saveDryRunFileDialog.FileName = Resources.DryRunFileDialogFileName;
            saveDryRunFileDialog.DefaultExt = Resources.DryRunFileDialogDefaultExt;
            saveDryRunFileDialog.Filter = Resources.DryRunFileDialogFilter;
            saveDryRunFileDialog.OverwritePrompt = true;

            if (saveDryRunFileDialog.ShowDialog() == DialogResult.OK)
            {
                string outputFile = saveDryRunFileDialog.FileName;
                try
                {
                    using (TextWriter output = new StreamWriter(outputFile, false))
                    {
                        output.WriteLine("Action\tObject Type\tDistinguished Name\tDisplay Name (UID)");
                        string line;
                        // The reader obtained from ResultOutput is disposed when this block ends.
                        using (TextReader input = dryRunMgr.ResultOutput)
                        {
                            while ((line = input.ReadLine()) != null)
                            {
                                if (!line.StartsWith("#", StringComparison.Ordinal))
                                {
                                    // Isolated lines are left out when deletion of mismatched
                                    // objects is on. Otherwise they are written with their label
                                    // changed to "MismatchedObject".
                                    if (_isDeleteIsolated && line.StartsWith("ObjectIsolated", StringComparison.Ordinal))
                                    {
                                        continue;
                                    }
                                    else if (line.StartsWith("ObjectIsolated", StringComparison.Ordinal))
                                    {
                                        // Export isolated objects using new "MismatchedObject" label
                                        var view_line = line.Replace("ObjectIsolated", "MismatchedObject");
                                        output.WriteLine(view_line);
                                    }
                                    else
                                    {
                                        output.WriteLine(line);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.SaveDryRunResultsException, Util.ExceptionToString(ex)),
                                    Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Groups result lines by their first tab-separated token. Blank lines and lines starting
        /// with "#####" are skipped, and leading and trailing whitespace is trimmed first. A null
        /// reader yields null, which the caller treats as no data. A read error shows a message box
        /// and returns whatever was collected before it.
        /// </summary>
        private SortedList<string, List<string[]>> ParseDryRunData(TextReader reader)
        {
            SortedList<string, List<string[]>> tabDataList = new SortedList<string, List<string[]>>();
            if (reader == null)
            {
                return null;
            }
            try
            {
                string line = null;
                using (TextReader input = reader)
                {
                    while ((line = reader.ReadLine()) != null)
                    {
                        line = line.Trim();
                        if (!line.StartsWith("#####", StringComparison.Ordinal) && !string.IsNullOrEmpty(line))
                        {
                            string[] tokens = Regex.Split(line, "\t");
                            // The first line of a new key starts both its row list and its count
                            // at 1.
                            if (!tabDataList.ContainsKey(tokens[0]))
                            {
                                typeCount[tokens[0]] = 1;
                                List<string[]> list = new List<string[]>();
                                list.Add(tokens);
                                tabDataList.Add(tokens[0], list);
                            }
                            else
                            {
                                // The increment comes before the cap check, so the comparisons
                                // below see this line's position. At position 999 the row is
                                // stored, at 1000 a marker row replaces it, and from 1001 on lines
                                // are only counted.
                                typeCount[tokens[0]] = ++typeCount[tokens[0]];

                                if (typeCount[tokens[0]] < MaxRows)
                                {
                                    tabDataList[tokens[0]].Add(tokens);
                                }
                                else if (typeCount[tokens[0]] == MaxRows)
                                {
                                    // The marker has only two tokens, so SetTabData fills just the
                                    // first column for it.
                                    string[] moreString = { tokens[0], "More..." };
                                    tabDataList[tokens[0]].Add(moreString);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.ReadDryRunResultsException, Util.ExceptionToString(ex)),
                                Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return tabDataList;
        }

        /// <summary>
        /// Detaching the page from the TabControl removes its tab without disposing it, so
        /// ShowIsolatedTab can reattach it. The threshold row is moved up 36 pixels into the freed
        /// summary line.
        /// </summary>
        private void HideIsolatedTab()
        {
            tabObjectsIsolated.Parent = null;
            pbObjectsIsolated.Visible = false;
            lblObjectsIsolated.Visible = false;

            pbDeleteThreshold.Top -= 36;
            lblDeleteThreshold.Top -= 36;
        }

        /// <summary>
        /// Undoes HideIsolatedTab. Reattaching through Parent adds the tab at the end of the tab
        /// strip.
        /// </summary>
        private void ShowIsolatedTab()
        {
            tabObjectsIsolated.Parent = this.tabControl;
            pbObjectsIsolated.Visible = true;
            lblObjectsIsolated.Visible = true;
            pbDeleteThreshold.Top += 36;
            lblDeleteThreshold.Top += 36;
        }

        /// <summary>
        /// The room row sits above the isolated row in the summary, so both rows below it move up
        /// 36 pixels.
        /// </summary>
        private void HideRoomTab()
        {
            tabRoomsDeleted.Parent = null;
            pbRoomsDeleted.Visible = false;
            lblRoomsDeleted.Visible = false;
            pbObjectsIsolated.Top -= 36;
            lblObjectsIsolated.Top -= 36;
            pbDeleteThreshold.Top -= 36;
            lblDeleteThreshold.Top -= 36;
        }

        /// <summary>
        /// Moves only the threshold row back down, not the isolated row that HideRoomTab also
        /// shifted.
        /// </summary>
        private void ShowRoomTab()
        {
            tabRoomsDeleted.Parent = this.tabControl;
            pbRoomsDeleted.Visible = true;
            lblRoomsDeleted.Visible = true;
            pbDeleteThreshold.Top += 36;
            lblDeleteThreshold.Top += 36;
        }

        /// <summary>
        /// Asks for confirmation and then turns on deletion of mismatched objects in the sync
        /// control. If saving succeeds the form closes with Retry. If the setting is already on, or
        /// saving fails, the dialog stays open.
        /// </summary>
        private void ldDeleteIsolated_Click(object sender, EventArgs e)
        {
            // The link only sits on the mismatched tab, which is shown only when obj_isolated > 0,
            // so the key exists here.
            int count = typeCount["ObjectIsolated"];
            string description;
            if (count == 1)
            {
                description = count.ToString(CultureInfo.CurrentCulture) + " mismatched object will be deleted from the cloud and won't be recoverable. This removes all space lists and conversation history. Instead, you can add these objects in Active Directory so that they match what's in the cloud, and then perform a dry run or a manual sync. Are you sure you want to delete these objects?";
            }
            else
            {
                description = count.ToString(CultureInfo.CurrentCulture) + " mismatched objects will be deleted from the cloud and won't be recoverable. This removes all space lists and conversation history. Instead, you can add these objects in Active Directory so that they match what's in the cloud, and then perform a dry run or a manual sync. Are you sure you want to delete these objects?";
            }
            if (MessageBox.Show(description, "Delete Mismatched Objects", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                ISyncControl syncCtrlInfo = Util.GetSyncControl();

                // Writes only when the flag is currently off. A null sync control or an
                // already-enabled flag leaves everything unchanged.
                if (syncCtrlInfo != null && syncCtrlInfo.DeleteIsolated == false)
                {
                    syncCtrlInfo.DeleteIsolated = true;
                    if (Util.SetSyncControl(syncCtrlInfo))
                    {
                        this.DialogResult = DialogResult.Retry;
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Clears the current cell of the grid on the newly selected tab so no cell is highlighted.
        /// The summary tab's first control is a label, so it is skipped.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            var control = this.tabControl.SelectedTab.Controls[0];
            if (control is DataGridView)
            {
                DataGridView grid = control as DataGridView;
    
                grid.CurrentCell = null;
            }
        }

    }
}
