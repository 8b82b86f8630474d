namespace MeldaBex.CommonControls.Resources.MeldaBex.CommonControls {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Ac_CommonControls_MuiResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Ac_CommonControls_MuiResource() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MeldaBex.CommonControls.Resources.MeldaBex.CommonControls.MeldaBex.CommonControls.MuiResour" +
                            "ce", typeof(Ac_CommonControls_MuiResource).Assembly);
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

        internal static string buttonBrowse {
            get {
                return ResourceManager.GetString("buttonBrowse", resourceCulture);
            }
        }

        internal static string buttonSave {
            get {
                return ResourceManager.GetString("buttonSave", resourceCulture);
            }
        }

        internal static string globalCaptionDoesNotExist {
            get {
                return ResourceManager.GetString("globalCaptionDoesNotExist", resourceCulture);
            }
        }

        internal static string globalCaptionItemSearchEndsWith {
            get {
                return ResourceManager.GetString("globalCaptionItemSearchEndsWith", resourceCulture);
            }
        }

        internal static string globalCaptionNo {
            get {
                return ResourceManager.GetString("globalCaptionNo", resourceCulture);
            }
        }

        internal static string globalCaptionSearchBeginsWith {
            get {
                return ResourceManager.GetString("globalCaptionSearchBeginsWith", resourceCulture);
            }
        }

        internal static string globalCaptionSearchContains {
            get {
                return ResourceManager.GetString("globalCaptionSearchContains", resourceCulture);
            }
        }

        internal static string globalCaptionSearchDoesNotBeginWith {
            get {
                return ResourceManager.GetString("globalCaptionSearchDoesNotBeginWith", resourceCulture);
            }
        }

        internal static string globalCaptionSearchDoesNotContain {
            get {
                return ResourceManager.GetString("globalCaptionSearchDoesNotContain", resourceCulture);
            }
        }

        internal static string globalCaptionSearchDoesNotEndWith {
            get {
                return ResourceManager.GetString("globalCaptionSearchDoesNotEndWith", resourceCulture);
            }
        }

        internal static string globalCaptionSearchDoesNotEqual {
            get {
                return ResourceManager.GetString("globalCaptionSearchDoesNotEqual", resourceCulture);
            }
        }

        internal static string globalCaptionSearchEquals {
            get {
                return ResourceManager.GetString("globalCaptionSearchEquals", resourceCulture);
            }
        }

        internal static string globalCaptionSearchIsGreaterThan {
            get {
                return ResourceManager.GetString("globalCaptionSearchIsGreaterThan", resourceCulture);
            }
        }

        internal static string globalCaptionSearchIsGreaterThanOrEqualsTo {
            get {
                return ResourceManager.GetString("globalCaptionSearchIsGreaterThanOrEqualsTo", resourceCulture);
            }
        }

        internal static string globalCaptionSearchIsLessThan {
            get {
                return ResourceManager.GetString("globalCaptionSearchIsLessThan", resourceCulture);
            }
        }

        internal static string globalCaptionSearchIsLessThanOrEqualsTo {
            get {
                return ResourceManager.GetString("globalCaptionSearchIsLessThanOrEqualsTo", resourceCulture);
            }
        }

        internal static string globalCaptionSearchNotEmpty {
            get {
                return ResourceManager.GetString("globalCaptionSearchNotEmpty", resourceCulture);
            }
        }

        internal static string globalCaptionSelectWhereToStoreConfigurationFiles {
            get {
                return ResourceManager.GetString("globalCaptionSelectWhereToStoreConfigurationFiles", resourceCulture);
            }
        }

        internal static string globalCaptionYes {
            get {
                return ResourceManager.GetString("globalCaptionYes", resourceCulture);
            }
        }

        internal static string labelPersonalConfigurations {
            get {
                return ResourceManager.GetString("labelPersonalConfigurations", resourceCulture);
            }
        }

        internal static string labelSharedCompanyConfigurations {
            get {
                return ResourceManager.GetString("labelSharedCompanyConfigurations", resourceCulture);
            }
        }

        internal static string labelSharedCompanyProject {
            get {
                return ResourceManager.GetString("labelSharedCompanyProject", resourceCulture);
            }
        }

        internal static string messageEnterUniqueName {
            get {
                return ResourceManager.GetString("messageEnterUniqueName", resourceCulture);
            }
        }
    }
}
