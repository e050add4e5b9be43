using System;
using System.Data;

namespace SoldeVik.GPOAdmin.Common
{
    /// <summary>
    /// Reads and writes the workflow settings, GpoWFConfig.xml in the domain's repository: one
    /// row of EXECUTOR, WFEnabled, Notifications, Modified By, Modified Date (the layout of
    /// Table_Schemas.getWFConfig, which Common cannot reach).
    /// </summary>
    public class WFConfig_XML
    {
        private static DataTable wfConfigSchema()
        {
            return new DataTable("GPO__MY_WF_CONFIG")
            {
                Columns = { "EXECUTOR", "WFEnabled", "Notifications", "Modified By", { "Modified Date", typeof(DateTime) } }
            };
        }

        /// <summary>
        /// An empty table when the file does not exist yet, null when it cannot be read.
        /// </summary>
        public static DataTable getWFConfigXML(AD_Domain objADDomain)
        {
            return XmlHelper.ReadXml(objADDomain.GlobalPath + AppConstants.wfConfigGlobalPath, wfConfigSchema());
        }

        /// <summary>
        /// Returns the message to show: "Saved Successfully" or the error.
        /// </summary>
        public static string setWFConfigXML(DataTable dtWFConfig, AD_Domain objADDomain)
        {
            dtWFConfig.TableName = wfConfigSchema().TableName;
            return XmlHelper.WriteXml(dtWFConfig, objADDomain.GlobalPath + AppConstants.wfConfigGlobalPath);
        }
    }
}
