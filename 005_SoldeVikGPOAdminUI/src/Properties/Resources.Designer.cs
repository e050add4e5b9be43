namespace SoldeVik.GPOAdmin_UI.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SoldeVik.GPOAdmin_UI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap _lock {
            get {
                object obj = ResourceManager.GetObject("_lock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _lock1 {
            get {
                object obj = ResourceManager.GetObject("_lock1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ACCESS_DENIED {
            get {
                return ResourceManager.GetString("ACCESS_DENIED", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap active_directory {
            get {
                object obj = ResourceManager.GetObject("active_directory", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ad1 {
            get {
                object obj = ResourceManager.GetObject("ad1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Add {
            get {
                object obj = ResourceManager.GetObject("Add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Add1 {
            get {
                object obj = ResourceManager.GetObject("Add1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap adgpm {
            get {
                object obj = ResourceManager.GetObject("adgpm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ALERT_BOX_HEADER {
            get {
                return ResourceManager.GetString("ALERT_BOX_HEADER", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap App_clock_icon {
            get {
                object obj = ResourceManager.GetObject("App_clock_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap approver {
            get {
                object obj = ResourceManager.GetObject("approver", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Approver1 {
            get {
                object obj = ResourceManager.GetObject("Approver1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap arrow_refresh_small_icon {
            get {
                object obj = ResourceManager.GetObject("arrow_refresh_small_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string AUTH_FAILED {
            get {
                return ResourceManager.GetString("AUTH_FAILED", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Bitmap1 {
            get {
                object obj = ResourceManager.GetObject("Bitmap1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bullet {
            get {
                object obj = ResourceManager.GetObject("bullet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bullet1 {
            get {
                object obj = ResourceManager.GetObject("bullet1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MireVo {
            get {
                object obj = ResourceManager.GetObject("MireVo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cloak {
            get {
                object obj = ResourceManager.GetObject("cloak", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cloak1 {
            get {
                object obj = ResourceManager.GetObject("cloak1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Common {
            get {
                object obj = ResourceManager.GetObject("Common", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap compare_btn {
            get {
                object obj = ResourceManager.GetObject("compare_btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap compare_btn_small {
            get {
                object obj = ResourceManager.GetObject("compare_btn_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CONFIRM_APPLY {
            get {
                return ResourceManager.GetString("CONFIRM_APPLY", resourceCulture);
            }
        }
        
        internal static string CONFIRM_DELETE {
            get {
                return ResourceManager.GetString("CONFIRM_DELETE", resourceCulture);
            }
        }
        
        internal static string CONFIRM_RESTORE {
            get {
                return ResourceManager.GetString("CONFIRM_RESTORE", resourceCulture);
            }
        }
        
        internal static string CONFIRMPERMISSIONONALLGPO {
            get {
                return ResourceManager.GetString("CONFIRMPERMISSIONONALLGPO", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap connect {
            get {
                object obj = ResourceManager.GetObject("connect", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap connect1 {
            get {
                object obj = ResourceManager.GetObject("connect1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap d_arrow {
            get {
                object obj = ResourceManager.GetObject("d_arrow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap delete {
            get {
                object obj = ResourceManager.GetObject("delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap delete_small {
            get {
                object obj = ResourceManager.GetObject("delete_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap delete1 {
            get {
                object obj = ResourceManager.GetObject("delete1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap edit {
            get {
                object obj = ResourceManager.GetObject("edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap edit_add {
            get {
                object obj = ResourceManager.GetObject("edit_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap edit_add1 {
            get {
                object obj = ResourceManager.GetObject("edit_add1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap edit_samll {
            get {
                object obj = ResourceManager.GetObject("edit_samll", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string EMPTY_HISTORY {
            get {
                return ResourceManager.GetString("EMPTY_HISTORY", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap executor {
            get {
                object obj = ResourceManager.GetObject("executor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Executor1 {
            get {
                object obj = ResourceManager.GetObject("Executor1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap export {
            get {
                object obj = ResourceManager.GetObject("export", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Files_Edit_file_icon {
            get {
                object obj = ResourceManager.GetObject("Files_Edit_file_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap force {
            get {
                object obj = ResourceManager.GetObject("force", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap GpoContainer {
            get {
                object obj = ResourceManager.GetObject("GpoContainer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gpoDisabled {
            get {
                object obj = ResourceManager.GetObject("gpoDisabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gpoFull {
            get {
                object obj = ResourceManager.GetObject("gpoFull", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Help_icon {
            get {
                object obj = ResourceManager.GetObject("Help_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hidden {
            get {
                object obj = ResourceManager.GetObject("hidden", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap home {
            get {
                object obj = ResourceManager.GetObject("home", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Home_icon {
            get {
                object obj = ResourceManager.GetObject("Home_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap home1 {
            get {
                object obj = ResourceManager.GetObject("home1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon Icon1 {
            get {
                object obj = ResourceManager.GetObject("Icon1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap import {
            get {
                object obj = ResourceManager.GetObject("import", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string IMPORT_TASK_COMPLETE {
            get {
                return ResourceManager.GetString("IMPORT_TASK_COMPLETE", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap IndicatorBig {
            get {
                object obj = ResourceManager.GetObject("IndicatorBig", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap info {
            get {
                object obj = ResourceManager.GetObject("info", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap info1 {
            get {
                object obj = ResourceManager.GetObject("info1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap info2 {
            get {
                object obj = ResourceManager.GetObject("info2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string INVALID_CREDENTIALS {
            get {
                return ResourceManager.GetString("INVALID_CREDENTIALS", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap lock_btn {
            get {
                object obj = ResourceManager.GetObject("lock_btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap lock_btn_s {
            get {
                object obj = ResourceManager.GetObject("lock_btn_s", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap lock_icon {
            get {
                object obj = ResourceManager.GetObject("lock_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Lock_Lock_icon {
            get {
                object obj = ResourceManager.GetObject("Lock_Lock_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap logo {
            get {
                object obj = ResourceManager.GetObject("logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap logo1 {
            get {
                object obj = ResourceManager.GetObject("logo1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap logo2 {
            get {
                object obj = ResourceManager.GetObject("logo2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Main {
            get {
                return ResourceManager.GetString("Main", resourceCulture);
            }
        }
        
        internal static string MAIN_LOADING {
            get {
                return ResourceManager.GetString("MAIN_LOADING", resourceCulture);
            }
        }
        
        internal static string PENDING_REQUESTS {
            get {
                return ResourceManager.GetString("PENDING_REQUESTS", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap picker {
            get {
                object obj = ResourceManager.GetObject("picker", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap please_wait {
            get {
                object obj = ResourceManager.GetObject("please_wait", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PRODUCT_INFO {
            get {
                return ResourceManager.GetString("PRODUCT_INFO", resourceCulture);
            }
        }
        
        internal static string PRODUCT_WARNING_INFO {
            get {
                return ResourceManager.GetString("PRODUCT_WARNING_INFO", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap refresh {
            get {
                object obj = ResourceManager.GetObject("refresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string REPORT_ERROR {
            get {
                return ResourceManager.GetString("REPORT_ERROR", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap requester {
            get {
                object obj = ResourceManager.GetObject("requester", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Requester1 {
            get {
                object obj = ResourceManager.GetObject("Requester1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap reviewer {
            get {
                object obj = ResourceManager.GetObject("reviewer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap search {
            get {
                object obj = ResourceManager.GetObject("search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap search_picker {
            get {
                object obj = ResourceManager.GetObject("search_picker", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string SELECT_ATLEAST_ONE {
            get {
                return ResourceManager.GetString("SELECT_ATLEAST_ONE", resourceCulture);
            }
        }
        
        internal static string SELECT_DC {
            get {
                return ResourceManager.GetString("SELECT_DC", resourceCulture);
            }
        }
        
        internal static string SELECT_GPO {
            get {
                return ResourceManager.GetString("SELECT_GPO", resourceCulture);
            }
        }
        
        internal static string SELECT_GPO_MSG {
            get {
                return ResourceManager.GetString("SELECT_GPO_MSG", resourceCulture);
            }
        }
        
        internal static string SELECT_OBJECT {
            get {
                return ResourceManager.GetString("SELECT_OBJECT", resourceCulture);
            }
        }
        
        internal static string SELECT_ONLY_ONE_GPO {
            get {
                return ResourceManager.GetString("SELECT_ONLY_ONE_GPO", resourceCulture);
            }
        }
        
        internal static string SELECT_ONLY_ONE_REPORT {
            get {
                return ResourceManager.GetString("SELECT_ONLY_ONE_REPORT", resourceCulture);
            }
        }
        
        internal static string SELECT_PERMISSION {
            get {
                return ResourceManager.GetString("SELECT_PERMISSION", resourceCulture);
            }
        }
        
        internal static string SELECT_RECORD {
            get {
                return ResourceManager.GetString("SELECT_RECORD", resourceCulture);
            }
        }
        
        internal static string SELECT_RECORD_2 {
            get {
                return ResourceManager.GetString("SELECT_RECORD_2", resourceCulture);
            }
        }
        
        internal static string SELECT_REPORT {
            get {
                return ResourceManager.GetString("SELECT_REPORT", resourceCulture);
            }
        }
        
        internal static string SELECT_TEMPLATE_MSG {
            get {
                return ResourceManager.GetString("SELECT_TEMPLATE_MSG", resourceCulture);
            }
        }
        
        internal static string SELECT_TEMPLATE_MSG_ONE {
            get {
                return ResourceManager.GetString("SELECT_TEMPLATE_MSG_ONE", resourceCulture);
            }
        }
        
        internal static string SELECT_TWO_GPOS {
            get {
                return ResourceManager.GetString("SELECT_TWO_GPOS", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap SmallImage {
            get {
                object obj = ResourceManager.GetObject("SmallImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string SUCCESSLOCK {
            get {
                return ResourceManager.GetString("SUCCESSLOCK", resourceCulture);
            }
        }
        
        internal static string TASK_COMPLETED {
            get {
                return ResourceManager.GetString("TASK_COMPLETED", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap template {
            get {
                object obj = ResourceManager.GetObject("template", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap template1 {
            get {
                object obj = ResourceManager.GetObject("template1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap trash {
            get {
                object obj = ResourceManager.GetObject("trash", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap unlockbtn {
            get {
                object obj = ResourceManager.GetObject("unlockbtn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string VALD_DATE {
            get {
                return ResourceManager.GetString("VALD_DATE", resourceCulture);
            }
        }
        
        internal static string VALD_DATE_TIME {
            get {
                return ResourceManager.GetString("VALD_DATE_TIME", resourceCulture);
            }
        }
        
        internal static string VALD_EMAIL {
            get {
                return ResourceManager.GetString("VALD_EMAIL", resourceCulture);
            }
        }
        
        internal static string VALD_GPO_SETTINGS {
            get {
                return ResourceManager.GetString("VALD_GPO_SETTINGS", resourceCulture);
            }
        }
        
        internal static string VALD_NAME {
            get {
                return ResourceManager.GetString("VALD_NAME", resourceCulture);
            }
        }
        
        internal static string VALD_PATH {
            get {
                return ResourceManager.GetString("VALD_PATH", resourceCulture);
            }
        }
        
        internal static string VALD_USER_GROUP {
            get {
                return ResourceManager.GetString("VALD_USER_GROUP", resourceCulture);
            }
        }
        
        internal static string VALD_XML {
            get {
                return ResourceManager.GetString("VALD_XML", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap viewbtn {
            get {
                object obj = ResourceManager.GetObject("viewbtn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WfNew {
            get {
                object obj = ResourceManager.GetObject("WfNew", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WfNew1 {
            get {
                object obj = ResourceManager.GetObject("WfNew1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap workflow {
            get {
                object obj = ResourceManager.GetObject("workflow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
