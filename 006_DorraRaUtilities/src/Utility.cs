/*
 * Reads and writes string settings in one machine-wide XML options file under the common
 * application data folder, through the appSettings section of a mapped configuration file. Every
 * read and write first calls CheckConfigExists, which creates the folder and a minimal file if
 * either is missing. Each call then reopens the file, so no settings are cached between calls. A
 * read of an absent key stores the supplied default, so later reads return it.
 * CreateClipsTempFolderPath builds a folder path from one of these settings.
 */
using System;
using System.IO;
using System.Configuration;
using System.Security.AccessControl;
using System.Security.Principal;

namespace DorraRaUtilities
{
    public sealed class Utility
    {
        /// <summary>
        /// The path is fixed once per process, and every method here works on this one file.
        /// </summary>
        private static string _filename = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\Northbridge Systems" + "\\Options.config";
        private Utility() { }
        public static string GetKeyValue(string keystring)
        {
            // With an empty default, a missing key is stored as an empty value.
            return GetKeyValue(keystring, "");
        }
        public static string GetKeyValue(string keystring, string defaultvalue)
        {
            CheckConfigExists();
            
            ExeConfigurationFileMap configFile = new ExeConfigurationFileMap();
            string confpath = _filename;
            configFile.ExeConfigFilename = confpath;
            Configuration conf;
            conf = ConfigurationManager.OpenMappedExeConfiguration(configFile, ConfigurationUserLevel.None);
            string result;
            try
            {
                // For an absent key the indexer yields null, so reading Value throws and control
                // passes to the catch.
                result = conf.AppSettings.Settings[keystring].Value;
            }
            catch (NullReferenceException)
            {
                // Writing the default back creates the entry. For example, the first read of
                // ClipsTempFolderPath on a fresh file adds it with its default, and later reads
                // find that stored value.
                SetKeyValue(keystring, defaultvalue);
                return defaultvalue;
            }
            return result;
        }
        public static void SetKeyValue(string keystring, string value)
        {
            try
            {
                CheckConfigExists();
                
                string confpath = _filename;

                ExeConfigurationFileMap configFile = new ExeConfigurationFileMap();
                configFile.ExeConfigFilename = confpath;
                Configuration conf;
                conf = ConfigurationManager.OpenMappedExeConfiguration(configFile, ConfigurationUserLevel.None);

                AppSettingsSection appsettings = conf.AppSettings;
                // remove the key if it exists already
                appsettings.Settings.Remove(keystring);
                KeyValueConfigurationCollection centralConfigKeys = appsettings.Settings;
                centralConfigKeys.Add(keystring, value);
                // now save
                conf.Save(ConfigurationSaveMode.Full);
            }
            catch (Exception) {
                throw;
            }
        }
        public static string CreateClipsTempFolderPath()
        {
            string basefolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            string tempfolder = Utility.GetKeyValue("ClipsTempFolderPath", "Northbridge Systems\\victorclient Media");
            // A rooted setting, such as a full drive path, is returned as is. A relative one, like
            // the default, is joined to the common application data folder with a backslash.
            if (Path.IsPathRooted(tempfolder))
                return tempfolder;
            else
                return (basefolder + '\\' + tempfolder);
        }
        public static void CheckConfigExists() {
            string confpath = _filename;
            FileInfo configfileinfo = new FileInfo(confpath);
            string confdir =configfileinfo.DirectoryName;
            DirectoryInfo confdirinfo = new DirectoryInfo(confdir);
            if (!confdirinfo.Exists) { //directory does not exist
                confdirinfo.Create();
            }
            // A new FileInfo is made after the directory step before the file's existence is
            // checked.
            configfileinfo = new FileInfo(confpath);
            if (!configfileinfo.Exists) {// file does not exist
                // The minimal file holds an empty appSettings section, which
                // OpenMappedExeConfiguration can load and SetKeyValue can add keys to.
                string emptyconfig = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<configuration>\r\n    <appSettings file=\"\">\r\n        <clear />\r\n    </appSettings>\r\n</configuration>\r\n";
                TextWriter file = File.CreateText(confpath);
                file.Write(emptyconfig);
                file.Close();
                File.SetAttributes(confpath, FileAttributes.Normal);
                // every user of the machine may change the shared options file
                try
                {
                    FileSecurity access = File.GetAccessControl(confpath);
                    // The Users group is named by its well-known SID, so the rule does not rely on
                    // the group's localized account name.
                    access.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null), FileSystemRights.FullControl, AccessControlType.Allow));
                    File.SetAccessControl(confpath, access);
                }
                catch (PlatformNotSupportedException) { } // no Windows file rights here (Mono on Unix): the file keeps the system's
            }
        }
    }
}
