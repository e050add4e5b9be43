/*
 * Builds empty DataTable and DataSet shapes whose table and column names are the keys other code
 * uses when filling rows, filtering with Select, and reading or writing XML. Every call creates a
 * new instance, so callers do not share rows through these methods. Columns given only by name are
 * string columns; only those paired with a type are DateTime, bool or int. Several tables set
 * AutoIncrement on an Id column, which makes it an auto-numbered integer. A renamed column here
 * must still match the code that reads it, such as GetChangeSet's BACKUP_ID filter.
 */
using System;
using System.Data;
using System.Management;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin.Common;
namespace SoldeVik.GPOAdmin.BEL
{
    public class Table_Schemas
    {

        /// <summary>
        /// Shape of the full GPO list. Created On and Last Modified On are DateTime, so they sort
        /// and compare by date; the other six columns, Locked and Cloaked included, hold text. The
        /// table has no TableName, and DataTable.WriteXml requires one, so a name must be set
        /// before writing this table alone.
        /// </summary>
        public static DataTable getShowAllGPO_Schema()
        {
            DataTable dtShowGpos = new DataTable()
            {
                Columns = { "GPO_ID","GPO Name","Status","Locked","Cloaked",
                    { "Created On", typeof(DateTime)}, 
                    { "Last Modified On", typeof(DateTime)},"PATH" 
                }
            };
            return dtShowGpos;
            
        }
        /// <summary>
        /// All ten columns are text, so a value such as PRIMARY is stored and compared as a string.
        /// </summary>
        public static DataTable ConnectionSettings()
        {
            var tblConnSettings = new DataTable("Connection_Settings")
            {
                Columns = { "PRIMARY" ,"DOMAIN", "USERNAME", "PASSWORD", "NETWORKPATH", "ENTRYPATH", "BACKUPPATH", "AUDITPATH", "DN", "COMMENTS" }
            };
            return tblConnSettings;
        }

        /// <summary>
        /// A single text column; the table name Validation_Settings is the element name XML written
        /// from it uses.
        /// </summary>
        public static DataTable ValidationSettings()
        {
            var tblValidationsettings = new DataTable("Validation_Settings")
            {
                Columns = { "DOMAINADDTYPE" }
            };
            return tblValidationsettings;
        }

        /// <summary>
        /// IsSelected and IsAvailable are bool, while IsPrimary is a text column, so code reading
        /// it gets a string, not a bool, and a filter on it must compare text.
        /// </summary>
        public static DataTable DomainContollers()
        {
            var tblDCSettings = new DataTable("Domain_Controllers")
            {
                Columns = { "DOMAIN", "DCName", "DN", "IsPrimary",
                    { "IsSelected", typeof(bool) }, 
                    { "IsAvailable", typeof(bool) }
                }
            };
            return tblDCSettings;
        }

        /// <summary>
        /// Force_Replicate is an int and CREATEGPO, DELETEGPO and MODIFYGPO are bool; LUB and LUD
        /// hold text.
        /// </summary>
        public static DataTable ReplicaSettings()
        {
            var tblReplicaSettings = new DataTable("Replication_Settings")
            {
                Columns = { {"Force_Replicate", typeof(int)},
                    { "CREATEGPO", typeof(bool) }, 
                    { "DELETEGPO", typeof(bool) }, { "MODIFYGPO", typeof(bool) },
                     "LUB", "LUD" 
                }
            };
            return tblReplicaSettings;
        }
        /// <summary>
        /// One-table layout for per-GPO settings with six text columns; the string overload below
        /// splits the same data into separate lock and status tables.
        /// </summary>
        public static DataTable GPO_APP_SETTINGS()
        {
            var tblGPOAppSettings = new DataTable("GPO_APP_SETTINGS")
            {
                Columns = { "GPO_ID", "Gpo Name", "Locked", "Status", "CopyGUID", "ENTRYPATH" }
            };
            return tblGPOAppSettings;
        }

