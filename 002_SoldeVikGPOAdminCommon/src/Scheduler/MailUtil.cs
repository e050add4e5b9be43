/*
 * Sends scheduler mail through SMTP. IsPermittedToSendMail checks a server by mailing a test
 * message from an address to itself and reports whether Send succeeded. SendMail reads server,
 * port, sender and optional encrypted credentials from SMTPsettings.xml under the domain's
 * GlobalPath. It fills the template placeholders and sends one message addressed to all
 * recipients. Both paths log failures rather than throw them.
 */
using System;
using System.Collections.Generic;
using SoldeVik.Logger;
using System.Data;
using SoldeVik.GPOAdmin.Common;
using System.Net.Mail;

namespace SoldeVik.GPOAdmin.Common.Scheduler
{
    public class MailUtil
    {
        #region "IsPermittedToSendMail()"
        public bool IsPermittedToSendMail(string eMailId, string ipAddress, string userName, string password, int intPortNo, bool IsSecure)
        {
            bool returnvalue = false;
            try
            {
                System.Net.Mail.MailMessage MailMessageObj = new System.Net.Mail.MailMessage();
                System.Net.Mail.SmtpClient smtpObj;

                MailMessageObj.From = new MailAddress(eMailId); //From
                MailMessageObj.To.Add(eMailId); //ToAddress
                MailMessageObj.Subject = "Test Mail"; // Subject
                MailMessageObj.Body = "Test mail to check validation."; //Body

                smtpObj = new System.Net.Mail.SmtpClient(ipAddress);

                // Credentials, port and SSL are applied only when both user name and password are
                // present. Otherwise the client keeps its defaults, and intPortNo and IsSecure
                // have no effect.
                if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
                {
                    smtpObj.DeliveryMethod = SmtpDeliveryMethod.Network;
                    // The Credentials assigned next replace these defaults, so the explicit user
                    // name and password are what the client uses.
                    smtpObj.UseDefaultCredentials = true;
                    smtpObj.Credentials = new System.Net.NetworkCredential(userName, password);
                    smtpObj.Port = intPortNo;
                    smtpObj.EnableSsl = IsSecure;
                }
                using (MailMessageObj)
                using (smtpObj)
                    smtpObj.Send(MailMessageObj);
                returnvalue = true;
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
                return false;
            }
            return returnvalue;
        }

        /// <summary>
        /// The null credentials skip the branch that sets port and SSL, so the client's defaults
        /// apply.
        /// </summary>
        public bool IsPermittedToSendMail(string eMailId, string ipAddress)
        {
            return this.IsPermittedToSendMail(eMailId, ipAddress, null, null, 25, false);
        }
        #endregion "IsPermittedToSendMail()"

        public static void SendMail(List<UserMailInfo> ToAddressList, AD_Domain objAdDomain, MailTemplateParams parameters )
        {
            
            string Username = string.Empty;
            string mailpassword = string.Empty;
            string IpAddress = string.Empty;
            string FromEmailAddress = string.Empty;
            string Authentication = string.Empty;
            int intPortNo = 25; 
            bool useSsl = false;
            try
            {
                // An empty list returns before the settings file is read; a null list throws and
                // is logged.
                if (ToAddressList.Count == 0)
                {
                    return;
                }

                DataTable dt = XmlHelper.ReadXml(objAdDomain.GlobalPath + "\\SMTPsettings.xml", "");
                // Only the first row of the settings table is used; without a row, nothing is
                // sent.
                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {

                    FromEmailAddress = dt.Rows[0]["FROM_ADDRESS"].ToString();
                    IpAddress = dt.Rows[0]["SERVERIP"].ToString();

                    // Only an authentication flag of Y, in any case, decrypts the stored user name
                    // and password and reads SSL. Those values must have been written with
                    // Encryption using hashing.
                    if (dt.Rows[0]["SMTPAuthentication"].ToString().ToUpper() == "Y")
                    {
                        Authentication = "Y";
                        mailpassword = Encryption.Decrypt(dt.Rows[0]["SMTPPassword"].ToString(), true);
                        Username = Encryption.Decrypt(dt.Rows[0]["SMTPUserName"].ToString(), true);
                        useSsl = dt.Rows[0]["SSL"].ToString() == "Y";
                    }
                    // PORTNO is read in every configuration; a missing or non-numeric value throws
                    // and no mail is sent.
                    intPortNo = Int32.Parse(dt.Rows[0]["PORTNO"].ToString());


                    MailMessage MailMessageObj = new System.Net.Mail.MailMessage();


                    foreach (UserMailInfo user in ToAddressList)
                    {
                        MailMessageObj.To.Add(user.EmailID);
                    }

                    using (MailMessageObj)
                        {
                            // Replacement changes the passed MailTemplateParams itself, so a
                            // second SendMail with the same object finds the placeholders already
                            // replaced. Key texts are matched literally, e.g. GPO_NAME in the body
                            // becomes the value stored under Keys.GPO_NAME.
                            Dictionary<string, string> dict = parameters.GetParameters;
                            foreach (string strKey in dict.Keys)
                                parameters.MailTemplateBody = parameters.MailTemplateBody.Replace(strKey, dict[strKey]);

                            foreach (string strKey in dict.Keys)
                                parameters.MailTemplateSubject = parameters.MailTemplateSubject.Replace(strKey, dict[strKey]);

                            MailMessageObj.From = new MailAddress(FromEmailAddress);//From
                            MailMessageObj.Subject = parameters.MailTemplateSubject; // Subject
                            MailMessageObj.Body = parameters.MailTemplateBody; //Body

                            // Together with the five-second wait after sending, each call blocks
                            // its thread for at least seven seconds.
                            System.Threading.Thread.Sleep(2000);
                            SmtpClient smtpObj;
                            smtpObj = new System.Net.Mail.SmtpClient(IpAddress);

                            if (Authentication.ToLower() == "y")
                            {
                                smtpObj.DeliveryMethod = SmtpDeliveryMethod.Network;
                                smtpObj.UseDefaultCredentials = true;
                                smtpObj.Credentials = new System.Net.NetworkCredential(Username, mailpassword);
                                smtpObj.EnableSsl = useSsl;
                            }
                            // Unlike IsPermittedToSendMail, the port from the file is applied
                            // whether or not authentication is used.
                            smtpObj.Port = intPortNo;
                            using (smtpObj)
                                smtpObj.Send(MailMessageObj);
                            System.Threading.Thread.Sleep(5000);
                            MailMessageObj.Dispose();
                        }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

    }
}
