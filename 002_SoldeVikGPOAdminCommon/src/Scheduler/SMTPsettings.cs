/*
 * Reads and writes the SMTP settings table as SMTPsettings.xml under the domain's GlobalPath, the
 * file MailUtil.SendMail reads. Each get reads the file again, and each set writes the assigned
 * table through XmlHelper.
 */
using System.Data;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin.Common.Scheduler
{
    public class SMTPsettings
    {

        AD_Domain objAdDomain;

        public SMTPsettings(AD_Domain _objAdDomain)
        {
            objAdDomain = _objAdDomain;          
        }
        private string xmlPath
        {
            get { return objAdDomain.GlobalPath + @"\SMTPsettings.xml"; }
        }

        
        /// <summary>
        /// XML File Name.XML file.
        /// </summary>
        public DataTable SMTPsettings_Xml
        {
            get { return XmlHelper.ReadXml(objAdDomain.GlobalPath + @"\SMTPsettings.xml", ""); }
            set
            {
                XmlHelper.WriteXml(value , xmlPath );
            }
        }


    }
}
