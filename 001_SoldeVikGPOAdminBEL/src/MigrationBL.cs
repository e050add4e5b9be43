/*
 * Runs group-policy migration scripts through cmd.exe under the domain account's credentials.
 * Export runs CreateXMLFromEnvironment.wsf and then, only after that finishes,
 * CreateMigrationTable.wsf. Import runs CreateEnvironmentFromXML.wsf and adds the migration table
 * when that file exists in the template folder. Both builders strip quotes from the template name,
 * append optional switches, escape cmd metacharacters once on the whole line, and then call
 * startProcess, which blocks until the script exits. startProcess rethrows its failures, and the
 * builders log them and return without throwing.
 */
using System;
using System.Diagnostics;
using System.Security;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.Logger;
using System.IO;


namespace SoldeVik.GPOAdmin.BEL
{
    public class MigrationBL
    {
        public static void createXmlEnvironment(string templateName, string templatePath, AD_Domain objAdDomain, bool ExcludePerms, bool includeGrps, bool includeUsers)
        {
            try
            {
                LogError.Publish("Step 14: Enter in Create xml environment");
                LogError.Publish("Step 15: Enter in SpecialSpacesCMDPath method");
                // From here on the cmd-ready form of the path is used for both the output file and
                // /TemplatePath.
                templatePath = General.SpecialSpacesCMDPath(templatePath);
                LogError.Publish("Step 18: After the SpecialSpacesCMDPath method");
                Process scriptProc = new Process();
                LogError.Publish("Step 19: scriptProc object");
                scriptProc.StartInfo.FileName = "cmd.exe";
                LogError.Publish("Step 20: cmd.exe");

                // Removing quotes keeps the name from opening or closing a quoted segment, which
                // would change which characters EscapeCmdMetacharacters leaves unescaped.
                templateName = StripQuotes(templateName);

                string useDomArgs = "  /Domain:" + objAdDomain.DomainName + " /dc:" + objAdDomain.DomainController + "  ";

                // With template name Base, the output argument becomes templatePath followed by
                // "\Base.xml", with the quote placed before the backslash and after .xml.
                string args = "  /C  cscript CreateXMLFromEnvironment.wsf " + templatePath + "\"\\" + templateName + ".xml\" /TemplatePath:" + templatePath + useDomArgs;

                LogError.Publish("Step 21: args" + args);

                LogError.Publish("Step 22: ExcludePerms" + ExcludePerms);
                LogError.Publish("Step 23: includeGrps" + includeGrps);
                LogError.Publish("Step 24: includeUsers" + includeUsers);

                // Each switch carries its own surrounding spaces, so any combination of the three
                // flags still yields separated arguments.
                if (ExcludePerms)
                {
                    args += " /ExcludePermissions ";
                }
                if (includeGrps)
                {
                    args += " /IncludeAllGroups ";
                }
                if (includeUsers)
                {
                    args += " /IncludeUsers ";
                }
                // Escaping runs once, after every part is joined. Running it again would put a
                // second caret before each metacharacter.
                args = EscapeCmdMetacharacters(args);
                LogError.Publish("Step 25: args" + args);

                LogError.Publish("Step 26: Before the startProcess method");
                // If this throws, the catch below is reached, so the migration table is not built
                // from an incomplete export.
                startProcess(objAdDomain, args, false);
                LogError.Publish("Step 41: after the startProcess method");
                LogError.Publish("Step 41: after the startProcess method");

                // The migration table covers all GPOs and overwrites an existing file of that name
                // in the same template folder that the import checks for.
                string argsOverload = "/C cscript CreateMigrationTable.wsf " + templatePath + "\"\\" + AppConstants.migrationTableName + "\" /Domain:" + objAdDomain.DomainName + " /AllGPOs /Overwrite ";
                argsOverload = EscapeCmdMetacharacters(argsOverload);

                LogError.Publish("Step 42: args:::  " + argsOverload);
                LogError.Publish("Step 43:  Again Before the startProcess method");
                startProcess(objAdDomain, argsOverload, false);
                LogError.Publish("Step 44: startProcess is end");

            }
            catch (Exception ex)
            {
                LogError.Publish("Step 41aa: Exception increateXmlEnvironment method: " + ex.Message);

            }
        }

