namespace UDB.Properties
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(Resources.resourceMan, null))
                {
                    global::System.Resources.ResourceManager manager = new global::System.Resources.ResourceManager("UDB.Properties.Resources", typeof(Resources).Assembly);
                    Resources.resourceMan = manager;
                }
                return Resources.resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return Resources.resourceCulture;
            }
            set
            {
                Resources.resourceCulture = value;
            }
        }

        internal static string AppClosed
        {
            get
            {
                return Resources.ResourceManager.GetString("AppClosed", Resources.resourceCulture);
            }
        }

        internal static string AppFullName
        {
            get
            {
                return Resources.ResourceManager.GetString("AppFullName", Resources.resourceCulture);
            }
        }

        internal static string AppOpen
        {
            get
            {
                return Resources.ResourceManager.GetString("AppOpen", Resources.resourceCulture);
            }
        }

        internal static string DBConnected
        {
            get
            {
                return Resources.ResourceManager.GetString("DBConnected", Resources.resourceCulture);
            }
        }

        internal static string DBConnectError
        {
            get
            {
                return Resources.ResourceManager.GetString("DBConnectError", Resources.resourceCulture);
            }
        }

        internal static string DBDisconnected
        {
            get
            {
                return Resources.ResourceManager.GetString("DBDisconnected", Resources.resourceCulture);
            }
        }

        internal static string DBNewVer
        {
            get
            {
                return Resources.ResourceManager.GetString("DBNewVer", Resources.resourceCulture);
            }
        }

        internal static string DBVer
        {
            get
            {
                return Resources.ResourceManager.GetString("DBVer", Resources.resourceCulture);
            }
        }

        internal static string DBVerError
        {
            get
            {
                return Resources.ResourceManager.GetString("DBVerError", Resources.resourceCulture);
            }
        }

        internal static string ErrorParse
        {
            get
            {
                return Resources.ResourceManager.GetString("ErrorParse", Resources.resourceCulture);
            }
        }

        internal static string ExecOK
        {
            get
            {
                return Resources.ResourceManager.GetString("ExecOK", Resources.resourceCulture);
            }
        }

        internal static string FilenotExists
        {
            get
            {
                return Resources.ResourceManager.GetString("FilenotExists", Resources.resourceCulture);
            }
        }

        internal static string ImposibleOpenLogFile
        {
            get
            {
                return Resources.ResourceManager.GetString("ImposibleOpenLogFile", Resources.resourceCulture);
            }
        }

        internal static string LogFile
        {
            get
            {
                return Resources.ResourceManager.GetString("LogFile", Resources.resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap Open
        {
            get
            {
                object resource = Resources.ResourceManager.GetObject("Open", Resources.resourceCulture);
                return (global::System.Drawing.Bitmap)resource;
            }
        }

        internal static string UpdateComplete
        {
            get
            {
                return Resources.ResourceManager.GetString("UpdateComplete", Resources.resourceCulture);
            }
        }

        internal static string UpdateCompleteOKClose
        {
            get
            {
                return Resources.ResourceManager.GetString("UpdateCompleteOKClose", Resources.resourceCulture);
            }
        }

        internal static string UpdateResult
        {
            get
            {
                return Resources.ResourceManager.GetString("UpdateResult", Resources.resourceCulture);
            }
        }

        internal static string UpdateWarning
        {
            get
            {
                return Resources.ResourceManager.GetString("UpdateWarning", Resources.resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap User_4_Security
        {
            get
            {
                object resource = Resources.ResourceManager.GetObject("User_4_Security", Resources.resourceCulture);
                return (global::System.Drawing.Bitmap)resource;
            }
        }

        internal static string VersionError
        {
            get
            {
                return Resources.ResourceManager.GetString("VersionError", Resources.resourceCulture);
            }
        }
    }
}
