// Stands in for the GPMC COM interop (gpmgmt.dll): enums, interfaces, GPM root object, constants, search criteria, results and collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GPMGMTLib
{
    public enum GPMSearchProperty
    {
        gpoDisplayName = 2, gpoID = 4, somLinks = 7, gpmSearchPropertyGPOID = 4, gpmSearchPropertyBackupMostRecent = 9
    }
    public enum GPMSearchOperation { opEquals = 0, opContains = 1, opNotContains = 2, gpmEquals = 0 }
    public enum GPMReportType { repXML = 0, repHTML = 1, gpmReportXML = 0, gpmReportHTML = 1 }
    public enum GPMRSOPMode { rsopPlanning = 1, rsopLogging = 2 }
    public enum GPMPermissionType
    {
        permGPOApply = 0x10000, permGPORead = 0x10100, permGPOEdit = 0x10101, permGPOEditSecurityAndDelete = 0x10102, permGPOCustom = 0x10103,
        permSOMLink = 0x1C0000, permSOMLogging = 0x180100, permSOMPlanning = 0x180200, permSOMWMICreate = 0x100300,
        permSOMWMIFullControl = 0x100301, permSOMGPOCreate = 0x100400
    }

    public interface IGPM
    {
        GPMDomain GetDomain(string bstrDomain, string bstrDomainController, int lDCFlags);
        GPMBackupDir GetBackupDir(string bstrBackupDir);
        GPMConstants GetConstants();
        GPMSearchCriteria CreateSearchCriteria();
        GPMPermission CreatePermission(string bstrTrustee, GPMPermissionType perm, bool bInheritable);
        GPMMigrationTable CreateMigrationTable();
        GPMRSOP GetRSOP(GPMRSOPMode mode, string bstrNamespace, int lFlags);
    }

    public class GPM : IGPM
    {
        /// <summary>
        /// lDCFlags is ignored in this stub. GPMC uses it to pick the domain controller when none
        /// is named, for example the PDC for 0.
        /// </summary>
        public GPMDomain GetDomain(string bstrDomain, string bstrDomainController, int lDCFlags)
        {
            try { return new GPMDomain(Dir.Get(bstrDomain, bstrDomainController)); }
            catch (Exception e) { throw Dir.Fail("The domain " + bstrDomain + " could not be contacted", e); }
        }
        public GPMBackupDir GetBackupDir(string bstrBackupDir)
        {
            var p = Dir.Local(bstrBackupDir);
            if (!Directory.Exists(p)) throw Dir.Fail("The system cannot find the path specified: " + bstrBackupDir);
            return new GPMBackupDir(p);
        }
        public GPMConstants GetConstants() => new GPMConstants();
        public GPMSearchCriteria CreateSearchCriteria() => new GPMSearchCriteria();
        public GPMPermission CreatePermission(string bstrTrustee, GPMPermissionType perm, bool bInheritable)
        {
            var d = Dir.Get(null, null);
            return new GPMPermission(new GPMTrustee(d, d.NameToSid(bstrTrustee)), perm, false, bInheritable);
        }
        public GPMMigrationTable CreateMigrationTable() => new GPMMigrationTable();
        /// <summary>
        /// The namespace and the flags are ignored in this stub. GPMC's GetRSOP uses the namespace
        /// to reach RSoP data that already exists in WMI.
        /// </summary>
        public GPMRSOP GetRSOP(GPMRSOPMode mode, string bstrNamespace, int lFlags) => new GPMRSOP(mode);
    }
    public class GPMClass : GPM { }

    public interface IGPMConstants
    {
        int UseAnyDC { get; }
        int DoNotValidateDC { get; }
        GPMSearchProperty SearchPropertyGPOID { get; }
        GPMSearchOperation SearchOpEquals { get; }
        GPMRSOPMode RSOPModePlanning { get; }
        GPMRSOPMode RSOPModeLogging { get; }
        int RsopLoggingNoComputer { get; }
        int RsopLoggingNoUser { get; }
    }
    public class GPMConstants : IGPMConstants
    {
        public int UseAnyDC => 1;
        public int DoNotValidateDC => 1;
        public GPMSearchProperty SearchPropertyGPOID => GPMSearchProperty.gpoID;
        public GPMSearchOperation SearchOpEquals => GPMSearchOperation.opEquals;
        public GPMRSOPMode RSOPModePlanning => GPMRSOPMode.rsopPlanning;
        public GPMRSOPMode RSOPModeLogging => GPMRSOPMode.rsopLogging;
        public int RsopLoggingNoComputer => 0x10000;
        public int RsopLoggingNoUser => 0x20000;
    }

    public interface IGPMSearchCriteria { }
    public class GPMSearchCriteria : IGPMSearchCriteria
    {
        internal readonly List<(GPMSearchProperty p, GPMSearchOperation op, object v)> Items = new List<(GPMSearchProperty, GPMSearchOperation, object)>();
        public void Add(GPMSearchProperty searchProperty, GPMSearchOperation searchOperation, object varValue) => Items.Add((searchProperty, searchOperation, varValue));
        internal static GPMSearchCriteria Of(IGPMSearchCriteria c) => c as GPMSearchCriteria ?? new GPMSearchCriteria();
    }

    public interface IGPMResult { object Result { get; } void OverallStatus(); }
    public class GPMResult : IGPMResult
    {
        readonly Exception error;
        internal GPMResult(object result, Exception error = null) { Result = result; this.error = error; }
        public object Result { get; }
        public void OverallStatus() { if (error != null) throw Dir.Fail(error.Message, error); }
    }

    public interface IGPMGPOCollection : IEnumerable { int Count { get; } object this[int index] { get; } }
    public class GPMGPOCollection : IGPMGPOCollection
    {
        readonly List<object> items;
        internal GPMGPOCollection(IEnumerable<object> i) { items = i.ToList(); }
        public int Count => items.Count;
        public object this[int index] => items[index - 1];
        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    public interface IGPMSOMCollection : IEnumerable { int Count { get; } }
    /// <summary>
    /// Unlike GPMC's SOM collection, this stub has no one-based Item, so it can only be counted and
    /// enumerated.
    /// </summary>
    public class GPMSOMCollection : IGPMSOMCollection
    {
        readonly List<object> items;
        internal GPMSOMCollection(IEnumerable<object> i) { items = i.ToList(); }
        public int Count => items.Count;
        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    /// <summary>
    /// Unlike GPMC's links collection, which has Count and a one-based Item, this stub can only be
    /// enumerated.
    /// </summary>
    public interface IGPMGPOLinksCollection : IEnumerable { }
    public class GPMGPOLinksCollection : IGPMGPOLinksCollection
    {
        readonly List<object> items;
        internal GPMGPOLinksCollection(IEnumerable<object> i) { items = i.ToList(); }
        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    public interface IGPMBackupCollection : IEnumerable { int Count { get; } }
    public class GPMBackupCollection : IGPMBackupCollection
    {
        readonly List<object> items;
        internal GPMBackupCollection(IEnumerable<object> i) { items = i.ToList(); }
        public int Count => items.Count;
        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    /// <summary>
    /// This stub's body is empty. GPMC's migration table can add, look up, update and save its
    /// entries, and none of that exists here.
    /// </summary>
    public class GPMMigrationTable { }

    public interface IGPMWMIFilter { string Path { get; } }
    public class GPMWMIFilter : IGPMWMIFilter
    {
        internal GPMWMIFilter(string path, string name, string desc) { Path = path; Name = name; Description = desc; }
        public string Path { get; }
        public string Name { get; }
        public string Description { get; }
    }

    // The (ref, out) call forms of the interop: an out argument makes the instance (ref, ref) methods inapplicable, so these are chosen.
    public static class GPMOutForms
    {
        public static GPMResult Backup(this IGPMGPO gpo, string bstrBackupDir, string bstrComment, ref object pvarGPMProgress, out object pvarGPMCancel)
        { pvarGPMCancel = null; object c = null; return gpo.Backup(bstrBackupDir, bstrComment, ref pvarGPMProgress, ref c); }
        public static GPMResult GenerateReport(this IGPMGPO gpo, GPMReportType gpmReportType, ref object pvarGPMProgress, out object pvarGPMCancel)
        { pvarGPMCancel = null; object c = null; return gpo.GenerateReport(gpmReportType, ref pvarGPMProgress, ref c); }
        public static GPMResult GenerateReport(this IGPMBackup bkp, GPMReportType gpmReportType, ref object pvarGPMProgress, out object pvarGPMCancel)
        { pvarGPMCancel = null; object c = null; return bkp.GenerateReport(gpmReportType, ref pvarGPMProgress, ref c); }
    }
}
