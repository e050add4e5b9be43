using System;
using SoldeVik.Logger;
namespace SoldeVik.GPOAdmin.Common
{
    public class General
    {
        public static string buildDCPath(string domainName)
        {
            string dnsPath = "";
            int count = 0;
            try
            {
                string[] part = domainName.Split('.');
                foreach (string unit in part)
                {
                    if (count == 0)
                    {
                        dnsPath = dnsPath + "DC=" + unit;
                    }
                    else
                    {
                        dnsPath = dnsPath + ",DC=" + unit;
                    }
                    count = 1;
                }
            }
            catch (Exception) { }
            return dnsPath;
        }

        public static bool isOSHigherThanWin7()
        {
            bool isWinSever = false;
            try
            {
                OperatingSystem os = Environment.OSVersion;

                if (os.Version.Major > 6 || (os.Version.Major == 6 && os.Version.Minor >= 2))
                {
                    isWinSever = true;
                }
            }
            catch(Exception ex) { }
            return isWinSever;
        }

    }
}