        public static void createEnvironmentFromXML(string templateName, string templatePath, AD_Domain objAdDomain, bool ExcludePerms, bool excludeSettings)
        {
            try
            {
                LogError.Publish("Import step 22: Enter the createEnvironmentFromXML");
                LogError.Publish("Import step 23: Before the SpecialSpacesCMDPath method");
                string cmdTemplatePath = General.SpecialSpacesCMDPath(templatePath);
                LogError.Publish("Import step 24: After the SpecialSpacesCMDPath method");
                Process scriptProc = new Process();
                scriptProc.StartInfo.FileName = "cmd.exe";
                LogError.Publish("Import step 25: cmd.exe");
                templateName = StripQuotes(templateName);
                string args = "/C cscript CreateEnvironmentFromXML.wsf /xml:" + cmdTemplatePath + "\"\\" + templateName + "\" /Domain:" + objAdDomain.DomainName + "  /dc:" + objAdDomain.DomainController;
                LogError.Publish("Import step 25: args path : " + args);

                LogError.Publish("Import step 26: Check the path exist  :  " + templatePath + "\\" + AppConstants.migrationTableName);
                // The existence check uses the raw templatePath, because File.Exists needs a plain
                // file path and not the cmd-formatted one.
                if (File.Exists(templatePath + "\\" + AppConstants.migrationTableName))
                {
                    LogError.Publish("Import step 27: path exist : " + templatePath + "\\" + AppConstants.migrationTableName);
                    // The table is added only when it exists, so importing a template folder
                    // without one still runs.
                    args = args + " /MigrationTable:" + cmdTemplatePath + "\"\\" + AppConstants.migrationTableName + "\" ";
                    LogError.Publish("Import step 28: args overload : " + args);
                }
                LogError.Publish("Import step 29: ExcludePerms : " + ExcludePerms);
                LogError.Publish("Import step 30: excludeSettings : " + excludeSettings);
                if (ExcludePerms)
                {
                    args = args + " /ExcludePermissions ";
                }
                if (excludeSettings)
                {
                    args = args + " /ExcludeSettings ";
                }
                args = EscapeCmdMetacharacters(args);
                LogError.Publish("Import step 30: Before the startProcess mwthod : ");
                // Import passes true, so its console window is shown, unlike the hidden export
                // steps.
                startProcess(objAdDomain, args, true);
                LogError.Publish("Import step 30: After the startProcess mwthod : ");
            }
            catch (Exception ex)
            {
                LogError.Publish("Exception in createEnvironmentFromXML method: " + ex.Message);
            }
        }

        /// <summary>
        /// Starts cmd.exe with the prepared argument line as the domain user and blocks the calling
        /// thread until it exits. The exit code is not read, so a script that fails without an
        /// exception in starting the process goes unnoticed here.
        /// </summary>
        public static void startProcess(AD_Domain objAdDomain, string arguments, bool IsOpenPrompt)
        {
            try
            {
                LogError.Publish("Step 26: In the startProcess method");
                LogError.Publish("Step 27: startProcess method parametersarguments: " + arguments + "IsOpenPrompt: " + IsOpenPrompt);
                Process scriptProc = new Process();
                scriptProc.StartInfo.FileName = "cmd.exe";
                LogError.Publish("Step 28: objAdDomain.DomainName: " + objAdDomain.DomainName);
                LogError.Publish("Step 29: objAdDomain.UserName: " + objAdDomain.UserName);

                scriptProc.StartInfo.Arguments = arguments;

                scriptProc.StartInfo.Domain = objAdDomain.DomainName;
                scriptProc.StartInfo.UserName = objAdDomain.UserName;
                LogError.Publish("Step 30: Before the ConvertToSecureString method");
                scriptProc.StartInfo.Password = General.ConvertToSecureString(objAdDomain.Password);
                LogError.Publish("Step 34: After the ConvertToSecureString method");
                // Process only applies the UserName, Domain and Password in StartInfo when
                // UseShellExecute is false.
                scriptProc.StartInfo.UseShellExecute = false;
                LogError.Publish("Step 35: scriptProc.StartInfo.UseShellExecute");
                LogError.Publish("Step 36: IsOpenPrompt" + IsOpenPrompt);

                if (!IsOpenPrompt)
                {
                    scriptProc.StartInfo.CreateNoWindow = true;
                    scriptProc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                }
                else
                {
                    scriptProc.StartInfo.CreateNoWindow = false;
                    scriptProc.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                }

                LogError.Publish("Step 37: AppConstants.scriptsPath: " + AppConstants.scriptsPath);

                // The scripts are named without a folder, so the working directory must be the
                // scripts path for cscript to find them.
                scriptProc.StartInfo.WorkingDirectory = AppConstants.scriptsPath;

                LogError.Publish("Step 38: scriptProc.Start:");

                scriptProc.Start();
                LogError.Publish("Step 39: WaitForExit:");
                // The caller's next step depends on this script's output, so it must not start
                // until this process has ended.
                scriptProc.WaitForExit();
                LogError.Publish("Step 40: Close:");
                scriptProc.Close();

            }
            catch (Exception ex)
            {
                LogError.Publish("step 41: Exception in startProcess emthod : " + ex.Message);
                LogError.Publish("startMigrationProcess : " + ex.Message);
                // The caller stops at the step that could not be run, rather than going on to the next.
                throw;
            }
        }

        private static string StripQuotes(string value)
        {
            // A null value is passed through unchanged.
            return value == null ? value : value.Replace("\"", string.Empty);
        }

        /// <summary>
        /// Puts a caret before each of &amp; | &lt; &gt; ^ ( ) that lies outside double quotes, and
        /// keeps the quotes themselves. For example, a&amp;b "c&amp;d" becomes a^&amp;b "c&amp;d".
        /// An unmatched quote leaves the rest of the line unescaped.
        /// </summary>
        private static string EscapeCmdMetacharacters(string commandLine)
        {
            if (commandLine == null)
            {
                return commandLine;
            }
            // The input length is only the starting capacity, because each escaped character adds
            // one.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(commandLine.Length);
            bool inQuotes = false;
            foreach (char c in commandLine)
            {
                if (c == '"')
                {
                    inQuotes = !inQuotes;
                }
                else if (!inQuotes && "&|<>^()".IndexOf(c) >= 0)
                {
                    sb.Append('^');
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