        /// <summary>
        /// Returns a DataSet of two tables rather than one table. Both share GPO_ID, Gpo Name,
        /// Status, CopyGUID and ENTRYPATH; the lock table adds Locked and LockedBy, and the status
        /// table adds StatusChangedBy.
        /// </summary>
        public static DataSet GPO_APP_SETTINGS(string code)
        {
            DataSet Gponewsettings = new DataSet();
            DataTable tblLockGPOSettings = new DataTable();
            tblLockGPOSettings.TableName = "GPO_LOCK_SETTINGS";
            tblLockGPOSettings.Columns.Add("GPO_ID");
            tblLockGPOSettings.Columns.Add("Gpo Name");
            tblLockGPOSettings.Columns.Add("Locked");
            tblLockGPOSettings.Columns.Add("LockedBy");
            tblLockGPOSettings.Columns.Add("Status");
            tblLockGPOSettings.Columns.Add("CopyGUID");
            tblLockGPOSettings.Columns.Add("ENTRYPATH");
            // The two tables need distinct TableNames, since a DataSet throws on a second table
            // with the same name.
            Gponewsettings.Tables.Add(tblLockGPOSettings);
            DataTable tblStatusGPOSettings = new DataTable();
            tblStatusGPOSettings.TableName = "GPO_STATUS_SETTINGS";
            tblStatusGPOSettings.Columns.Add("GPO_ID");
            tblStatusGPOSettings.Columns.Add("Gpo Name");
            tblStatusGPOSettings.Columns.Add("Status");
            tblStatusGPOSettings.Columns.Add("StatusChangedBy");
            tblStatusGPOSettings.Columns.Add("CopyGUID");
            tblStatusGPOSettings.Columns.Add("ENTRYPATH");
            Gponewsettings.Tables.Add(tblStatusGPOSettings);
            return Gponewsettings;
        }
        public static DataTable GPO_CLOAK_SETTINGS()
        {
            var tblCloakSettings = new DataTable("GPO_CLOAK_SETTINGS")
            {
                Columns = { "GPO_ID", "Gpo Name", "Cloaked", "CloakedBy" }
            };
            return tblCloakSettings;
        }

        /// <summary>
        /// All nine columns are text, including CREATED, MODIFIED and the two version columns, so
        /// they sort and compare as strings.
        /// </summary>
        public static DataTable GPO_PROPERTIES()
        {
            var tblGPOProperties = new DataTable("GPO_PROPERTIES")
            {
                Columns = { "DOMAIN", "OWNER", "CREATED", "MODIFIED", "USERVERSION", "COMPUTERVERSION", "UNIQUEID", "GPOSTATUS", "COMMENTS" }
            };
            return tblGPOProperties;
        }
        /// <summary>
        /// Date, Hours and Minutes are separate text columns, not one DateTime value.
        /// </summary>
        public static DataTable GPO_APP_SETTINGS_LOCAL()
        {
            var tblLocalGPOAppSettings = new DataTable("GPO_APP_SETTINGS_LOCAL");
            tblLocalGPOAppSettings.Columns.Add("ID");
            tblLocalGPOAppSettings.Columns.Add("GPO_ID");
            tblLocalGPOAppSettings.Columns.Add("Gpo Name");
            tblLocalGPOAppSettings.Columns.Add("Path");
            tblLocalGPOAppSettings.Columns.Add("Frequency");
            tblLocalGPOAppSettings.Columns.Add("Date");
            tblLocalGPOAppSettings.Columns.Add("Hours");
            tblLocalGPOAppSettings.Columns.Add("Minutes");
            tblLocalGPOAppSettings.Columns.Add("Comments");
            tblLocalGPOAppSettings.Columns.Add("Status");
            // Setting AutoIncrement on this string column converts it to Int32 with seed 0 and
            // step 1, so three rows added to a fresh table get IDs 0, 1 and 2.
            tblLocalGPOAppSettings.Columns["ID"].AutoIncrement = true;
            return tblLocalGPOAppSettings;
        }
        /// <summary>
        /// Date and Time are kept as two separate text columns.
        /// </summary>
        public static DataTable GPO_DEPLOYMENT_SCHEDULE()
        {
            var depSchedule = new DataTable("GPO_DEPLOYMENT_SCHEDULE");
            depSchedule.Columns.Add("ID");
            depSchedule.Columns.Add("WFID");
            depSchedule.Columns.Add("GPOID");
            depSchedule.Columns.Add("COPYID");
            depSchedule.Columns.Add("GPONAME");
            depSchedule.Columns.Add("Path");
            depSchedule.Columns.Add("Date");
            depSchedule.Columns.Add("Time");
            depSchedule.Columns.Add("Comments");
            depSchedule.Columns.Add("Status");
            // Same numbering as GPO_APP_SETTINGS_LOCAL: ID becomes an Int32 counting up from 0.
            depSchedule.Columns["ID"].AutoIncrement = true;
            return depSchedule;
        }

