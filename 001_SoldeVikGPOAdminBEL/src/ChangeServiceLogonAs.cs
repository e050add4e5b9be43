using System;
using System.Linq;
using SoldeVik.GPOAdmin.Common;
using System.Management;

namespace SoldeVik.GPOAdmin.BEL
{
    /// <summary>
    /// This class contains the method to change the log on credentials for the Gpo manager service.
    /// </summary>
    public class ChangeServiceLogonAs
    {
        /// <summary>
        /// This method is used to change the logon as credentials for the Gpo Manager service
        /// </summary>
        /// <param name="username">username to be set</param>
        /// <param name="pwd">password to be set</param>
        /// <param name="domainname">domain name for the user</param>
        public void setlogonas(string username,string pwd, string domainname)
        {
            try
            {
 
                if (!checkservicelogonas(username))
                {
                    if (GrantUserLogOnAsAService(domainname + "\\" + username) == true)
                    {
                        setserviceuser(domainname + "\\" + username, pwd);
                    }
                }

            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// To check the GPO manager service logon as
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
       protected bool checkservicelogonas(string username)
        {
            bool isUserExists = false;
            try
            {
                string path = "Win32_Service.Name='GPOManagerService'";
                ManagementObject oManagementObject = new ManagementObject(path);
                oManagementObject.Get();

                string startName = oManagementObject["startname"].ToString();

                // This is a substring test on the start name, so a user whose name appears inside
                // another account name is treated as already set.
                if (startName.Contains(username))
                {
                    isUserExists = true;
                }
            }
            catch(Exception ex)
            {
            }

            return isUserExists;
        }

        /// <summary>
        /// To grant user login permissions
        /// </summary>
        /// <returns></returns>
       protected bool GrantUserLogOnAsAService(string username)
        {
            bool isUserAdded = false;

            try
            {
                if (!string.IsNullOrEmpty(username))
                {
                    LsaWrapper lsaWrapper = new LsaWrapper();
                    // Without this right, the service would not be able to start under the new
                    // account.
                    lsaWrapper.SetRight(username, "SeServiceLogonRight");
                    isUserAdded = true;
                }

            }
            catch (Exception exc)
            {
                Logger.LogError.Publish(exc);
            }
            return isUserAdded;
        }
        /// <summary>
        /// To set the username and password
        /// </summary>
        /// <param name="username"></param>
        /// <param name="pwd"></param>
        protected void setserviceuser(string username, string pwd)
        {
            try
            {
                if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(pwd))
                {

                    string gposervicename = "GPOManagerService";
                    string modifystring = "Win32_Service.Name='";

                    modifystring += gposervicename;
                    modifystring += "'";

                    ManagementObject manageobj = new ManagementObject(modifystring);

                    //chanaging the logon info associated with the GPO manager service.
                    object[] methodparam = new object[11];
                    methodparam[6] = username;
                    methodparam[7] = pwd;

                    manageobj.InvokeMethod("Change", methodparam);
                    // The service is stopped and started so that it runs under the new logon.
                    manageobj.InvokeMethod("StopService", new object[0]);
                    waitForStop(gposervicename);
                    manageobj.InvokeMethod("StartService", new object[1]);
                }
            }
            catch (Exception exc)
            { Logger.LogError.Publish(exc); }
   
        }

        /// <summary>
        /// StopService returns once the stop is asked for, so a start after it first waits (up to
        /// 30 s) until the service has stopped.
        /// </summary>
        public static void waitForStop(string serviceName)
        {
            using (System.ServiceProcess.ServiceController controller = new System.ServiceProcess.ServiceController(serviceName))
                controller.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
        }
    }
}
