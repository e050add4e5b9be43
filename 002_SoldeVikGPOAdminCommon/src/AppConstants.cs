/*
 * Holds the shared constants of the application: enums whose numbers or member names other code
 * relies on, file paths built once when the class is first touched, path fragments that begin with
 * a backslash and are added to some root by string concatenation, and the lists and dictionaries
 * that supply menu and view texts. Static fields start in the order they are written, so a field
 * may use any field declared above it, as the paths here use tortatiaDirName and
 * commons._Template. All static fields are public and not readonly, so a change made to one of
 * them, or to the contents of one of its lists, is seen by every caller in the process.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using SoldeVik.GPOAdmin.Common.Entities;
using System.DirectoryServices;
using System.Collections;

namespace SoldeVik.GPOAdmin.Common
{
    /// <summary>
    /// The class has one instance field, lstContextMenuMasterGrid; every other member is static or
    /// a nested enum and is reached through the type name.
    /// </summary>
    public class AppConstants
    {
        #region Enums

        /// <summary>
        /// NotFound is 0, default(ContextMenuItemAction), which FirstOrDefault gives when no entry
        /// matches. Each later member takes the previous value plus one: Lock is 1, Unlock is 2,
        /// Cloak is 3. Adding a member anywhere but at the end shifts every number after it.
        /// </summary>
        public enum ContextMenuItemAction { NotFound, Lock = 1, Unlock, Cloak, UnCloak, Link, Edit,Delete,
            /// <summary>
            /// The values go on counting from Delete, which is 7: CheckOut is 8, CheckIn is 9,
            /// UndoCheckOut is 10 and Undo is 11.
            /// </summary>
            CheckOut, CheckIn,UndoCheckOut,Undo,Properties,Import,BackUp,Restore,RestoreBackup,
            /// <summary>
            /// WMIFILTER, SECURITYFILTER, SHOWHISTORY and ADDCOMMENTS are the keys of
            /// ContextMenuItemActionOthers, and CREATEGPO, CREATETEMPLATE and TEMPLATES are keys of
            /// ContextMenuItemActionGrid; REFRESH is a key of neither.
            /// </summary>
            Approve,Reject,Execute,View, WMIFILTER, SECURITYFILTER, SHOWHISTORY, ADDCOMMENTS, CREATEGPO, CREATETEMPLATE, TEMPLATES, REFRESH,
            CompareWithLive,DeleteSchedule,Copy,Paste,ScheduleBackup,Connect,Configure,RestoreFromBackup,RestoreAllFromBackup,About,Rename,Replication,DeleteOrphanGPO
        , BackupAllGPOs,SaveAllGPOReports,Permissions, Delegation,OpenMigrationTableEditor,ConfigureWorkFlow,WorkFlow,Configuration,AdvanceSearch,Schedule,
            /// <summary>
            /// Default counts on to 59 and is not default(ContextMenuItemAction), which is
            /// NotFound; both menu dictionaries use Default as the key of their empty text.
            /// </summary>
            GrantPermissiononAllGPOs,ShowReports,Enable,Disable,DeleteRequest,ExportMigrationData,ImportMigrationData,Default,RSOPCompare,Export,Comparer,RSOP,GPUpdate
        };

        /// <summary>
        /// HTML is 1 and XML is 2, so default(FileType) is 0, which has no name; its ToString gives
        /// "0".
        /// </summary>
        public enum FileType { HTML = 1, XML };

        /// <summary>
        /// These member names are used as text. globalPathTemplates is built from _Template, so
        /// renaming a member here also changes that folder name. The members after CheckedOut are
        /// LDAP attribute and class names, grid column names and name tags, spelled as their text.
        /// </summary>
        public enum commons { IMPORT, VIEW, DELETE, RESTORE,Date,Daily,Weekly,Monthly,Checkout_,Available,_Template,EDIT,Copy_of_
            ,_Checkout, Tortatia_GPOAdmin_Aprrovers,CheckedOut,
            /// <summary>
            /// Daily, Weekly and Monthly above are spelled the same as the texts in
            /// Gpo_Schedule_BackupFreq, so either can be turned into the other by name.
            /// </summary>
            Once, Hourly, ORPHANEDPREFIX, Block_Site_Policy, Enabled, GPO_ID, PATH, Name, name, cn, adspath, displayName, distinguishedname,
            /// <summary>
            /// C# names are case-sensitive, so Name and name, and whenCreated and whencreated, are
            /// separate members, and each gives its own spelling from ToString.
            /// </summary>
            domainDNS, organizationalUnit, group, gPLink, gpoptions, linkObject, mail, member, sAmAccountName, whenChanged, whenCreated, whencreated };

        /// <summary>
        /// Requested is 0 and the default, so an unset status reads as Requested; ExecutionFailed
        /// is 5.
        /// </summary>
        public enum WorkFlowStatus { Requested, Approved, Executed, Rejected ,Scheduled, ExecutionFailed }

        /// <summary>
        /// These names also appear in FormType, but with other numbers: DOMAINLINKEDGPOS is 1 here
        /// and 19 there. A conversion between the two enums must go by name, not by cast.
        /// </summary>
        public enum FilterBasedMenu { DOMAINLINKEDGPOS = 1, SITELINKEDGPOS, OULINKEDGPOS, USERSETTINGDISABLEDGPO, COMPUTERSETTINGDISABLEDGPO }

        public enum ScopeNodesTypesEnum { LOCKED, CHECKEDOUTGPOS, CHECKEDOUTBYME, LINKEDGPOS, UNLINKEDGPOS, DISABLEDGPOS, DELETEDGPOS, SCHEDULEBKPS, ScheduleGPO, CREATEGPOREQUESTS, DELETEGPOREQUESTS, MODIFYGPOREQUESTS, MYREQUESTS, CLOAKED, MAINFORM, DUPLICATEGPOS, NOSECURITYFILTERING,ORPANEDGPOS,
            FormAuditedGpo, FormGpoEventLogs, FormStarterGpo, FormWMIFilter, FormFilteredGPO };

        /// <summary>
        /// The value of each member is the index of a text in lstGpoStatus. For example,
        /// Computer_Config_Settings_Enable is 1, and lstGpoStatus[1] says that user settings are
        /// disabled, which leaves only the computer settings on.
        /// </summary>
        public enum GPO_STATUS { All_Settings_Disabled, Computer_Config_Settings_Enable, All_Enable, User_Config_Settings_Enable };

        /// <summary>
        /// UNLOCK is 0, so an unset value reads as unlocked; LOCK is 1.
        /// </summary>
        public enum GPO_LOCK { UNLOCK, LOCK };

        /// <summary>
        /// UNCLOAK is 0 and the default; CLOAK is 1.
        /// </summary>
        public enum GPO_CLOAK { UNCLOAK, CLOAK };

        /// <summary>
        /// CheckedIN is 0 and Available is 3; Undo sits between them as 2.
        /// </summary>
        public enum GPO_Checked_Status { CheckedIN, CheckedOut, Undo, Available };

        /// <summary>
        /// ToString of these members gives the group names as text.
        /// </summary>
        public enum GPO_WF_GROUP_NAMES { TORTATIA_GPOManager_APPROVERS, TORTATIA_GPOManager_EXECUTORS };

        /// <summary>
        /// CREATE is 1, MODIFY 2 and DELETE 3, so the default 0 matches no template.
        /// </summary>
        public enum TemplateName { CREATE = 1, MODIFY, DELETE };

        /// <summary>
        /// REQUESTOR is 1 and SCHEDULED is 4; 0 has no name.
        /// </summary>
        public enum WF_ContributerType { REQUESTOR = 1, APPROVER, EXECUTER, SCHEDULED };

        public enum GPO_WF_EXECUTOR { EXECUTOR_AVAL, EXECUTOR_UNAVAL };

        /// <summary>
        /// Enabled is 0, so default(GPO_WF_Disabled) means enabled.
        /// </summary>
        public enum GPO_WF_Disabled { Enabled, Disabled };

        public enum PICKER_TYPES { ALL, USERS, GROUPS, COMPUTERS, USERGROUPS };

        /// <summary>
        /// None is 0 and the default.
        /// </summary>
        public enum LOADING { None, Partial, Full };

        /// <summary>
        /// Null is 0, the default value; MainForm is 1. Every FormType that ScopeNodesTypesALL uses
        /// as a key needs an entry there, or the lookup throws KeyNotFoundException.
        /// </summary>
        public enum FormType { Null, MainForm = 1, CloakForm, LockForm, CheckOutForm, CheckOutByMe, LinkForm, DeleteForm, DisableForm, RequestCreate, RequestModify, ScheduleGPO, RequestDelete, MyRequests, ScheduledBackups , UNLinkForm , DupicateForm, NoSecurityFiltering,ORPANEDGPOS,DOMAINLINKEDGPOS,SITELINKEDGPOS,OULINKEDGPOS,USERSETTINGDISABLEDGPO,COMPUTERSETTINGDISABLEDGPO, FormFilteredGPO, FormSitePolicy };

        public enum GPO_Search { Name, StringBased };

        public enum Email_Notifications_Enum { NOTAVAILABLE, AVAILABLE };

        /// <summary>
        /// IMPORT is 0 and the default, so an unset FORM_TYPES reads as IMPORT.
        /// </summary>
        public enum FORM_TYPES { IMPORT, RESTORE_BACKUP, RESTORE_DELETED, WMIFILTER, SECURITYFILTER, VIEW, RESTOREFROMBACKUP, RESTOREALLFROMBACKUP };

        /// <summary>
        /// Names of the tables in the GpoAppSettings.xml DataSet.
        /// </summary>
        public enum ReturnTags { GPO_LOCK_SETTINGS };

        /// <summary>
        /// Each name is a key of ContextMenuItems.
        /// </summary>
        public enum wfRequestStatuses { Linked, Executor, Request, View };
        #endregion

        #region Variables
        /// <summary>
        /// This is an instance field, so each AppConstants object gets its own new list, and it
        /// can't be reached through the type name.
        /// </summary>
        public List<string> lstContextMenuMasterGrid = new List<string>() { "Select", "edit" };

        public static string encryptionKey = "?~>??#Em";

        public static string AppName = "GPO Manager";

        public static string AdvanceSearch = "Advance Search";

        /// <summary>
        /// The repository name is written out in full rather than built from AppName, so changing
        /// AppName leaves this text as it is.
        /// </summary>
        public static string ShareName = "GPO Manager Repository"; // Used to Create a ShareFolder Name.(AppName + " Repository")

        public static string migrationTableName = "MigrationTable1.xml"; // Hard Coded MigrationTable File Name

        public static string SearchText = "Search..";

        public static string tortatiaDirName = "MireVo";

        /// <summary>
        /// The result is the common application data folder plus "\MireVo", which on a usual
        /// install gives "C:\ProgramData\MireVo".
        /// </summary>
        public static string tortatiaDirPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + tortatiaDirName;

        /// <summary>
        /// The value starts with a backslash and ends with an underscore, so it is the front of a
        /// name: callers add text after it and add a root folder before it.
        /// </summary>
        public static string wfAuditingGlobalPath = "\\GpoWFAuditing_";

        /// <summary>
        /// This builds the same folder as tortatiaDirPath, then adds the file name.
        /// </summary>
        public static string ValidationXml = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + tortatiaDirName + "\\Validation.xml";

        /// <summary>
        /// Like ValidationXml, this path is built once at type start from tortatiaDirName;
        /// assigning tortatiaDirName later does not update it or the two paths below.
        /// </summary>
        public static string localSettingsXml = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + tortatiaDirName + "\\Settings.xml";

        public static string domainControllersSettingsPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + tortatiaDirName + "\\DC_Settings.xml";

        /// <summary>
        /// localAppSettingsXml has the same file name but sits under the Personal folder, so the
        /// two fields name different files.
        /// </summary>
        public static string localSettingsXml2 = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + tortatiaDirName + "\\GPO_APP_SETTINGS_LOCAL.xml";

        /// <summary>
        /// BaseDirectory usually ends with a separator, so this path holds a doubled backslash,
        /// which Windows path handling accepts.
        /// </summary>
        public static string EmailTemplatesPath = AppDomain.CurrentDomain.BaseDirectory + "\\Email_Templates.xml";

        /// <summary>
        /// AuditFolder holds the same text, so a change to one of them does not change the other.
        /// </summary>
        public static string AuditPath = "\\GPOAuditReports";

        /// <summary>
        /// These fragments start with a backslash and are meant for plain concatenation onto a
        /// root. Path.Combine treats a second argument that starts with a backslash as rooted and
        /// drops the first part, so Path.Combine(root, gpoAppsettingsGlobal) would lose the root.
        /// </summary>
        public static string gpoAppsettingsGlobal = @"\GpoAppSettings.xml";

        public static string gpoAuditsettingsGlobal = @"\GPOAuditSettings.xml";

        public static string gpoCloakSettingsGlobal = @"\GpoCloakSettings.xml";

        public static string deploymentSettingsPath = @"\DeploymentSettings.xml";

        public static string globalFolder = "\\TortatiaGPO";

        /// <summary>
        /// wfRequestsGlobalPath holds the same text.
        /// </summary>
        public static string GpoWFRequestsFN = @"\GpoWFRequests.xml";

        public static string AuditFolder = @"\GPOAuditReports";

        public static string replicaSettingsPath = @"\Replica_Settings.xml";

        public static string wfAdminSettingsGlobalPath = @"\GpoWFAdminSettings.xml";

        public static string wfRequestsGlobalPath = @"\GpoWFRequests.xml";

        public static string wfScheduleReqGlobalPath = @"\GpoWFScheduleRequests.xml";

        public static string wfConfigGlobalPath = @"\GpoWFConfig.xml";

        public static string helpFilePath = AppDomain.CurrentDomain.BaseDirectory + "\\GPOManager_helpguide_3.0.0.1.pdf";

        /// <summary>
        /// Unlike scriptsPath below, no backslash is added here, so this path relies on
        /// BaseDirectory ending with a separator.
        /// </summary>
        public static string PowershellScriptPath = AppDomain.CurrentDomain.BaseDirectory + @"GPWmiFilter.psm1";

        public static string scriptsPath = AppDomain.CurrentDomain.BaseDirectory + @"\Scripts";

        public static string ReportsFolderName = @"\Reports";

        public static string BackupsFolderName = @"\Backups";

        /// <summary>
        /// localAppSettingsXml writes the same folder out again instead of using this field, so
        /// changing this folder does not move that file.
        /// </summary>
        public static string localPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\CionGPO";

        /// <summary>
        /// The enum member is turned into text, so the value is "\_Template"; renaming the member
        /// renames the folder.
        /// </summary>
        public static string globalPathTemplates = @"\" + commons._Template;

        /// <summary>
        /// The value builds to "\_Template\manifest.xml", which is the templates folder above plus
        /// the file name.
        /// </summary>
        public static string globalPathTemplatesXML = @"\" + commons._Template + @"\manifest.xml";

        public static List<string> lstGpoStatus = new List<string>(){"All Settings disabled", "User Configuration Settings disabled", "Enabled", "Computer Configuration Settings disabled"};

        public static string localAppSettingsXml = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\CionGPO\GPO_APP_SETTINGS_LOCAL.xml";

        public static List<string> Gpo_Schedule_BackupFreq = new List<string>() { "Daily","Weekly","Monthly"};

        /// <summary>
        /// The index of each entry equals its number: index 0 is "00" and index 24 is "24".
        /// </summary>
        public static List<string> Gpo_Schedule_Backup_Hrs = new List<string>() { "00","01", "02", "03", "04", "05","06", "07", "08", "09", "10" ,"11", "12", "13", "14", "15","16", "17", "18", "19", "20","21","22","23","24"};

        /// <summary>
        /// Each entry is five times its index: index 3 is "15" and index 12 is "60".
        /// </summary>
        public static List<string> Gpo_Schedule_Backup_Mins = new List<string>() { "00","05", "10", "15", "20","25","30", "35", "40", "45", "50","55", "60" };

        #region ContextMenu Actions ListDropdown
        /// <summary>
        /// This list and ContextMenuListRestoreFrmBkp differ only in their first item;
        /// ContextMenuListRestoreBkp has no "Compare With Live".
        /// </summary>
        public static List<string> ContextMenuListImport = new List<string>() { "Import", "View", "Compare With Live", "Delete" };
        public static List<string> ContextMenuListRestoreFrmBkp = new List<string>() { "Restore", "View", "Compare With Live", "Delete" };
        public static List<string> ContextMenuListRestoreBkp = new List<string>() { "Restore", "View", "Delete" };
        /// <summary>
        /// Indexing this dictionary with any action that has no entry, such as Lock, throws
        /// KeyNotFoundException. The texts match the ItemText of items in the "General" list of
        /// ContextMenuItems.
        /// </summary>
        public static Dictionary<ContextMenuItemAction, string> ContextMenuItemActionOthers = new Dictionary<ContextMenuItemAction, string>()
        {{ContextMenuItemAction.Default, ""},{ContextMenuItemAction.WMIFILTER , "WMI Filters"},{ContextMenuItemAction.SECURITYFILTER , "Security Filters" },
        {ContextMenuItemAction.SHOWHISTORY , "Show History" },{ContextMenuItemAction.ADDCOMMENTS , "Add Comments" }
        };
        public static Dictionary<ContextMenuItemAction, string> ContextMenuItemActionGrid = new Dictionary<ContextMenuItemAction, string>()
        {{ContextMenuItemAction.Default, ""},{ContextMenuItemAction.CREATEGPO , "Create Gpo"},{ContextMenuItemAction.CREATETEMPLATE , "Create Template" },
        {ContextMenuItemAction.TEMPLATES , "Templates" }
        };
        /// <summary>
        /// Views look up their menu by key. A key written twice in this initializer makes Add
        /// throw, which fails the type initializer, so then no member of AppConstants can be used.
        /// The lists are shared objects, so a caller that adds or removes items changes the menu
        /// for every later lookup.
        /// </summary>
        public static Dictionary<string, List<ContextMenuItem>> ContextMenuItems = new Dictionary<string, List<ContextMenuItem>>()
        {{"Main" , new List<ContextMenuItem>() {
            new ContextMenuItem() {
                // Only ItemText and ImagePath are set; any other ContextMenuItem member keeps its
                // default.
                ItemText= "Edit",ImagePath="Iamge1.jpg"},
            new ContextMenuItem() {
                ItemText="Lock",ImagePath="Iamge2.jpg"}
        }}, {"Checkout" , new List<ContextMenuItem>() {
            new ContextMenuItem() {
                // This item reads "Check In" with a space, as in ContextMenuListCheckout.
                ItemText= "Check In",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="Undo",ImagePath="image4.jpg"},
            new ContextMenuItem() {
                ItemText="Compare With Live",ImagePath="image4.jpg"}}},
        {"Available" , new List<ContextMenuItem>() {
            new ContextMenuItem() {
                // The key "Available" is spelled as commons.Available, so
                // commons.Available.ToString() finds this list.
                ItemText= "Check Out",ImagePath="Iamge2.jpg"
            }}},
        {"Lock" , new List<ContextMenuItem>() {
            new ContextMenuItem() {
                ItemText= "Unlock",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="View",ImagePath="image4.jpg"}}},
        {"Cloak" , new List<ContextMenuItem>() {
            new ContextMenuItem() {
                // The text "UnCloak" is spelled as the enum member ContextMenuItemAction.UnCloak.
                ItemText= "UnCloak",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="View",ImagePath="image4.jpg"}}},
        {"CheckedOut" , new List<ContextMenuItem>() {
            new ContextMenuItem() {
                // This list spells the item "CheckIn", while the "Checkout" entry spells it "Check
                // In"; code that matches on ItemText must use the spelling of the list it reads.
                // The key matches commons.CheckedOut.
                ItemText="CheckIn",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="Undo",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="View",ImagePath="image4.jpg"}}},
        {"Deleted" , new List<ContextMenuItem>() {
            new ContextMenuItem() {
                ItemText="Restore",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="View",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="Delete",ImagePath="image4.jpg"}
        }},
        {"Disabled" , new List<ContextMenuItem>() {
            new ContextMenuItem() {
                ItemText="Enable",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="Properties",ImagePath="Iamge2.jpg"},
 new ContextMenuItem() {
                ItemText="Delete",ImagePath="Iamge2.jpg"
            },
            new ContextMenuItem() {
                ItemText="View",ImagePath="image4.jpg"} }},
        {"Linked" , new List<ContextMenuItem>() {
            new ContextMenuItem() {
                // The key "Linked" is one of the wfRequestStatuses names.
                ItemText="Link",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="Delete",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="View",ImagePath="image4.jpg"}}},
        {"Request" , new List<ContextMenuItem>() {
            new ContextMenuItem() {
                // These two texts are the same as ContextMenuListWFReqActionsAp.
                ItemText="Approve",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="Reject",ImagePath="Iamge2.jpg"}}},
        {"Executor" , new List<ContextMenuItem>() {
            new ContextMenuItem() {
                // The executor menu has "Schedule" as well, which ContextMenuListWFReqActionsEx
                // does not have.
                ItemText="Execute",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="Reject",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="Schedule",ImagePath="Iamge2.jpg"}}},
        {"Schedule" , new List<ContextMenuItem>() {
            new ContextMenuItem() {
                ItemText="Delete Schedule",ImagePath="Iamge2.jpg"}}},
        {"View" , new List<ContextMenuItem>() {
            new ContextMenuItem() {
                ItemText="View",ImagePath="Iamge2.jpg"}}},
         {"Compare" , new List<ContextMenuItem>() {
            new ContextMenuItem() {
                ItemText="Compare With Live",ImagePath="Iamge2.jpg"}}},
        {"ORPHANED" , new List<ContextMenuItem>() {
            new ContextMenuItem() {
                ItemText="Delete Orphan GPO",ImagePath="Iamge2.jpg"}}},
        {"Duplicate" , new List<ContextMenuItem>() {
            new ContextMenuItem() {
                ItemText="Rename" ,ImagePath="Iamge2.jpg"},
            new ContextMenuItem(){
                ItemText="Delete",ImagePath="Iamge2.jpg"},
            new ContextMenuItem(){
                ItemText="View",ImagePath="Iamge2.jpg"},
            new ContextMenuItem(){
                ItemText="Properties",ImagePath="Iamge2.jpg"}}},
        {"NoSecurityFilter" , new List<ContextMenuItem>() {
             new ContextMenuItem() {
                ItemText= "Permissions",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText= "Security Filters",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="WMI Filters",ImagePath="Iamge2.jpg"},
            new ContextMenuItem(){
                ItemText="Delete",ImagePath="Iamge2.jpg"},
            new ContextMenuItem(){
                ItemText="View",ImagePath="Iamge2.jpg"},
            new ContextMenuItem(){
                ItemText="Properties",ImagePath="Iamge2.jpg"}}},
        {"General" , new List<ContextMenuItem>() {
             new ContextMenuItem() {
                // "General" has 18 items. The six items Link, WMI Filters, Security Filters,
                // Permissions, Lock and Cloak are not in "GeneralUser", whose list has 12.
                ItemText="Edit",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="Link",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="Import",ImagePath="image4.jpg"},
             new ContextMenuItem() {
                ItemText="Export",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="BackUp",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="Restore From Backup",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="WMI Filters",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="Security Filters",ImagePath="Iamge2.jpg"},
             new ContextMenuItem() {
                ItemText="Permissions",ImagePath="Iamge2.jpg"},
             new ContextMenuItem() {
                ItemText="Lock",ImagePath="Iamge2.jpg"},
             new ContextMenuItem() {
                ItemText="Cloak",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="Show History",ImagePath="Iamge2.jpg"},
            new ContextMenuItem(){
                ItemText="Add Comments",ImagePath="Iamge2.jpg"},
            new ContextMenuItem(){
                ItemText="Copy" ,ImagePath="Iamge2.jpg"},
            new ContextMenuItem(){
                ItemText="Rename" ,ImagePath="Iamge2.jpg"},
            new ContextMenuItem(){
                ItemText="Delete",ImagePath="Iamge2.jpg"},
            new ContextMenuItem(){
                ItemText="View",ImagePath="Iamge2.jpg"},
            new ContextMenuItem(){
                ItemText="Properties",ImagePath="Iamge2.jpg"}}},
        {"GeneralUser" , new List<ContextMenuItem>() {
             new ContextMenuItem() {
                // Export comes after Restore From Backup here but before BackUp in "General", so
                // the two menus can't be matched up by index.
                ItemText="Edit",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="Import",ImagePath="image4.jpg"},
            new ContextMenuItem() {
                ItemText="BackUp",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="Restore From Backup",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="Export",ImagePath="Iamge2.jpg"},
            new ContextMenuItem() {
                ItemText="Show History",ImagePath="Iamge2.jpg"},
            new ContextMenuItem(){
                ItemText="Add Comments",ImagePath="Iamge2.jpg"},
            new ContextMenuItem(){
                ItemText="Copy" ,ImagePath="Iamge2.jpg"},
            new ContextMenuItem(){
                ItemText="Rename" ,ImagePath="Iamge2.jpg"},
            new ContextMenuItem(){
                ItemText="Delete",ImagePath="Iamge2.jpg"},
            new ContextMenuItem(){
                ItemText="View",ImagePath="Iamge2.jpg"},
            new ContextMenuItem(){
                ItemText="Properties",ImagePath="Iamge2.jpg"}}}
        };

        /// <summary>
        /// Unlike the "General" entry in ContextMenuItems, this list has Refresh and does not have
        /// Export or Restore From Backup.
        /// </summary>
        public static List<string> ContextMenuListGeneral = new List<string>(){ "Edit", "Link", "Import", "BackUp", "WMI Filters", "Security Filters","Lock", "Cloak",
           "Show History", "Add Comments", "Copy","Rename", "Delete", "Refresh","View","Properties"};

        /// <summary>
        /// The three texts match the "Checkout" entry of ContextMenuItems.
        /// </summary>
        public static List<string> ContextMenuListCheckout = new List<string>() { "Check In", "Undo", "Compare With Live" };
        public static List<string> ContextMenuListAvailable = new List<string>() { "Check Out" };
        public static List<string> ContextMenuListLocked = new List<string>() { "Unlock" };
        public static List<string> ContextMenuListDISABLEDGPOS = new List<string>() { "Properties" };
        public static List<string> ContextMenuListLinkGpo = new List<string>() { "Link"};
        public static List<string> ContextMenuListScheduleBkps = new List<string>() { "Delete Schedule" };
        public static List<string> ContextMenuListTemplates = new List<string>() { "Edit", "View", "Delete" };
        /// <summary>
        /// Items here are written as display text, with "Create GPO" in capitals, and are separate
        /// from the ContextMenuItemActionGrid texts.
        /// </summary>
        public static List<string> ContextMenuListGrid = new List<string>() { "Create GPO", "Paste", "Refresh", "Backup All GPOs", "Save All GPO Reports" };
        /// <summary>
        /// This uses "Remove" where the "Deleted" view in ContextMenuItems uses "Delete".
        /// </summary>
        public static List<string> ContextMenuListRestoreDeleted = new List<string>() { "Restore", "View Report", "Remove" };

        #endregion

        /// <summary>
        /// These texts are the values of workFlowReqTypes in the same order.
        /// </summary>
        public static List<string> ddlWorkFlowActions = new List<string>() { "Create", "Modify", "Delete" };

        public static List<string> ContextMenuListWFReqActionsAp = new List<string>() { "Approve", "Reject" };

        /// <summary>
        /// The text "Reject" appears in both the approver and executor lists.
        /// </summary>
        public static List<string> ContextMenuListWFReqActionsEx = new List<string>() { "Execute", "Reject" };

        /// <summary>
        /// This is another fragment with a leading backslash, meant to be concatenated onto a root
        /// folder.
        /// </summary>
        public static string delStoreLocPath = @"\Del";

        /// <summary>
        /// MenuStripOthers holds these same entries without LINKEDGPOS and UNLINKEDGPOS: 9 entries
        /// against 11.
        /// </summary>
        public static Dictionary<string, string> ScopeNodesTypes = new Dictionary<string, string>() 
        {{"LOCKED", "Locked"}, {"CHECKEDOUTGPOS", "Checked Out GPOs"} ,{"CHECKEDOUTBYME", "Checked Out by Me"},{"LINKEDGPOS", "Linked GPOs"},{"UNLINKEDGPOS", "Unlinked GPOs"},
            {"DISABLEDGPOS", "Disabled GPOs"},{"DELETEDGPOS", "Deleted GPOs"},{"SCHEDULEBKPS", "Scheduled Backups"},{"DUPLICATEGPOS", "Duplicate Name GPOs"},
            {"NOSECURITYFILTERING", "GPOs Without Apply Permission"},{"ORPHANEDGPOS", "Orphaned GPOs in Domain SYSVOL"}
        };

        /// <summary>
        /// There are 18 entries. Null, the five link and setting filter members, FormFilteredGPO
        /// and FormSitePolicy have none. The texts repeat the values of ScopeNodesTypes and
        /// ScopeNodesWorkFlow, so a changed title must be changed in each place.
        /// </summary>
        public static Dictionary<FormType, string> ScopeNodesTypesALL = new Dictionary<FormType, string>()
        {{FormType.LockForm , "Locked"},{FormType.CheckOutForm, "Checked Out GPOs"},{FormType.CheckOutByMe, "Checked Out by Me"},
        {FormType.LinkForm, "Linked GPOs"},{FormType.UNLinkForm, "Unlinked GPOs"},{FormType.DisableForm, "Disabled GPOs"},{FormType.DeleteForm, "Deleted GPOs"},
        {FormType.ScheduledBackups, "Scheduled Backups"},{FormType.RequestCreate, "Requests to Create GPO"},{FormType.RequestModify, "Requests to Modify GPO"},
        {FormType.RequestDelete, "Requests to Delete GPO"},{FormType.ScheduleGPO, "Scheduled GPO"},{FormType.MyRequests, "My Requests"},
        {FormType.CloakForm, "Cloaked (Hide)"},{FormType.MainForm, "GPO Manager"},{FormType.DupicateForm, "Duplicate Name GPOs"},
        {FormType.NoSecurityFiltering, "GPOs Without Apply Permission"},{FormType.ORPANEDGPOS, "Orphaned GPOs in Domain SYSVOL"}
        };

        /// <summary>
        /// Each value is the title that ScopeNodesTypesALL gives to RequestCreate, RequestModify,
        /// RequestDelete and ScheduleGPO.
        /// </summary>
        public static Dictionary<string, string> ScopeNodesWorkFlow = new Dictionary<string, string>() 
        {{"CREATEGPOREQUESTS", "Requests to Create GPO"}, {"MODIFYGPOREQUESTS", "Requests to Modify GPO"}, {"DELETEGPOREQUESTS", "Requests to Delete GPO"}, {"SCHEDULEGPOREQUESTS", "Scheduled GPO"}
        };

        /// <summary>
        /// Maps request table names to the short action text; the values are the same as
        /// ddlWorkFlowActions.
        /// </summary>
        public static Dictionary<string, string> workFlowReqTypes = new Dictionary<string, string>() 
        {{"GPO_CREATE_REQUESTS", "Create"}, {"GPO_MODIFY_REQUESTS", "Modify"}, {"GPO_DELETE_REQUESTS", "Delete"}
        };

        public static Dictionary<string, string> replicationList = new Dictionary<string, string>() 
        {{"CREATEGPO", "Replicate Newly Created GPO"}, {"MODIFYGPO", "Replicate GPO Modifications"}, {"DELETEGPO", "Replicate All Deleted GPOs"}
        };

        /// <summary>
        /// "SELECT" comes first so that a list bound to this dictionary can show a choose-one
        /// entry; the other keys are code names and the values are what the user sees.
        /// </summary>
        public static Dictionary<string, string> lstDelegate = new Dictionary<string, string>() 
        {
            {"SELECT", "Select"},{"permSOMGPOCreate", "GPO Create"},{"permSOMWMICreate", "WMI Create"},{"permSOMWMIFullControl", "WMI Full Control"},
            {"permSOMLogging", "SOM Logging"},{"permSOMPlanning", "SOM Planning"},{"permSOMLink", "SOM Link"}
        };

        public static Dictionary<string, string> lstGPOPermissions = new Dictionary<string, string>() 
        {
            {"SELECT", "Select"},{"permGPOApply", "Apply"},{"permGPORead", "Read"},{"permGPOEdit", "Edit Settings"},{"permGPOEditSecurityAndDelete", "Edit Settings,Delete,Modify Security"}
        };

        /// <summary>
        /// This equals lstGPOPermissions with one more entry, permGPOCustom.
        /// </summary>
        public static Dictionary<string, string> lstAllGPOPermissions = new Dictionary<string, string>() 
        {
            {"SELECT", "Select"},{"permGPOApply", "Apply"},{"permGPORead", "Read"},{"permGPOEdit", "Edit Settings"},{"permGPOEditSecurityAndDelete", "Edit Settings,Delete,Modify Security"},{"permGPOCustom", "Custom"}
        };

        public static List<string> MenuStripWFAdmin = new List<string>() { "Connect", "Replication", "Configure WorkFlow" };

        /// <summary>
        /// The user menu is the first item of MenuStripWFAdmin alone.
        /// </summary>
        public static List<string> MenuStripWFUser = new List<string>() { "Connect" };

        public static Dictionary<string, string> MenuStripOthers = new Dictionary<string, string>() 
        {{"LOCKED", "Locked"}, {"CHECKEDOUTGPOS", "Checked Out GPOs"} ,{"CHECKEDOUTBYME", "Checked Out by Me"},
            {"DISABLEDGPOS", "Disabled GPOs"},{"DELETEDGPOS", "Deleted GPOs"},{"SCHEDULEBKPS", "Scheduled Backups"},{"DUPLICATEGPOS", "Duplicate Name GPOs"},
            {"NOSECURITYFILTERING", "GPOs Without Apply Permission"},{"ORPHANEDGPOS", "Orphaned GPOs in Domain SYSVOL"}
        };

        /// <summary>
        /// This text goes with the ContextMenuItemAction.DeleteRequest member, which has no entry
        /// in either action dictionary.
        /// </summary>
        public static string delRequest = "Delete Request";

        /// <summary>
        /// Four names, one for each kind of migration table entry that the list holds.
        /// </summary>
        public static List<string> lstMigrationTableNames = new List<string>() { "GPOLink", "OU", "GPO", "WMIFilter" };
        #endregion
    }
}