        public static DataTable GPO_GENERAL_INFO()
        {
            DataTable gpo_general_info = new DataTable()
            {
                TableName = "GPO_GENERAL_INFO",
                Columns = { "Unique Id","Owner", "Status", "Domain", "Comment" }
            };
            return gpo_general_info;
        }

        /// <summary>
        /// Adds GpoId and Gpo Name to each link row, so one table can hold the links of several
        /// GPOs; GPO_LINKS has neither column.
        /// </summary>
        public static DataTable GPO_LINKS_COLLECTION()
        {
            DataTable tblLinks = new DataTable()
            {
                TableName = "GPO_LINKS_COLLECTION",
                Columns = { "GpoId","Gpo Name","OUPath", "Container", "Enabled", "Enforced" }
            };
            return tblLinks;
        }

        /// <summary>
        /// Enforced and Enabled are text here, as in GPO_LINKS_COLLECTION.
        /// </summary>
        public static DataTable GPO_LINKS()
        {
            DataTable tblLinks = new DataTable()
            {
                TableName = "GPO_LINKS",
                Columns = { "Location", "Enforced", "Enabled", "Path" }
            };
            return tblLinks;
        }

        /// <summary>
        /// This overload ignores code and drops the Status and Cloaked columns. It also spells the
        /// name column "Gpo Name", not "GPO Name", so the two layouts do not share that key.
        /// </summary>
        public static DataTable getShowAllGPO_Schema(string code)
        {
            DataTable dtShowGpos = new DataTable()
            {
                Columns = { "GPO_ID","Gpo Name",
                    { "Created On", typeof(DateTime)}, 
                    { "Last Modified On", typeof(DateTime)},"Locked","PATH" 
                }
            };
            return dtShowGpos;
        }

        /// <summary>
        /// Only Created Date is typed (DateTime); the other four columns hold text.
        /// </summary>
        public static DataTable getWF_Admins()
        {
            var dtWFAdmins = new DataTable("GPO_WF_ADMINS");
            dtWFAdmins.Columns.Add("UserName");
            dtWFAdmins.Columns.Add("Domain Name");
            dtWFAdmins.Columns.Add("User Path");
            dtWFAdmins.Columns.Add("Created By");
            dtWFAdmins.Columns.Add("Created Date", typeof(DateTime));
            return dtWFAdmins;
        }



