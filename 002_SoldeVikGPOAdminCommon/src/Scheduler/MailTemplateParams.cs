/*
 * Builds the placeholder table for a named mail template and holds that template's subject and
 * body. The constructor uses reflection to seed one empty entry per public field of Keys. It then
 * looks up the matching TEMPLATE_NAME row in the email templates XML. MailUtil.SendMail later
 * replaces each key text in the body and subject with its value.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Data;

namespace SoldeVik.GPOAdmin.Common.Scheduler
{
    public class MailTemplateParams
    {
        private Dictionary<string, string> mtParams = new Dictionary<string, string>();
        
        public MailTemplateParams()
        { }

        public MailTemplateParams(string TemplateName, AD_Domain objAdDomain)
        {
            try
            {
                Type type = typeof(MailTemplateParams.Keys);
                FieldInfo[] info = type.GetFields();
                object obj;
                foreach (FieldInfo fi in info)
                {
                    // The Keys fields are static, so GetValue takes null. Each field's value, not
                    // its name, becomes the dictionary key.
                    obj = fi.GetValue(null);
                    mtParams.Add(obj.ToString(), "");
                }

                DataTable dt = XmlHelper.ReadXml(AppConstants.EmailTemplatesPath, "");
                // Single quotes are doubled so the name fits the filter expression. If no row
                // matches, rws[0] throws and the catch leaves subject and body null.
                DataRow[] rws = dt.Select("TEMPLATE_NAME='" + (TemplateName ?? string.Empty).Replace("'", "''") + "'");

                MailTemplateSubject = rws[0]["MAIL_SUBJECT"].ToString();
                MailTemplateBody = rws[0]["MAIL_CONTENT"].ToString();
            }
            catch (Exception ex)
            {}
        }
        
        /// <summary>
        /// Only keys seeded by the constructor can be set. Unknown keys are ignored on set and read
        /// as an empty string.
        /// </summary>
        public string this[string key]
        {
            get
            {
                if (mtParams.ContainsKey(key))
                {
                    return mtParams[key];
                }
                return "";
            }
            set
            {
                if (mtParams.ContainsKey(key))
                {
                    mtParams[key] = value;
                }
            }
        }

        public Dictionary <string,string> GetParameters
        {
            get
            {
                return mtParams;
            }
        }
            
        public string MailTemplateSubject
        { get; set; }

        public string MailTemplateBody
        { get; set; }

        public static class Keys
        {
            public static readonly string USER_NAME = "USER_NAME";
            public static readonly string CREATED_BY = "CREATED_BY";
            public static readonly string GPO_NAME = "GPO_NAME";
            public static readonly string REQUEST_TYPE = "REQUEST_TYPE";
        }
    }
}
