/*
 * Drives a WinForms diagnostic form with three directory test tabs: AD DS, AD LDS and raw LDAP.
 * Each tab's handlers check the user's input and build an LDAP path and filter. Most of them then
 * call the shared DoLdapSearch, which runs a DirSync subtree search, writes progress to the
 * console box and can write back a Base64 sync cookie for the next incremental run. On the AD LDS
 * tab the steps must run in order: Load Partitions stores host and port, Connect checks and stores
 * a partition, and only then are Query and Test enabled. Errors go through PopupErrorDialog, which
 * both logs them and shows a message box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Calranex.GarvaZo.Identity.DirSync.Tools.DirSyncDiagnosticTool {
    public partial class Main : Form {        

        /// <summary>
        /// Line separator used for every console entry and for the blank-line gaps that divide one
        /// operation's log from the next.
        /// </summary>
        private static readonly string NEWLINE = Environment.NewLine;
        /// <summary>
        /// RootDSE, directory and schema attribute names. They are read by the GetRootDSEAttr
        /// overloads, GetDomainControllers, GetComputerGUID and GetADSchema.
        /// </summary>
        internal const string ForestFunctionAttr = "forestFunctionality";
        internal const string HighestCommittedUSNAttr = "highestCommittedUSN";
        internal const string ConfigurationNameAttr = "configurationNamingContext";
        internal const string DnsHostNameAttr = "dnsHostName";
        internal const string ObjectGuidAttr = "objectGUID";
        internal const string RootDomainNameAttr = "rootDomainNamingContext";
        internal const string SchemaNameAttr = "schemaNamingContext";
        internal const string ServerReferenceAttr = "serverReference";
        internal const string LdapDisplayNameAttr = "ldapDisplayName";
        internal const string LinkIDAttr = "linkId";
        /// <summary>
        /// Attributes loaded when DoLdapSearch gets a null or empty attribute array. The AD DS and
        /// AD LDS query handlers always pass null, so they always use this list.
        /// </summary>
        private static readonly string[] DEFAULT_ATTRIBUTES = new string[] { "telephonenumber", "employeenumber", "mail", "title", "objectclass", "givenname", "postalcode", "objectguid", "physicaldeliveryofficename", "member", "streetaddress", "sn", "useraccountcontrol", "st", "employeetype", "c", "facsimiletelephonenumber", "manager", "ou", "mobile", "cn", "l", "o", "displayname", "preferredlanguage", "name", "departmentnumber", "cn", "member" };

        //LDS
        private string savedHost;
        /// <summary>
        /// Set together with savedHost only after partitions load without error. The LDS Connect,
        /// Query and Test handlers read these saved values, not the live host and port boxes, so
        /// editing the boxes has no effect until partitions are reloaded.
        /// </summary>
        private int savedPort;
        /// <summary>
        /// Set only when Connect passes. btnldsQuery_Click refuses to run while it is null or
        /// empty.
        /// </summary>
        private string savedPartition;
                                   

        /// <summary>
        /// Must run InitializeComponent first, because the attribute combo boxes it fills are
        /// created there.
        /// </summary>
        public Main() {

            InitializeComponent();
            //for dynamic loading, so less need to change source code in next release           
            List<SpecifiedAttribute> testAttris = new List<SpecifiedAttribute>();
            // Each entry pairs a display name with a delegate that takes a base path. Only the
            // HighestCommittedUSN delegate uses that path. The others work against the current
            // user's domain or forest, whichever tab starts them.
            testAttris.Add(new SpecifiedAttribute(HighestCommittedUSNAttr, delegate(string path) { GetHighestCommittedUSN(path); }));
            testAttris.Add(new SpecifiedAttribute(ForestFunctionAttr, delegate(string path) { GetForestFunctionalLevel(); }));
            testAttris.Add(new SpecifiedAttribute("ComputerGUID", delegate(string path) { GetComputerGUID(); }));
            testAttris.Add(new SpecifiedAttribute("RootGUID", delegate(string path) { GetRootGUID(); }));
            testAttris.Add(new SpecifiedAttribute("ADSchema", delegate(string path) { GetADSchema(); }));            
            // Each combo shows the AttributeName of its entries. The same list object backs both
            // the AD DS and AD LDS combos.
            cmbDsAttri.DisplayMember = "AttributeName";
            cmbLdsAttri.DisplayMember = "AttributeName";
            cmbDsAttri.DataSource = testAttris;
            cmbLdsAttri.DataSource = testAttris;


        }


        private void Main_Load(object sender, EventArgs e) {

            // Opens on the AD DS tab. The two raw-LDAP dropdowns each hold a single item and are
            // disabled, so selecting index 0 only displays the fixed ExtendedDN and referral
            // values that DoLdapSearch hard-codes.
            tabControlMain.SelectedTab = tabDS;
            cbbldapExtendedDn.SelectedIndex = 0;
            cbbldapReferralChasing.SelectedIndex = 0;

        }   


        /// <summary>
        /// The popup shows the message plus the exception message. The console log also gets the
        /// stack trace, under the title in brackets. With a null exception, both show the bare
        /// message.
        /// </summary>
        private void PopupErrorDialog(string title, string message, Exception ex) {
            string popupContent = message;

            if (ex != null) {
                popupContent += NEWLINE + "Message: " + ex.Message.Trim();
            }
            string logContent = popupContent;
            if (ex != null) {
                logContent += NEWLINE + "StackTrace: " + ex.StackTrace.Trim();
            }
            Log("[" + title + "]" + NEWLINE + NEWLINE + logContent + NEWLINE + NEWLINE);

            MessageBox.Show(this, popupContent, title, MessageBoxButtons.OK);
        }

        private void PopupDialog(string title, string message) {
            PopupErrorDialog(title, message, null);
        }

        private void PopupInvalidInputDialog(string message) {
            PopupInvalidInputDialog(message, null);
        }

        private void PopupInvalidInputDialog(string message, Exception e) {
            PopupErrorDialog("Invalid Input", message, e);
        }

        private void PopupOperationErrorDialog(string message, Exception e) {
            PopupErrorDialog("Operation Error", message, e);
        }

        /// <summary>
        /// Appends to the read-only console box, then moves the caret to the end and scrolls there,
        /// so the newest entry stays visible.
        /// </summary>
        private void Log(string message) {
            tbConsole.Text += NEWLINE + message;
            tbConsole.SelectionStart = tbConsole.Text.Length;
            tbConsole.ScrollToCaret();
        }
        

        private void btnClearLog_Click(object sender, EventArgs e) {
            if (MessageBox.Show(this, "Are you sure to clear all logs?", "Clear Logs", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                tbConsole.Text = "";
            }
        }

        /// <summary>
        /// FileName stays empty when the dialog is cancelled, so nothing is written. A name without
        /// a ".txt" ending gets one appended, and an existing file is overwritten with the whole
        /// console text.
        /// </summary>
        private void btnSaveLog_Click(object sender, EventArgs e) {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Text File|*.txt";
            sfd.Title = "Save log";

            sfd.ShowDialog();
            string fileName = sfd.FileName;
            if (fileName != "") {
                if (!fileName.EndsWith(".txt")) {
                    fileName += ".txt";
                }
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fileName)) {
                    sw.WriteLine(tbConsole.Text);
                }
            }
        }

        /// <summary>
        /// Pressing Enter in the wired inputs moves focus to the next tab stop, going forward, into
        /// nested controls, and wrapping around at the end.
        /// </summary>
        private void Control_KeyUp(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter) {
                SelectNextControl((Control)sender, true, true, true, true);
            }
        }

        /// <summary>
        /// Builds a DirSync searcher with fixed options: ObjectSecurity and ParentsFirst, no
        /// referral chasing, subtree scope, no result caching, and hex-string extended DNs. It then
        /// hands the searcher to the overload below, which runs it. The searcher is disposed when
        /// that call returns.
        /// </summary>
        private void DoLdapSearch(string basePath, string filter, string[] attributes, Label lblStatus, Label lblTotal, TextBox tbCookie) {
            string[] nonNullAttributes = ((attributes != null) && attributes.Any()) ? attributes : DEFAULT_ATTRIBUTES;
            using (DirectorySearcher searcher = new DirectorySearcher()) {
                searcher.SearchRoot = new DirectoryEntry(basePath);
                searcher.Filter = filter;
                searcher.PropertiesToLoad.AddRange(nonNullAttributes);
                searcher.DirectorySynchronization = new DirectorySynchronization();                
                searcher.DirectorySynchronization.Option |= (DirectorySynchronizationOptions.ObjectSecurity | DirectorySynchronizationOptions.ParentsFirst);
                searcher.ReferralChasing = ReferralChasingOption.None;
                searcher.SearchScope = SearchScope.Subtree;
                searcher.CacheResults = false;
                searcher.ExtendedDN = ExtendedDN.HexString;
                DoLdapSearch(searcher, lblStatus, lblTotal, tbCookie);
            }
        }

        /// <summary>
        /// If tbCookie is non-null and holds text, the search is incremental from that cookie;
        /// otherwise it is a full search. A null tbCookie also means the new cookie is only logged,
        /// not written back, so each run with Auto Fill off starts from scratch.
        /// </summary>
        private void DoLdapSearch(DirectorySearcher searcher, Label lblStatus, Label lblTotal, TextBox tbCookie){
            searcher.DerefAlias = DereferenceAlias.Never;
            string cookie = "";
            // The assignment inside the condition captures the trimmed box text, so the later log
            // line and the Base64 decode both see the same value.
            if (tbCookie != null && (cookie = tbCookie.Text.Trim()).Any()) {
                searcher.DirectorySynchronization.Option |= DirectorySynchronizationOptions.IncrementalValues;
                // The box holds the cookie as Base64. Text that is not valid Base64 is reported as
                // invalid input and the status label is set to FAILURE.
                try {
                    searcher.DirectorySynchronization.ResetDirectorySynchronizationCookie(Convert.FromBase64String(cookie));
                } catch (FormatException ex) {
                    PopupInvalidInputDialog("The cookie is not valid Base64.", ex);
                    lblStatus.Text = "FAILURE";
                    return;
                }

                Log("Increment search with cookie: " + cookie);                   

            } else {
                Log("Full search");                
            }
            Log("basePath=" + searcher.SearchRoot.Path);
            Log("filter=" + searcher.Filter);
            string[] attrs = new string[searcher.PropertiesToLoad.Count];
            searcher.PropertiesToLoad.CopyTo(attrs, 0);
            Log("attributes=" + String.Join(",", attrs));
            Log("scope=" + searcher.SearchScope);
            Log("options=" + searcher.DirectorySynchronization.Option);
            Log("ExtendedDN=" + searcher.ExtendedDN);
            Log("ReferralChasing=" + searcher.ReferralChasing);
            Log("CacheResults=" + searcher.CacheResults);
            Log("Auto load cookie for incremental sync=" + (tbCookie != null));
            // The status label goes to IN-PROGRESS before FindAll. It ends as DONE or FAILURE, and
            // the trailing blank lines are logged in every case.
            DateTime begin = DateTime.Now;
            try {

                lblStatus.Text = "IN-PROGRESS";
                lblTotal.Text = "";

                using (SearchResultCollection results = searcher.FindAll()) {                    
                    Log("FindAll() returned.");
                    Log("Starting loop resutls...");
                    int count = 0;
                    foreach (SearchResult result in results) {
                        count++;
                        string path = result.Path;
                        int n = path.LastIndexOf('/');
                        string name = path.Substring(n + 1, path.Length - n - 1);
                        // display per 100 items
                        if (count % 100 == 1) {
                            lblTotal.Text = "" + count;
                            Log(count + ". " + name);
                        }
                        else if (count <= 10) {
                            Log(count + ". " + name);
                        }

                    }

                    lblTotal.Text = "" + count;
                    lblStatus.Text = "DONE";

                    Log("total count: " + count);
                    Log("Complete search by " + DateTime.Now.Subtract(begin).Seconds + "s");
                    // The cookie is read only after all results have been enumerated, so it
                    // reflects the whole pass. It is encoded as Base64 to match what the cookie
                    // box expects on the next run.
                    String newCookie = Convert.ToBase64String(searcher.DirectorySynchronization.GetDirectorySynchronizationCookie());
                    Log("New cookie: " + newCookie);
                    if (tbCookie != null) {
                        tbCookie.Text = newCookie;
                    }
                }
            } catch (Exception ex) {
                PopupOperationErrorDialog("search LDAP failed.", ex);
                lblStatus.Text = "FAILURE";
            } finally {
                Log(NEWLINE + NEWLINE);
            }

        }

        /// <summary>
        /// Returns the first value of the attribute as a string, or null if the result has no value
        /// for it.
        /// </summary>
        private string GetSingleStringValue(SearchResult result, string attribute) {
            if (result.Properties[attribute] != null && result.Properties[attribute].Count > 0) {
                return result.Properties[attribute][0].ToString();
            }
            return null;
        }

        private void GetHighestCommittedUSN(string basePath) {
            Log("Test getting HighestCommittedUSN Value");
            String rootPath = basePath + "RootDSE";
            Log("Base path: " + rootPath);
            String attrValue = GetRootDSEAttr(rootPath, HighestCommittedUSNAttr);
            Log("HighestCommittedUSN: " + attrValue);
            Log(NEWLINE + NEWLINE);
        }

        private void GetForestFunctionalLevel() {
            Log("Test getting ForestFunctional Level");
            String attrValue = GetRootDSEAttr(ForestFunctionAttr);
            Log("ForestFunctionalLevel: " + attrValue);
            Log(NEWLINE + NEWLINE);
        }

        /// <summary>
        /// A computer account's sAMAccountName is the machine name followed by '$', so that is the
        /// search key. The GUID bytes are logged as text decoded with the system's default
        /// encoding.
        /// </summary>
        private void GetComputerGUID() {
            String machineName = Environment.MachineName + "$";
            byte[] guid = GetComputerGUID(machineName);
            if (guid != null) {
                Log("Computer GUID: " + Encoding.Default.GetString(guid));
            }
            else {
                Log("Computer GUID is null.");
            }
            Log(NEWLINE + NEWLINE);
        }

        private void btnClearCookie_Click(object sender, EventArgs e) {
            tbDsCookie.Clear();
        }

        private void btnClear_Click(object sender, EventArgs e) {
            tbldsCookie.Clear();
        }

        /// <summary>
        /// The base path is built from the host and port saved when partitions were loaded, not
        /// from the text boxes. This button is enabled only after Connect has passed.
        /// </summary>
        private void btnLdsTest_Click(object sender, EventArgs e) {
            if (cmbLdsAttri.SelectedItem != null) {
                SpecifiedAttribute attri = cmbLdsAttri.SelectedItem as SpecifiedAttribute;
                String basePath = "LDAP://" + savedHost + ":" + savedPort + "/";
                attri.VerifyAttribute(basePath);
            }
        }

        private void btnDsTest_Click(object sender, EventArgs e) {
            if (cmbDsAttri.SelectedItem != null) {
                SpecifiedAttribute attri = cmbDsAttri.SelectedItem as SpecifiedAttribute;
                String basePath = "LDAP://" + cbbDsDcs.Text.Trim() + "/";
                attri.VerifyAttribute(basePath);
            }
        }

        /// <summary>
        /// Reading distinguishedName forces the entry to bind. Any bind or read error is shown in a
        /// dialog and turns into a false result.
        /// </summary>
        private bool CanAccess(String host, Int32 port, String partition) {

            String basePath = "LDAP://" + host + ":" + port + "/" + partition;
            Log("AD LDS base path:" + basePath);

            try {
                DirectoryEntry de = new DirectoryEntry(basePath);
                String dn = (String)de.Properties["distinguishedName"][0];
                return true;
            }
            catch (Exception ex) {
                PopupOperationErrorDialog("Cannot access.", ex);
            }

            return false;
        }

        /// <summary>
        /// Returns null when any step throws, after showing a dialog. Callers must treat null as
        /// "already reported" rather than as an empty result.
        /// </summary>
        private IEnumerable<String> ListAllPartitions(String host, Int32 port) {
            String basePath = "LDAP://" + host + ":" + port + "/";
            IEnumerable<String> partitions = null;
            try {
                String partitionContainerDn;
                partitionContainerDn = GetPartitionContainerDn(basePath);
                Log("Partiton container DN: " + partitionContainerDn);

                partitions = GetPartitionDns(basePath, partitionContainerDn);
            }
            catch (Exception ex) {
                PopupOperationErrorDialog("Failed to get partitions.", ex);
            }
            return partitions;
        }

        /// <summary>
        /// Passes when partitionDn matches one of the server's RootDSE namingContexts, ignoring
        /// case. For example, "cn=app,dc=x" matches "CN=App,DC=X". Bind errors are not caught here;
        /// they reach the caller.
        /// </summary>
        private Boolean IsAccessable(String host, Int32 port, String partitionDn) {
            String basePath = BasePath(host, port);
            String rootDSEpath = basePath + "rootDSE";
            using (DirectoryEntry de = new DirectoryEntry(rootDSEpath)) {

                PropertyValueCollection namingContexts = de.Properties["namingContexts"];
                String partitionStr = partitionDn.ToUpperInvariant();
                foreach (String namingContext in namingContexts) {
                    if (namingContext.ToUpperInvariant().Equals(partitionStr)) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Looks up the crossRef whose nCName is the partition, then reads
        /// msDS-NC-Replica-Locations, which holds one DN per directory service agent. Each agent
        /// entry's parent supplies dNSHostName. An agent entry missing dNSHostName on its parent,
        /// or msDS-PortLDAP or msDS-PortSSL on itself, is logged and skipped.
        /// </summary>
        private IEnumerable<String> GetAllReplicas(String host, Int32 port, String partitionDn) {
            String basePath = BasePath(host, port);
            String partitionContainerDn = GetPartitionContainerDn(basePath);
            List<String> allReplicas = new List<String>();
            List<String> dsas = new List<String>();
            using (DirectoryEntry partitionContainerEntry = new DirectoryEntry(basePath + partitionContainerDn)) {
                DirectorySearcher partitionContainerDS;
                partitionContainerDS = new DirectorySearcher();
                partitionContainerDS.SearchRoot = partitionContainerEntry;
                partitionContainerDS.SearchScope = SearchScope.OneLevel;
                partitionContainerDS.Filter = "(&(objectClass=crossRef)(nCName=" + partitionDn + "))";
                String replicaLocactions = "msDS-NC-Replica-Locations";
                partitionContainerDS.PropertiesToLoad.Add(replicaLocactions);
                SearchResult crossRefResult = partitionContainerDS.FindOne();

                // No matching crossRef, or no replica attribute, yields an empty list rather than
                // an error.
                if (crossRefResult == null || crossRefResult.Properties[replicaLocactions] == null) {
                    return allReplicas;
                }

                IEnumerator enumRessLocactions = crossRefResult.Properties[replicaLocactions].GetEnumerator();
                while (enumRessLocactions.MoveNext()) {
                    dsas.Add(enumRessLocactions.Current.ToString());
                }
            }

            if (!dsas.Any()) {
                return allReplicas;
            }

            foreach (String dsa in dsas) {
                String fullDsa = basePath + dsa;
                DirectoryEntry serverEntry = new DirectoryEntry(fullDsa);
                DirectoryEntry serverComputer = serverEntry.Parent;

                if (!serverComputer.Properties.Contains("dNSHostName")
                    || !serverEntry.Properties.Contains("msDS-PortLDAP")
                    || !serverEntry.Properties.Contains("msDS-PortSSL")) {

                    Log("Lost required parameter of this AD LDS DN: " + fullDsa);
                    continue;
                }

                allReplicas.Add(serverComputer.Properties["dNSHostName"][0].ToString());
            }
            return allReplicas;
        }

        private IEnumerable<String> GetAllReplica4Ds(String domainName) {

            return GetDomainControllers(domainName);


        }

        /// <summary>
        /// Turns a dotted domain into a DN, for example "example.com" into "DC=example,DC=com". A
        /// null domain returns null.
        /// </summary>
        private string Domain2DN(String domain) {
            if (domain == null) {
                return null;
            }
            return "DC=" + domain.Replace(".", ",DC=");
        }

        private String GetConfigurationContext() {
            return GetRootDSEAttr(ConfigurationNameAttr);
        }

        private String GetRootDSEAttr(String attr) {
            String rootPath = "LDAP://RootDSE";
            Log("Base path: " + rootPath);
            return GetRootDSEAttr(rootPath, attr);
        }

        /// <summary>
        /// Every RootDSE read first checks that the process runs as a domain user, even when
        /// rootPath names an AD LDS server. Outside a domain, Domain.GetCurrentDomain throws; that
        /// is caught here, shown in a dialog, and null is returned. A missing attribute also
        /// returns null, without a dialog.
        /// </summary>
        private String GetRootDSEAttr(String rootPath, String attr) {
            bool isADUser = false;
            try {
                isADUser = IsADUser();
                if (!isADUser) {                    
                    Log("Failed to get current domain");
                    return null;
                }
                if (attr == null) {
                    return null;
                }
                using (DirectoryEntry entry = new DirectoryEntry(rootPath)) {
                    System.DirectoryServices.PropertyCollection properties = entry.Properties;
                    String value = null;
                    if (properties != null && properties.Contains(attr)) {
                        value = (String)properties[attr][0];
                    }
                    return value;
                }
            }
            catch (Exception ex) {
                PopupOperationErrorDialog("Failed to get attribute: " + attr, ex);
                return null;
            }
        }

        private bool IsADUser() {
            Domain domain = Domain.GetCurrentDomain();            
            return (domain != null);
        }

        private String Dn2Path(String dn) {
            return Dn2Path(dn, null);
        }

        private String GetPathBase(String selectedDC) {
            String pathBase;
            if (selectedDC != null) {
                pathBase = "LDAP://" + selectedDC + "/";
            }
            else {
                pathBase = "LDAP://";
            }
            return pathBase;
        }

        private String Dn2Path(String dn, String dc) {
            String pathBase = GetPathBase(dc);
            return pathBase + EscapeDN(dn);
        }

        /// <summary>
        /// '/' separates the server from the DN in an ADsPath, so a slash inside the DN is escaped
        /// with a backslash. For example, "CN=a/b,DC=x" becomes "CN=a\/b,DC=x".
        /// </summary>
        private String EscapeDN(String dn) {
            if (dn.Contains("/")) {
                dn = dn.Replace("/", "\\/");
            }
            return dn;
        }

        /// <summary>
        /// Searches the configuration partition for nTDSDSA objects that host the domain. Each
        /// one's parent is the server object, whose dnsHostName is used. If that is empty, the code
        /// follows serverReference to the computer object and reads its dnsHostName instead. Agents
        /// with no host name found either way are left out. On error a dialog is shown and the
        /// names gathered so far are returned.
        /// </summary>
        private List<String> GetDomainControllers(String domain) {
            if (domain == null) {
                return null;
            }

            List<String> dcList = new List<String>();
            String domainPath = Domain2DN(domain);

            String cfgDn = GetConfigurationContext();
            Log("AD configuration DN: " + cfgDn);
            try {
                using (DirectorySearcher ds = new DirectorySearcher()) {
                    using (ds.SearchRoot = new DirectoryEntry("LDAP://" + cfgDn)) {
                        // The domain DN goes into the filter unescaped. For example, "example.com"
                        // gives "(&(objectClass=ntdsdsa)(msDS-HasDomainNCs=DC=example,DC=com))".
                        ds.Filter = "(&(objectClass=ntdsdsa)(msDS-HasDomainNCs=" + domainPath + "))";
                        ds.SearchScope = SearchScope.Subtree;
                        ds.PropertiesToLoad.AddRange(new String[] { });

                        using (SearchResultCollection srcs = ds.FindAll()) {
                            foreach (SearchResult src in srcs) {
                                DirectoryEntry de = new DirectoryEntry(src.Path);                            
                                DirectoryEntry serverEntry = new DirectoryEntry( de.Parent.Path);
                                String dcMachine = (String)serverEntry.Properties[DnsHostNameAttr].Value;

                                String dcDn = (String)serverEntry.Properties[ServerReferenceAttr].Value;
                                if (dcMachine == null && dcDn != null) {
                                    DirectoryEntry dcDe = new DirectoryEntry(Dn2Path(dcDn));
                                    dcMachine = (String)dcDe.Properties[DnsHostNameAttr].Value;
                                }
                                if (dcMachine != null) {
                                    dcList.Add(dcMachine);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                PopupOperationErrorDialog("Failed to get domain controlers", ex);
            }
            return dcList;
        }


        /// <summary>
        /// Reads configurationNamingContext from the server's RootDSE, then searches one level
        /// below it for the crossRefContainer and returns that container's DN. If the search finds
        /// nothing, the resulting exception reaches the caller.
        /// </summary>
        private String GetPartitionContainerDn(String basePath) {

            Log("get partition container dn from base path: " + basePath + "RootDSE");

            try {
                DirectoryEntry entry = new DirectoryEntry(basePath + "RootDSE");
                String configuration = entry.Properties[ConfigurationNameAttr].Value as String;
                DirectoryEntry partitions = new DirectoryEntry(basePath + configuration);
                DirectorySearcher searcher = new DirectorySearcher(partitions);
                searcher.Filter = "(&(objectClass=crossRefContainer))";
                searcher.SearchScope = SearchScope.OneLevel;
                searcher.PropertiesToLoad.Add("distinguishedName");
                SearchResult result = searcher.FindOne();
                return result.Properties["distinguishedName"][0].ToString();
            }
            catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Lists the nCName of each crossRef in the container, leaving out the server's
        /// configuration and schema partitions.
        /// </summary>
        private IEnumerable<String> GetPartitionDns(String baseQuery, String partitionContainer) {
            DirectoryEntry rootdse = new DirectoryEntry(baseQuery + "RootDSE");
            HashSet<String> filterDns = new HashSet<String>();
            filterDns.Add(rootdse.Properties[ConfigurationNameAttr].Value.ToString());
            filterDns.Add(rootdse.Properties[SchemaNameAttr].Value.ToString());

            String nc = "nCName";
            String systemFlags = "systemFlags";

            DirectoryEntry partitionContainerEntry = new DirectoryEntry(baseQuery + partitionContainer);
            String filter = "(objectClass=crossRef)";
            DirectorySearcher searcher = new DirectorySearcher(partitionContainerEntry, filter, new[] { nc, systemFlags }, SearchScope.OneLevel);
            List<String> rs = new List<String>();
            using (searcher) {
                using (SearchResultCollection results = searcher.FindAll()) {
                    foreach (SearchResult result in results) {
                        String dn = result.Properties[nc][0].ToString();

                        //there will be two ADLDS container by default
                        if (filterDns.Contains(dn)) {
                            continue;
                        }

                        Int32 systemFlagsValue = Convert.ToInt32(result.Properties[systemFlags][0]);
                        // A partition is kept only when bit value 1 of systemFlags is set and bit
                        // value 2 is clear. For example, 5 is kept (5&1=1, 5&2=0), while 3 and 0
                        // are dropped.
                        if ((systemFlagsValue & 1) != 0 && (systemFlagsValue & 2) == 0) {
                            rs.Add(dn);
                        }
                    }
                }
            }

            return rs;
        }

        private String BasePath(String host, Int32 port) {
            return "LDAP://" + host + ":" + port + "/";
        }

        private String GetRootNamingContext() {
            return GetRootDSEAttr(RootDomainNameAttr);
        }

        /// <summary>
        /// Tries the Global Catalog at the forest root first. If that throws or finds no computer,
        /// it searches the computer's own domain over LDAP. A match found in the Global Catalog is
        /// returned even if it has no objectGUID, in which case the result is null and the domain
        /// search does not run.
        /// </summary>
        private byte[] GetComputerGUID(String samAccountName) {
            String computerGUIDPath = "GC://" + GetRootNamingContext();
            String computerGUIDFilter = "(&(objectCategory=computer)(samAccountName=" + samAccountName + "))";

            Log("Path for ComputerGUID: " + computerGUIDPath);
            try {
                using (DirectorySearcher ds = new DirectorySearcher()) {
                    using (ds.SearchRoot = new DirectoryEntry(computerGUIDPath)) {
                        byte[] guid = null;
                        ds.Filter = computerGUIDFilter;
                        ds.SearchScope = SearchScope.Subtree;
                        ds.PropertiesToLoad.AddRange(new String[] { ObjectGuidAttr });
                        // Referrals are chased in both searches, so a computer held in another
                        // domain of the forest can still be reached.
                        ds.ReferralChasing = ReferralChasingOption.All;
                        SearchResult sr = ds.FindOne();
                        if (sr != null) {
                            ResultPropertyCollection rpc = sr.Properties;
                            if (rpc.Contains(ObjectGuidAttr)) {
                                guid = (byte[])rpc[ObjectGuidAttr][0];
                            }
                            return guid;
                        }
                    }
                }
            }
            catch (Exception ex) {
                Log("Failed to get computer GUID from GC. " + ex.Message);
            }

            // The second search is rooted at the domain of the machine, not the current user,
            // derived as a DN from its DNS name.
            Domain currentDomain = null;
            try {
                currentDomain = Domain.GetComputerDomain();
            }
            catch (Exception ex) {
                Log("Failed to get computer domain. " + ex.Message);
            }
            if (currentDomain == null) {
                Log("Could not determine the machine domain");
                return null;
            }            

            computerGUIDPath = "LDAP://" + Domain2DN(currentDomain.Name);
            Log("Path for ComputerGUID: " + computerGUIDPath);
            try {
                using (DirectorySearcher ds = new DirectorySearcher()) {
                    ds.ReferralChasing = ReferralChasingOption.All;
                    using (ds.SearchRoot = new DirectoryEntry(computerGUIDPath)) {
                        byte[] guid = null;
                        ds.Filter = computerGUIDFilter;
                        ds.SearchScope = SearchScope.Subtree;
                        ds.PropertiesToLoad.AddRange(new String[] { ObjectGuidAttr });
                        SearchResult sr = ds.FindOne();
                        if (sr != null) {
                            ResultPropertyCollection rpc = sr.Properties;
                            if (rpc.Contains(ObjectGuidAttr)) {
                                guid = (byte[])rpc[ObjectGuidAttr][0];
                            }
                            return guid;
                        }
                    }
                }
            }
            catch (Exception ex) {
                Log("Failed to get computer GUID from DC. " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Binds to the forest root naming context. Reading entry.Guid forces that bind, so bind
        /// errors land in the catch block. The GUID's bytes are logged as text decoded with the
        /// default encoding.
        /// </summary>
        private byte[] GetRootGUID() {
            Log("Test getting root GUID");
            string rootPath = "LDAP://" + GetRootNamingContext();
            Log("Path for RootGUID: " + rootPath);
            try {
                using (DirectoryEntry entry = new DirectoryEntry(rootPath)) {
                    entry.Options.Referral = ReferralChasingOption.All;
                    byte[] guid = entry.Guid.ToByteArray();
                    if (guid != null) {
                        Log("Root GUID: " + Encoding.Default.GetString(guid));
                    }
                    Log(NEWLINE + NEWLINE);
                    return guid;
                }
            }
            catch (Exception ex) {
                PopupOperationErrorDialog("Failed to get root GUID.", ex);
                Log(NEWLINE + NEWLINE);
            }
            return null;
        }

        /// <summary>
        /// Gets the forest schema for the current user's context, then searches it for every
        /// attribute that has a linkID. It builds a map from link ID to ldapDisplayName, skipping
        /// entries where either value is missing or has more than one value; a later duplicate link
        /// ID overwrites an earlier one. Success or failure is reported only through the log and
        /// dialogs.
        /// </summary>
        private void GetADSchema() {

            Log("Test getting AD schema");
            try {

                using (DirectorySearcher searcher = new DirectorySearcher()) {
                    DirectoryContext context = new DirectoryContext(DirectoryContextType.Forest);                    
                    ActiveDirectorySchema schema = ActiveDirectorySchema.GetSchema(context);
                    Log("Succeed in getting AD schema.");
                    Hashtable attributesMap = new Hashtable();

                    String adSchemaPath = schema.GetDirectoryEntry().Path;
                    Log(String.Format(@"Schema Path:{0}", adSchemaPath));
                    using (DirectoryEntry adSchema = new DirectoryEntry(adSchemaPath)) {
                        searcher.SearchRoot = adSchema;
                        searcher.Filter = "(linkID=*)";
                        searcher.SearchScope = SearchScope.Subtree;
                        searcher.PropertiesToLoad.AddRange(new String[] { LinkIDAttr, LdapDisplayNameAttr });
                        using (SearchResultCollection results = searcher.FindAll()) {
                            foreach (SearchResult result in results) {
                                ResultPropertyCollection resultPropColl = result.Properties;
                                if (resultPropColl.Contains(LinkIDAttr) && resultPropColl[LinkIDAttr].Count == 1
                                    && resultPropColl.Contains(LdapDisplayNameAttr) && resultPropColl[LdapDisplayNameAttr].Count == 1) {
                                    int iLinkID = (int)resultPropColl[LinkIDAttr][0];
                                    String sLdapDisplayName = (String)resultPropColl[LdapDisplayNameAttr][0];
                                    attributesMap[iLinkID] = sLdapDisplayName;
                                }
                            }

                        }
                    }
                }

                    
            }
            catch(Exception ex) {
                PopupOperationErrorDialog("Failed to get AD schema.", ex);
            }
            Log(NEWLINE + NEWLINE);
        }

        private void tbdsDomain_TextChanged(object sender, EventArgs e) {
            enableBtndsLoadDcs();
        }

        /// <summary>
        /// The DC dropdown is disabled and cleared, and Query is disabled, before the lookup. If
        /// the lookup fails or finds nothing, both stay disabled and focus returns to the domain
        /// box.
        /// </summary>
        private void btnDsLoadDcs_Click(object sender, EventArgs e) {
            cbbDsDcs.Enabled = false;
            cbbDsDcs.Items.Clear();
            btndsQuery.Enabled = false;
            IEnumerable<String> dcs = GetAllReplica4Ds(tbdsDomain.Text.Trim());
            if (!dcs.Any()) {
                PopupDialog("Domain Controller Not Found", "Domain Controller Not Found. Please check the domain you inputted.");
                tbdsDomain.Focus();
                return;
            }
            foreach (String dc in dcs) {
                cbbDsDcs.Items.Add(dc);
            }
            cbbDsDcs.Enabled = true;
            cbbDsDcs.Focus();
        }

        private void cbbDsDcs_SelectedIndexChanged(object sender, EventArgs e) {
            if (cbbDsDcs.SelectedIndex == -1) {
                btndsQuery.Enabled = false;
                return;
            }
            btndsQuery.Enabled = true;
        }

        /// <summary>
        /// Joins the checked object-type clauses with OR, ANDs in any extra filter text, then
        /// requires objectCategory to be present. With both boxes checked and no extra text the
        /// result is
        /// "(&amp;(|(&amp;(objectClass=User)(!(ObjectClass=Computer)))(&amp;(objectClass=Group)(!(isCriticalSystemObject=TRUE))))(objectCategory=*))".
        /// </summary>
        private void btndsQuery_Click(object sender, EventArgs e) {
            ClearDsQueryResult();
            int selectedCount = 0;
            String filter = "";
            if (cbDsObjectUser.Checked) {
                filter += "(&(objectClass=User)(!(ObjectClass=Computer)))";
                selectedCount++;
            }
            if (cbDsObjectGroup.Checked) {
                filter += "(&(objectClass=Group)(!(isCriticalSystemObject=TRUE)))";
                selectedCount++;
            }
            if (selectedCount == 0) {
                PopupInvalidInputDialog("At least 1 object selected.");
                return;
            }
            if (selectedCount > 1) {
                filter = "(|" + filter + ")";
            }
            if (tbDsFilter.Text.Trim().Any()) {
                filter = "(&" + filter + tbDsFilter.Text.Trim() + ")";
            }
            filter = "(&" + filter + "(objectCategory=*))";
            String basePath = "LDAP://" + cbbDsDcs.Text.Trim() + "/" + DomainToDn(tbdsDomain.Text);
            DoLdapSearch(basePath, filter, null, lblDsQueryStatus, lblDsQueryTotal, cbDsCookieAutoFill.Checked ? tbDsCookie : null);
        }

        private String DomainToDn(String domain) {
            return "DC=" + domain.Trim().Replace(".", ",DC=");
        }

        /// <summary>
        /// Runs only when the domain text changes. The Test button needs both a domain and a
        /// selected attribute name.
        /// </summary>
        private void enableBtndsLoadDcs() {
            btnDsLoadDcs.Enabled = tbdsDomain.Text.Trim().Any();
            btnDsTest.Enabled = tbdsDomain.Text.Trim().Any() && cmbDsAttri.Text.Trim().Any();
        }

        private void enableBtndsQuery() {
            btndsQuery.Enabled = tbdsDomain.Text.Trim().Any() && tbdsDomain.Text.Trim().Any();
        }

        private void ClearDsQueryResult() {
            lblDsQueryStatus.Text = "";
            lblDsQueryTotal.Text = "";
        }

        /// <summary>
        /// Connect, Query and Test are disabled first, so a failed or invalid reload leaves nothing
        /// enabled. Host and port are saved only after the partition list loads, even if the list
        /// is empty.
        /// </summary>
        private void btnldsLoadPartition_Click(object sender, EventArgs e) {
            enableBtnConnect(false);
            cbbLdsPartitions.Items.Clear();
            String host = tbldsHost.Text.Trim();
            if (!host.Any()) {
                PopupInvalidInputDialog("Host is required.");
                return;
            }
            String portText = tbldsPort.Text.Trim();
            if (!portText.Any()) {
                PopupInvalidInputDialog("Port is required");
                return;
            }
            Int32 port = 0;
            try {
                // Convert.ToInt32 throws on non-numeric text and on values outside Int32. Either
                // case is reported as invalid input and nothing is loaded.
                port = Convert.ToInt32(portText);
            }
            catch (Exception) {
                PopupInvalidInputDialog("Convert port to Int failed.");
                return;
            }
            try {
                IEnumerable<String> partitions = ListAllPartitions(host, port);
                if (partitions == null) {
                    return;
                }
                foreach (String partition in partitions) {
                    cbbLdsPartitions.Items.Add(partition);
                }
                cbbLdsPartitions.Focus();
                savedHost = host;
                savedPort = port;
            }
            catch (Exception ex) {
                PopupOperationErrorDialog("Load ADLDS partitions failed.", ex);
            }
        }

        private void tbldsHost_TextChanged(object sender, EventArgs e) {
            enableTbLdsPartition();
        }

        private void enableTbLdsPartition() {
            btnldsLoadPartition.Enabled = tbldsHost.Text.Trim().Any() && tbldsPort.Text.Trim().Any();
        }

        private void tbldsPort_TextChanged(object sender, EventArgs e) {
            enableTbLdsPartition();
        }

        /// <summary>
        /// Any non-empty selected partition enables Connect. Clearing the list disables Connect,
        /// Query and Test.
        /// </summary>
        private void cbbLdsPartitions_SelectedIndexChanged(object sender, EventArgs e) {
            enableBtnConnect(cbbLdsPartitions.Text.Any());
        }

        /// <summary>
        /// The connect test passes only if the partition is among the server's naming contexts and
        /// the replica lookup runs without throwing; the replicas it returns are not inspected. Only
        /// then is the partition saved and the query and test buttons enabled.
        /// </summary>
        private void tbldsConnect_Click(object sender, EventArgs e) {
            btnldsQuery.Enabled = false;
            if (!VerifySavedHost()) {
                return;
            }
            String partition = cbbLdsPartitions.Text.Trim();
            if (String.IsNullOrEmpty(partition)) {
                PopupInvalidInputDialog("Please select partition then try again.");
                return;
            }
            try {
                if (!IsAccessable(savedHost, savedPort, partition)) {
                    throw new ArgumentException("The partition is not among the naming contexts of " + savedHost + ":" + savedPort + ".");
                }
            }
            catch (Exception ex) {
                lblldsConnectResult.ForeColor = Color.Red;
                lblldsConnectResult.Text = "FAILURE";
                PopupOperationErrorDialog("Test partition availability failed.", ex);
                return;
            }
            try {
                // The result is thrown away. Only an exception counts as failure here, and it is
                // reported as the server not being AD LDS.
                GetAllReplicas(savedHost, savedPort, partition);
            }
            catch (Exception ex) {
                lblldsConnectResult.ForeColor = Color.Red;
                lblldsConnectResult.Text = "FAILURE";
                PopupOperationErrorDialog("Seems it's a ADDS, not ADLDS", ex);
                return;
            }
            lblldsConnectResult.ForeColor = Color.Green;
            lblldsConnectResult.Text = "PASS";
            savedPartition = partition;
            btnldsQuery.Enabled = true;
            btnLdsTest.Enabled = true;
        }

        /// <summary>
        /// Always clears the last Connect result. Disabling Connect also disables Query and Test,
        /// so they cannot run against a partition that has not been verified.
        /// </summary>
        private void enableBtnConnect(bool enabled) {
            lblldsConnectResult.Text = "";
            btnldsConnect.Enabled = enabled;
            if (!btnldsConnect.Enabled) {
                btnldsQuery.Enabled = false;
                btnLdsTest.Enabled = false;
            }
        }

        private bool VerifySavedHost() {
            if (String.IsNullOrEmpty(savedHost)) {
                PopupInvalidInputDialog("Please correct host name/port number, then click Load Partition button.");
                return false;
            }
            return true;
        }

        private bool VerifySavedPartition() {
            if (String.IsNullOrEmpty(savedPartition)) {
                PopupInvalidInputDialog("Please select partition then Click Connect button.");
                return false;
            }
            return true;
        }

        private void ClearQueryResult() {
            lblldsQueryStatus.Text = "";
            lblldsQueryTotal.Text = "";
        }

        /// <summary>
        /// Builds an OR of the checked object-type clauses and ANDs in any extra filter text.
        /// Unlike the AD DS query, no objectCategory clause is added. For example, User and
        /// UserProxy with no extra text give
        /// "(|(&amp;(objectClass=User)(!(ObjectClass=Computer)))(&amp;(objectClass=UserProxy)(!(ObjectClass=Computer))))".
        /// </summary>
        private void btnldsQuery_Click(object sender, EventArgs e) {
            ClearQueryResult();
            if (!VerifySavedHost() || !VerifySavedPartition()) {
                return;
            }
            int selectedCount = 0;
            String filter = "";
            if (cbldsObjectUser.Checked) {
                filter += "(&(objectClass=User)(!(ObjectClass=Computer)))";
                selectedCount++;
            }
            if (cbldsObjectUserProxy.Checked) {
                filter += "(&(objectClass=UserProxy)(!(ObjectClass=Computer)))";
                selectedCount++;
            }
            if (cbldsObjectUserProxyFull.Checked) {
                filter += "(&(objectClass=UserProxyFull)(!(ObjectClass=Computer)))";
                selectedCount++;
            }
            if (selectedCount == 0) {
                PopupInvalidInputDialog("At least 1 object selected.");
                return;
            }
            if (selectedCount > 1) {
                filter = "(|" + filter + ")";
            }
            if (tbldsFilter.Text.Trim().Any()) {
                filter = "(&" + filter + tbldsFilter.Text.Trim() + ")";
            }
            String basePath = "LDAP://" + savedHost + ":" + savedPort + "/" + savedPartition;
            DoLdapSearch(basePath, filter, null, lblldsQueryStatus, lblldsQueryTotal, cbldsCookieAutoFill.Checked ? tbldsCookie : null);
        }

        private void tbldsHost_KeyUp(object sender, KeyEventArgs e) {
            Control_KeyUp(sender, e);
        }

        private void tbldapRootpath_TextChanged(object sender, EventArgs e) {
            enableBtnldapQuery();
        }

        private void tbldapFilter_TextChanged(object sender, EventArgs e) {
            enableBtnldapQuery();
        }

        private void cbbldapAttributes_SelectedIndexChanged(object sender, EventArgs e) {
            enableBtnldapQuery();
        }

        private void cbbldapAttributes_TextChanged(object sender, EventArgs e) {
            enableBtnldapQuery();
        }

        /// <summary>
        /// The root path is used as the whole search root. Attributes are split on commas and
        /// spaces, and Split always returns at least one element, so DoLdapSearch uses these
        /// attributes rather than the default list. Passing a null cookie box makes every raw query
        /// a full search.
        /// </summary>
        private void btnldapQuery_Click(object sender, EventArgs e) {
            ClearLdapQueryResult();
            String rootPath = tbldapRootpath.Text.Trim();
            String filter = tbldapFilter.Text.Trim();
            String attributeText = cbbldapAttributes.Text.Trim();
            String[] attributes = attributeText.Split(new char[] { ',', ' ' });
            DoLdapSearch(rootPath, filter, attributes, lblldapQueryStatus, lblldapQueryTotal, null);
        }

        /// <summary>
        /// All three inputs must hold non-blank text before Query can run.
        /// </summary>
        private void enableBtnldapQuery() {
            btnldapQuery.Enabled = tbldapRootpath.Text.Trim().Any() && tbldapFilter.Text.Trim().Any() && cbbldapAttributes.Text.Trim().Any();
        }

        private void ClearLdapQueryResult() {
            lblldapQueryStatus.Text = "";
            lblldapQueryTotal.Text = "";
        }
    }
}