        /// <summary>
        /// Returns a DataSet with create, modify and delete request tables. Each Id column numbers
        /// on its own from 0, so the first row of one table gets 0 even when the other tables
        /// already hold rows.
        /// </summary>
        public static DataSet getWF_GPORequests()
        {
            DataSet dsRequests = new DataSet();
            //Create Request Table
            var tblWF_Create_requests = new DataTable("GPO_CREATE_REQUESTS");
            tblWF_Create_requests.Columns.Add("Id");
            tblWF_Create_requests.Columns.Add("Gpo Name");
            tblWF_Create_requests.Columns.Add("Templates Name");
            tblWF_Create_requests.Columns.Add("Templates ID");
            tblWF_Create_requests.Columns.Add("Comments");
            tblWF_Create_requests.Columns.Add("Gpo Status");
            tblWF_Create_requests.Columns.Add("Gpo Status ID");
            tblWF_Create_requests.Columns.Add("RequestStatus");
            tblWF_Create_requests.Columns.Add("WmiFilter");
            tblWF_Create_requests.Columns.Add("RequestedBy");
            tblWF_Create_requests.Columns.Add("RequestedDate", typeof(DateTime));
            tblWF_Create_requests.Columns.Add("ModifiedBy");
            tblWF_Create_requests.Columns.Add("ModifiedDate", typeof(DateTime));
            // Scheduled, Date and Time are text; only RequestedDate and ModifiedDate are DateTime,
            // and the modify and delete tables follow the same pattern.
            tblWF_Create_requests.Columns.Add("Scheduled");
            tblWF_Create_requests.Columns.Add("Date");
            tblWF_Create_requests.Columns.Add("Time");
            tblWF_Create_requests.Columns["Id"].AutoIncrement = true;
            dsRequests.Tables.Add(tblWF_Create_requests);

            // Modify requests identify the GPO by GPO_ID and COPY_ID, in place of the create
            // table's template, status and WMI filter columns.
            var tblWF_Modify_requests = new DataTable("GPO_MODIFY_REQUESTS");
            tblWF_Modify_requests.Columns.Add("Id");
            tblWF_Modify_requests.Columns.Add("GPO_ID");
            tblWF_Modify_requests.Columns.Add("COPY_ID");
            tblWF_Modify_requests.Columns.Add("Gpo Name");
            tblWF_Modify_requests.Columns.Add("RequestStatus");
            tblWF_Modify_requests.Columns.Add("RequestedBy");
            tblWF_Modify_requests.Columns.Add("Comments");
            tblWF_Modify_requests.Columns.Add("RequestedDate", typeof(DateTime));
            tblWF_Modify_requests.Columns.Add("ModifiedBy");
            tblWF_Modify_requests.Columns.Add("ModifiedDate", typeof(DateTime));
            tblWF_Modify_requests.Columns.Add("Scheduled");
            tblWF_Modify_requests.Columns.Add("Date");
            tblWF_Modify_requests.Columns.Add("Time");
            tblWF_Modify_requests.Columns["Id"].AutoIncrement = true;
            dsRequests.Tables.Add(tblWF_Modify_requests);

            //Delete Request Table
            var tblWF_Delete_requests = new DataTable("GPO_DELETE_REQUESTS");
            tblWF_Delete_requests.Columns.Add("Id");
            tblWF_Delete_requests.Columns.Add("GPO_ID");
            tblWF_Delete_requests.Columns.Add("Gpo Name");
            tblWF_Delete_requests.Columns.Add("RequestStatus");
            tblWF_Delete_requests.Columns.Add("RequestedBy");
            tblWF_Delete_requests.Columns.Add("Comments");
            tblWF_Delete_requests.Columns.Add("RequestedDate", typeof(DateTime));
            tblWF_Delete_requests.Columns.Add("ModifiedBy");
            tblWF_Delete_requests.Columns.Add("ModifiedDate", typeof(DateTime));
            tblWF_Delete_requests.Columns.Add("Scheduled");
            tblWF_Delete_requests.Columns.Add("Date");
            tblWF_Delete_requests.Columns.Add("Time");
            tblWF_Delete_requests.Columns["Id"].AutoIncrement = true;
            dsRequests.Tables.Add(tblWF_Delete_requests);
            return dsRequests;
        }

        /// <summary>
        /// Column names here use spaces (Created Date, Modified By), while the request tables use
        /// RequestedDate and ModifiedBy, so the two layouts do not share those keys.
        /// </summary>
        public static DataTable getMYWFRequests()
        {
            DataTable dtMYRequests = new DataTable("GPO__MY_WF_REQUESTS")
            {
                Columns = { "Id", "Gpo Name", "Request Type", "RequestStatus", "Comments", { "Created Date", typeof(DateTime) }, "Modified By", { "Modified Date", typeof(DateTime) } }
            };
            return dtMYRequests;
        }

