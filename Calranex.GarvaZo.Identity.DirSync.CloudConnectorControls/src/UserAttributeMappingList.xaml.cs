/*
 * A WPF control that lists cloud attribute mappings, each with a dropdown of local source
 * attributes. The constructor turns the caller's IMapping list into UserAttributeEntry rows sorted
 * by cloud attribute, translating stored values such as "{givenName} {sn}" into display labels.
 * The Mappings getter writes each row's chosen local attribute back into those same IMapping
 * objects, translating labels back to stored form. List-box selection records the current row, and
 * the dropdown handler then acts on that row: it opens the expression dialog for "Customize
 * Attribute", resets the separator, and raises MappingConfigChanged. Validate samples directory
 * users for a custom uid attribute and reports through message boxes only.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.DirSync.Common;
using System.DirectoryServices;
using System.Net.Mail;

#endregion

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorControls
{
    /// <summary>
    /// Interaction logic for UserAttributeMappingList.xaml
    /// </summary>
    public partial class UserAttributeMappingList : UserControl
    {
        private static readonly string CUSTOMIZE_ATTRIBUTE = "Customize Attribute";
        private static readonly string DONNOT_SYNC = "Do not synchronize this attribute";
        private static readonly string SEPARATOR = "=======================";
        /// <summary>
        /// Display labels for the two combined-name choices; ConverterToStoreAttribute and
        /// ConverterTozShownAttribute pair them with STORED_FIRST_LAST and STORED_LAST_FIRST.
        /// </summary>
        private static readonly string ATTRI_FIRST_LAST = "givenName + sn";
        private static readonly string ATTRI_LAST_FIRST = "sn + givenName";
        private static readonly string STORED_FIRST_LAST = "{givenName} {sn}";
        private static readonly string STORED_LAST_FIRST = "{sn} {givenName}";


        /// <summary>
        /// The caller's mapping objects; the constructor replaces this empty list with them, and
        /// the Mappings getter updates them in place and returns them.
        /// </summary>
        private IList<IMapping> _preMappins = new List<IMapping>();
        /// <summary>
        /// Rows bound to the list box, sorted by CloudAttribute, with the onPremObjectGUID mapping
        /// left out.
        /// </summary>
        private ObservableCollection<UserAttributeEntry> _attributeMappings;
        public delegate void MappingConfigureChanged();
        /// <summary>
        /// Row last selected in the list box; cmbAttrs_SelectionChanged works on this row and does
        /// nothing while it is null.
        /// </summary>
        private UserAttributeEntry _selectEntry;
        private IAttributeExprMetaData _attrExptMeta;
        /// <summary>
        /// When set, it supplies the LDAP path for each base DN during validation; when null,
        /// ConnectorUtil.LDAPPath(null) is prefixed to the DN instead.
        /// </summary>
        private AdReplica _domainReplica;

        public MappingConfigureChanged MappingConfigChanged;
        public VerifyAttrExpr VerifyExpr;
        public SamplingAttrExpr SamplingExpr;
        public IConnectorSession ConnectorSession;


        /// <summary>
        /// For each row, finds the first mapping whose To equals the row's CloudAttribute and
        /// overwrites its From and FromType. Mappings with no row, such as onPremObjectGUID, keep
        /// their values. For example, a row showing "givenName + sn" stores "{givenName} {sn}", and
        /// "Do not synchronize this attribute" stores an empty string.
        /// </summary>
        public IList<IMapping> Mappings
        {
            get
            {
                foreach (UserAttributeEntry entry in _attributeMappings)
                {
                    foreach (IMapping item in _preMappins)
                    {
                        if (item.To == entry.CloudAttribute)
                        {
                            item.From = ConverterToStoreAttribute(entry.LocalAttribute.Name);
                            item.FromType = entry.LocalAttribute.Type;
                            break;
                        }
                    }
                }

                return _preMappins;
            }
        }

        /// <summary>
        /// Maps a display label to its stored value. Any other name, including expression text,
        /// passes through unchanged.
        /// </summary>
        private string ConverterToStoreAttribute(string attribute)
        {
            if (attribute == DONNOT_SYNC)
            {
                return string.Empty;
            }
            if (attribute == ATTRI_FIRST_LAST)
            {
                return STORED_FIRST_LAST;
            }
            if (attribute == ATTRI_LAST_FIRST)
            {
                return STORED_LAST_FIRST;
            }
            return attribute;
        }

        /// <summary>
        /// Reverse of ConverterToStoreAttribute. The two combined-name forms always come back typed
        /// as FromType.from, whatever type was stored; any other value keeps its given type and
        /// text.
        /// </summary>
        private SourceAttribute ConverterTozShownAttribute(FromType type, string attribute)
        {
            if (attribute == STORED_FIRST_LAST)
            {
                return new SourceAttribute(FromType.from, ATTRI_FIRST_LAST);
            }
            if (attribute == STORED_LAST_FIRST)
            {
                return new SourceAttribute(FromType.from, ATTRI_LAST_FIRST);
            }
            return new SourceAttribute(type,attribute);
        }


        /// <summary>
        /// Mappings to GUID_NAME are hidden from the list. The UID_NAME row gets the full attribute
        /// list added to its options and is the only row that Validate checks.
        /// </summary>
        private static readonly string GUID_NAME = "onPremObjectGUID";
        private static readonly string UID_NAME = "uid";

        public UserAttributeMappingList(IList<IMapping> cloudMappings, IAttributeExprMetaData exprMeta, AdReplica replica)
        {
            // Must run first so that lstbMapping exists before ItemsSource is assigned below.
            InitializeComponent();
            _attrExptMeta = exprMeta;
            _preMappins = cloudMappings;
            _domainReplica = replica;
            CovnvertToMappingEntries(cloudMappings);
            lstbMapping.ItemsSource = AttributeMappings;
        }

        private void RaiseMappingConfigChanged()
        {
            if (MappingConfigChanged != null)
            {
                MappingConfigChanged();
            }
        }

        /// <summary>
        /// Builds one row per mapping. A mapping with Options gets those options filtered to the
        /// known user attributes. A mapping without Options gets the full padded list from
        /// GetNormalAttributeList. An expression source is appended as the last option. The row's
        /// selection is set to the current From value when the list contains it.
        /// </summary>
        private void CovnvertToMappingEntries(IList<IMapping> cloudMappings)
        {
            var oEntries = new List<UserAttributeEntry>();
            foreach (IMapping mapping in cloudMappings)
            {
                // Removed GUID from User Attribute List
                if (mapping.To == GUID_NAME)
                    continue;

                var entry = new UserAttributeEntry();
                entry.CloudAttribute = mapping.To;
                entry.IsRequired = mapping.Required;
                IList<string> attrLst; 
                if (mapping.Options != null)
                {
                    attrLst = GetVerifiedOptions(mapping.Options, ConverterTozShownAttribute(mapping.FromType, mapping.From));
                }
                else
                {
                    attrLst = GetNormalAttributeList(mapping.From);
                }

                // Every option starts as a plain FromType.from source. An expression source is
                // added separately below.
                IList<SourceAttribute> sourceAttrs = ConverterToShownAttributes(attrLst);
                if (mapping.To == UID_NAME)
                {
                    // Adds to the uid options every known user attribute that is missing, and
                    // flags those already present as suggestions.
                    FixAttributeListForUid(sourceAttrs);
                }

                // Example: a stored From of "{sn} {givenName}" with no Options becomes (from, "sn
                // + givenName"). GetNormalAttributeList has already added that label, so it is
                // found and selected.
                SourceAttribute sourceAttribute = ConverterTozShownAttribute(mapping.FromType, mapping.From);
                if (sourceAttribute.Type == FromType.fromExpr)
                {
                    sourceAttrs.Add(sourceAttribute);
                    entry.ExpressionAttribute = sourceAttribute;
                }

                // Contains and IndexOf use SourceAttribute's equality. When there is no match,
                // index 0 is chosen, which is the blank entry in a list built by
                // GetNormalAttributeList, or the first filtered option otherwise.
                if (sourceAttrs.Contains(sourceAttribute))
                {
                    entry.SelIndex = sourceAttrs.IndexOf(sourceAttribute);
                    entry.PreSelectedIndex = sourceAttrs.IndexOf(sourceAttribute);
                }
                else
                {
                    entry.SelIndex = 0;
                    entry.PreSelectedIndex = 0;
                }

                entry.LocalSourceLst = new ObservableCollection<SourceAttribute>(sourceAttrs);
                oEntries.Add(entry);
            }

            // Orders rows by CloudAttribute using string.CompareTo, which is culture-sensitive.
            oEntries.Sort(CompareMappingEntry);

            AttributeMappings = new ObservableCollection<UserAttributeEntry>(oEntries);
        }

        /// <summary>
        /// Changes the list in place so the caller's sourceAttrs sees the additions. Attributes are
        /// matched by Name only, so an existing option of any type is flagged rather than
        /// duplicated.
        /// </summary>
        private void FixAttributeListForUid(IList<SourceAttribute> attrOptions)
        {
            if (attrOptions == null)
            {
                return;
            }

            foreach (var attributeName in ConnectorUtil.GetSourceAttributesForUser())
            {
                SourceAttribute existingOption = attrOptions.Where(o => o.Name == attributeName).FirstOrDefault();
                if (existingOption == null)
                {
                    attrOptions.Add(new SourceAttribute(FromType.from, attributeName));
                }
                else
                {
                    existingOption.IsSuggest = true;
                }
            }

        }

        /// <summary>
        /// Keeps, in their given order, only the options that also appear among the known user
        /// attributes, then appends the current From name if it is still absent. Example: options
        /// ["mail", "foo"], with only mail known and From "userPrincipalName", gives ["mail",
        /// "userPrincipalName"].
        /// </summary>
        private IList<string> GetVerifiedOptions(IList<string> options, SourceAttribute fromAttri)
        {
            IList<string> sourceLst = new List<string>();
            IList<string> usuallyAttrs = ConnectorUtil.GetSourceAttributesForUser();
            foreach (var option in options)
            {
                if (usuallyAttrs.Contains(option))
                {
                    sourceLst.Add(option);
                }
            }

            if (!sourceLst.Contains(fromAttri.Name))
            {
                sourceLst.Add(fromAttri.Name);
            }
            return sourceLst;
        }

        private IList<SourceAttribute> ConverterToShownAttributes(IList<string> options)
        {
            IList<SourceAttribute> shownOptions = new List<SourceAttribute>();
            foreach (string option in options)
            {
                shownOptions.Add(new SourceAttribute(FromType.from, option));
            }
            return shownOptions;
        }

        /// <summary>
        /// Layout of the result: a blank at index 0, then the known attributes sorted (plus the
        /// combined-name label matching the stored From), then the separator, "Do not synchronize
        /// this attribute" and "Customize Attribute". The list returned by ConnectorUtil is
        /// modified directly.
        /// </summary>
        private IList<string> GetNormalAttributeList(string from)
        {
            var getDefinedAttr = ConnectorUtil.GetSourceAttributesForUser();
            if (from == STORED_FIRST_LAST)
            {
                getDefinedAttr.Add(ATTRI_FIRST_LAST);
            }

            if (from == STORED_LAST_FIRST)
            {
                getDefinedAttr.Add(ATTRI_LAST_FIRST);
            }

            getDefinedAttr.Sort();

            getDefinedAttr.Insert(0, string.Empty);
            getDefinedAttr.Add(SEPARATOR);
            getDefinedAttr.Add(DONNOT_SYNC);
            getDefinedAttr.Add(CUSTOMIZE_ATTRIBUTE);

            return getDefinedAttr;

        }

        public ObservableCollection<UserAttributeEntry> AttributeMappings
        {
            get { return _attributeMappings; }
            set { _attributeMappings = value; }
        }

        /// <summary>
        /// Relies on the MailAddress constructor rejecting text it cannot parse. Any exception,
        /// including one for null or empty input, yields false.
        /// </summary>
        internal static bool VerifyEmail(string emailaddress)
        {
            try
            {
                MailAddress m = new System.Net.Mail.MailAddress(emailaddress);

                return true;
            }
            catch
            {
                return false;
            }  
        }

        /// <summary>
        /// Searches the base DNs in order and stops once exceptedLookupUsers hits (three by
        /// default) have been seen across all of them. It records each hit whose attribute is
        /// missing or does not parse as an email address. Exceptions are logged and swallowed, and
        /// the result is built from whatever was collected before them. IsSuccess is true whenever
        /// nothing failed, including when no user was found.
        /// </summary>
        private DirSyncSearcherResult tryValidateMailAttributeValue(string attribute, string uerFilter, List<string> baseDnList,
            int exceptedLookupUsers = 3)
        {
            List<SearchResult> foundUsers = new List<SearchResult>();
            List<string> failedUsers = new List<string>();
            try
            {
                
                foreach (string baseDn in baseDnList)
                {
                    // The cap counts hits across all base DNs, not per DN.
                    if (foundUsers.Count >= exceptedLookupUsers)
                    {
                        break;
                    }
                    string searchRoot = null;
                    if (_domainReplica != null)
                    {
                        searchRoot = _domainReplica.LdapPath(baseDn);
                    }
                    else
                    {
                        searchRoot = ConnectorUtil.LDAPPath(null) + baseDn;
                    }

                    
                    using (DirSyncSearcher searcher = new DirSyncSearcher())
                    {
                        using (searcher.SearchRoot = new DirSyncEntry(searchRoot))
                        {
                            // Matches users that are not computers and have an objectCategory. A
                            // user filter is wrapped in parentheses and ANDed in. Example:
                            // "department=Sales" gives
                            // "(&(objectClass=User)(!(objectClass=Computer))(objectCategory=*)(department=Sales))".
                            string filterFormat = "(&(objectClass=User)(!(objectClass=Computer))(objectCategory=*){0})";
                            if (string.IsNullOrEmpty(uerFilter))
                            {
                                searcher.Filter = string.Format(filterFormat, "");
                            }
                            else
                            {
                                searcher.Filter = string.Format(filterFormat, string.Format("({0})", uerFilter));
                            }

                            searcher.SearchScope = SearchScope.Subtree;
                            searcher.CacheResults = false;
                            searcher.ReferralChasing = ReferralChasingOption.None;
                            searcher.CacheResults = false;
                            // The page size equals the cap so that one page can hold the whole
                            // sample; the loop below still stops at the cap.
                            searcher.PageSize = exceptedLookupUsers;

                            using (SearchResultCollection results = searcher.FindAll())
                            {
                                foreach (SearchResult result in results)
                                {
                                    if (foundUsers.Count >= exceptedLookupUsers)
                                    {
                                        break;
                                    }

                                    foundUsers.Add(result);

                                    ResultPropertyValueCollection attributeValue = null;
                                    string stringValue = null;
                                    ResultPropertyCollection propertyRes = result.Properties;
                                    if (propertyRes.Contains(attribute))
                                    {
                                        attributeValue = propertyRes[attribute];
                                    }
                                    // Only the first value is checked. A value that is not a
                                    // string becomes null through the as cast and counts as a
                                    // failure.
                                    stringValue = attributeValue == null ? null : attributeValue[0] as string;

                                    bool isEmailFormat = true;
                                    if (stringValue == null || !VerifyEmail(stringValue))
                                    {
                                        // Failures are named by CN when it is present, otherwise
                                        // by the entry's path.
                                        var displayName = result.Path;
                                        if (propertyRes.Contains("CN"))
                                        {
                                            displayName = propertyRes["CN"] == null ? result.Path : propertyRes["CN"][0] as string;
                                        }

                                        failedUsers.Add(displayName);
                                        isEmailFormat = false;
                                    }
                                    Logger.Instance.Debug(@"Hit User:{0}
Attribute:{1}
Value:{2}
Verify Result:{3}", result.Path, attribute, stringValue, isEmailFormat);
                                }
                                Logger.Instance.Debug(@"SearchRoot:{0}
Filter:{1}
Expected Lookup User:{2}
User Hit:{3}
Faild User:{4}", searchRoot, searcher.Filter, exceptedLookupUsers, foundUsers.Count, failedUsers.Count);
                            }
                        }
                    }

                }

            }catch(Exception e)
            {
                Logger.Instance.Debug(@"Error:{0}
StackTrace:{1}", e.Message, e.StackTrace);
            }

            {
                var returnResult = new DirSyncSearcherResult();

                if (failedUsers.Count > 0)
                {
                   
                    returnResult.IsSuccess = false;

                    // Example: failures ["A", "B", "C"] give the message "A,B and C". A single
                    // failure ["A"] gives "A", and the empty join is not used.
                    var failedUserNames = string.Join(",", failedUsers.Take(failedUsers.Count - 1).ToArray());

                    if (failedUsers.Count > 1)
                    {
                        returnResult.Error = new Exception(string.Format("{0} and {1}", failedUserNames, failedUsers.Last()));
                    }
                    else
                    {
                        returnResult.Error = new Exception(string.Format("{0}", failedUsers.Last()));
                    }
                    
                }
                else
                {
                    returnResult.IsSuccess = true;
                }

                return returnResult;
            }
        }

        /// <summary>
        /// Checks only the uid row, and only when that mapping has Options and the selected
        /// attribute is not among them, meaning a choice from outside the offered options. A
        /// successful sample shows a reminder and a failed one shows a warning with example names.
        /// The return value is true regardless of the result. baseDns must be non-null because it
        /// is joined for logging.
        /// </summary>
        public bool Validate(string Userfilter, List<string> baseDns)
        {
            foreach (var item in _attributeMappings)
            {
                if (item!=null && item.CloudAttribute == UID_NAME)
                {
                    string attributeName = item.LocalAttribute.Name;

                    Logger.Instance.Debug("Attribute Name:{0}", attributeName);
                    Logger.Instance.Debug("Userfilter:{0}", Userfilter);
                    Logger.Instance.Debug("BaseDN List:\n{0}", string.Join("\n", baseDns.ToArray()));

                    IMapping map = _preMappins.Where(o => o.To == UID_NAME).FirstOrDefault();
                    if (map != null && map.Options != null && !map.Options.Contains(attributeName))
                    {
                        Logger.Instance.Debug("Exectuing function of 'tryValidateMailAttributeValue'.");

                        DirSyncSearcherResult result = tryValidateMailAttributeValue(attributeName, Userfilter, baseDns);

                        if (result.IsSuccess)
                        {
                            string Description = string.Format("Please ensure that the value of attribute [{0}] is in email format. Otherwise, the synchronization will fail.", item.LocalAttribute.Name);
                            MessageBox.Show(Description, "Information",
                                MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            string Description = string.Format("The application detected that not all users have the correct email format for attribute [{0}]. Verify and confirm the user data in Active Directory. For example {1}.",
                                    item.LocalAttribute.Name, result.Error.Message);
                            MessageBox.Show(Description, "Warning", 
                                MessageBoxButton.OK, MessageBoxImage.Warning);
                        }

                    }
                }
                
            }
            return true;
        }

        #region EventHandler

        private void cmbAttrs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Needs a row from lstbMapping_SelectionChanged and a selected source on it.
            if (_selectEntry == null || _selectEntry.LocalAttribute == null)
            {
                return;
            }

            if (_selectEntry.LocalAttribute.Name == CUSTOMIZE_ATTRIBUTE)
            {
                // The dialog starts from the row's current expression, if it has one, and the
                // expression callbacks are forwarded to it.
                CustomizeAttributeDialog dialog = new CustomizeAttributeDialog(_attrExptMeta, _domainReplica, _selectEntry.ExpressionAttribute);
                dialog.VerifyExpr += VerifyExpr;
                dialog.SamplingExpr += SamplingExpr;
                // Makes the host window handle the dialog's owner so the dialog stays modal over
                // it. When the parent is not hosted in an HwndSource, no owner is set.
                var source = PresentationSource.FromDependencyObject(this.Parent) as HwndSource;
                if (source != null)
                {
                    var windowInteropHelper = new WindowInteropHelper(dialog);
                    windowInteropHelper.Owner = source.Handle;
                }
                if (dialog.ShowDialog() == true)
                {
                    string exprAttri = dialog.ExprAttribute;
                    var newSource = new SourceAttribute(FromType.fromExpr, exprAttri);
                    // A new expression becomes the row's ExpressionAttribute only when the same
                    // source is not already in its list. The selection then moves to that source's
                    // position in LocalSourceLst.
                    if (!_selectEntry.LocalSourceLst.Contains(newSource))
                    {
                        _selectEntry.ExpressionAttribute = newSource;
                    }
                    _selectEntry.SelIndex = _selectEntry.LocalSourceLst.IndexOf(newSource);                    
                }
                else
                {
                    // When the dialog is cancelled, the selection returns to the last confirmed
                    // choice, so "Customize Attribute" never stays selected.
                    _selectEntry.SelIndex = _selectEntry.PreSelectedIndex;
                }
                
            }
            // The separator cannot be chosen, so the selection goes back to index 0.
            if (_selectEntry.LocalAttribute.Name == SEPARATOR)
            {
                _selectEntry.SelIndex = 0;
            }

            // Records the confirmed choice that a later cancelled dialog restores.
            _selectEntry.PreSelectedIndex = _selectEntry.SelIndex;
            RaiseMappingConfigChanged();
        }

        /// <summary>
        /// Returns the entries, in order, without blanks, the separator, the no-sync and customize
        /// labels, and preferAttrs.
        /// </summary>
        private IList<string> GetOrginalSourceAttrLst(IList<string> entrySourceLst, string preferAttrs)
        {
            IList<string> OrginalsrcLst = new List<string>();
            foreach (string src in entrySourceLst)
            {
                if (src != CUSTOMIZE_ATTRIBUTE && src != DONNOT_SYNC && !string.IsNullOrEmpty(src) && src != preferAttrs && src!=SEPARATOR)
                {
                    OrginalsrcLst.Add(src);
                }
            }
            return OrginalsrcLst;
        }

        private void lstbMapping_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Becomes null when the selected item is not a UserAttributeEntry, which makes the
            // dropdown handler return early.
            _selectEntry = lstbMapping.SelectedItem as UserAttributeEntry;
        }

        private static int CompareMappingEntry(UserAttributeEntry e1, UserAttributeEntry e2)
        {
            return e1.CloudAttribute.CompareTo(e2.CloudAttribute);
        }
        #endregion
    }
}
