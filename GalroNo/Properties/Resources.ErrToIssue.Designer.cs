namespace GalroNo.Properties {
    public partial class Resources {
        
        public static string ERR_NotImplemented {
            get {
                return ResourceManager.GetString("ERR_NotImplemented", resourceCulture);
            }
        }
        
        public static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
        
        public static string ISSUE_MD_COMPANY {
            get {
                return ResourceManager.GetString("ISSUE_MD_COMPANY", resourceCulture);
            }
        }
        
        public static string ISSUE_MD_CONTACT {
            get {
                return ResourceManager.GetString("ISSUE_MD_CONTACT", resourceCulture);
            }
        }
        
        public static string ISSUE_MD_CONTEXT {
            get {
                return ResourceManager.GetString("ISSUE_MD_CONTEXT", resourceCulture);
            }
        }
        
        public static string ISSUE_MD_DESCRIPTION {
            get {
                return ResourceManager.GetString("ISSUE_MD_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ISSUE_MD_ENVIRONMENT {
            get {
                return ResourceManager.GetString("ISSUE_MD_ENVIRONMENT", resourceCulture);
            }
        }
        
        public static string ISSUE_MD_EXPECTED {
            get {
                return ResourceManager.GetString("ISSUE_MD_EXPECTED", resourceCulture);
            }
        }
        
        public static string ISSUE_MD_EXTRA_INFO {
            get {
                return ResourceManager.GetString("ISSUE_MD_EXTRA_INFO", resourceCulture);
            }
        }
        
        public static string ISSUE_MD_QUESTION {
            get {
                return ResourceManager.GetString("ISSUE_MD_QUESTION", resourceCulture);
            }
        }
        
        public static string ISSUE_MD_SOLUTION {
            get {
                return ResourceManager.GetString("ISSUE_MD_SOLUTION", resourceCulture);
            }
        }
        
        public static string ISSUE_MD_STEPS {
            get {
                return ResourceManager.GetString("ISSUE_MD_STEPS", resourceCulture);
            }
        }
        
        public static string ISSUE_MD_VERSION {
            get {
                return ResourceManager.GetString("ISSUE_MD_VERSION", resourceCulture);
            }
        }
        
        public static string ISSUE_NONE {
            get {
                return ResourceManager.GetString("ISSUE_NONE", resourceCulture);
            }
        }
        
        public static string ISSUE_NOT_COMPLETE {
            get {
                return ResourceManager.GetString("ISSUE_NOT_COMPLETE", resourceCulture);
            }
        }
        
        public static string ISSUE_TITLE_DESC_REQUIRED {
            get {
                return ResourceManager.GetString("ISSUE_TITLE_DESC_REQUIRED", resourceCulture);
            }
        }
    }
}