        /// <summary>
        /// Combines the columns of the create and modify request tables in one flat layout, with
        /// Request Type telling which kind each row is. Schedule Date and Schedule Time hold text.
        /// </summary>
        public static DataTable getScheduleRequests()
        {
            DataTable dtScheduleRequests = new DataTable("GPO__SCHEDULE_REQUESTS")
            {
                Columns = { "Id", "Gpo Name", "Request Type", "RequestStatus", 
                                    "Requested By", "Templates ID", "Gpo Status ID", 
                                    "Templates Name","WmiFilter", "Comments", 
                                    { "Created Date", typeof(DateTime) }, "Modified By", 
                                    { "Modified Date", typeof(DateTime) }, "Schedule Date", "Schedule Time",
                                    "GPO_ID","COPY_ID"
                          }
            };
            return dtScheduleRequests;
        }

        /// <summary>
        /// EXECUTOR, WFEnabled and Notifications are text; only Modified Date is typed.
        /// </summary>
        public static DataTable getWFConfig()
        {
            DataTable dtWFConfig = new DataTable("GPO__MY_WF_CONFIG")
            {
                Columns = { "EXECUTOR", "WFEnabled", "Notifications", "Modified By", { "Modified Date", typeof(DateTime) } }
            };
            return dtWFConfig;
        }

       

        public static DataTable adObjects()
        {
            DataTable objADObjects = new DataTable()
            {
                TableName = "AD_OBJECTS",
                Columns = { "Name", "PATH", "DN", "TYPE" }
            };
            return objADObjects;
        }

        public static DataTable SYSVOLORPHANEDGPOS()
        {
            DataTable orphanedGPOs = new DataTable()
            {
                TableName = "SYSVOL_ORPHANED_GPOS",
                Columns = { "ID", "PATH" }
            };
            return orphanedGPOs;
        }
        /// <summary>
        /// GPOPermissions and GPODelegation have the same three columns, with INHERITED as bool,
        /// and differ only in table name.
        /// </summary>
        public static DataTable GPOPermissions()
        {
            DataTable dt = new DataTable()
            {
                TableName = "GPO_PERMISSIONS",
                Columns = { "NAME","PERMISSION",{"INHERITED",typeof(bool)} }
            };
            return dt;
        }
        public static DataTable GPODelegation()
        {
            DataTable dt = new DataTable()
            {
                TableName = "GPO_DELEGATION",
                Columns = { "NAME", "PERMISSION", { "INHERITED", typeof(bool) } }
            };
            return dt;
        }

        /// <summary>
        /// PORTNO and SSL are text columns, so a number or flag has to be parsed from them by
        /// whatever reads the row.
        /// </summary>
        public static DataTable SMTP_SERVER_SETTINGS()
        {
            DataTable dt = new DataTable()
            {
                TableName = "SMTP_SERVER_SETTINGS",
                Columns = { "SERVERIP", "FROM_ADDRESS", "SMTPAuthentication", "SMTPUserName", "SMTPPassword", "PORTNO", "SSL" }
            };
            return dt;
        }
        /// <summary>
        /// GetChangeSet filters this table on BACKUP_ID and reads CHANGE_SUMMARY and CHANGED_BY
        /// from the first match, so renaming those columns empties the audit columns of the audited
        /// backup listing.
        /// </summary>
        public static DataTable GPO_CHANGES_AUDIT()
        {
            DataTable dt = new DataTable()
            {
                TableName = "GPO_CHANGES_AUDIT",
                Columns={ "GPO_ID", "BACKUP_ID", "DESCRIPTION","CHANGE_SUMMARY","CHANGED_BY" }
            };
            return dt;
        }
        /// <summary>
        /// The table is named GPOSTATUS, not after the method, and its id column is spelled Gpo_ID,
        /// unlike the GPO_ID used elsewhere.
        /// </summary>
        public static DataTable GPO_STATUS_LIST()
        {
            DataTable dt = new DataTable()
            {
                TableName = "GPOSTATUS",
                Columns = { "Gpo_ID", "DisplayName", "Status" }
            };
            return dt;
        }
    }
}
