namespace GUI_Albebex.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        
        public Settings()
        {
        }

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Logging
        {
            get
            {
                return ((bool)(this["Logging"]));
            }
            set
            {
                this["Logging"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Auto")]
        public string Language
        {
            get
            {
                return ((string)(this["Language"]));
            }
            set
            {
                this["Language"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Firmware\\V1.22_2015-06-03_MR_8MB_Albebex.bin")]
        public string Firmware8MB
        {
            get
            {
                return ((string)(this["Firmware8MB"]));
            }
            set
            {
                this["Firmware8MB"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1.22")]
        public string FW8MBMinimum
        {
            get
            {
                return ((string)(this["FW8MBMinimum"]));
            }
            set
            {
                this["FW8MBMinimum"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1.22")]
        public string FW8MBCurrent
        {
            get
            {
                return ((string)(this["FW8MBCurrent"]));
            }
            set
            {
                this["FW8MBCurrent"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("34")]
        public uint IRPauseCorrectMS
        {
            get
            {
                return ((uint)(this["IRPauseCorrectMS"]));
            }
            set
            {
                this["IRPauseCorrectMS"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DB1_16-Sept-2014.db")]
        public string DB1
        {
            get
            {
                return ((string)(this["DB1"]));
            }
            set
            {
                this["DB1"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DB2_11-Dez-2015.db")]
        public string DB2
        {
            get
            {
                return ((string)(this["DB2"]));
            }
            set
            {
                this["DB2"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Firmware\\V2.11_2015-06-03_MR_32MB_Albebex.bin")]
        public string Firmware32MB
        {
            get
            {
                return ((string)(this["Firmware32MB"]));
            }
            set
            {
                this["Firmware32MB"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2.11")]
        public string FW32MBMinimum
        {
            get
            {
                return ((string)(this["FW32MBMinimum"]));
            }
            set
            {
                this["FW32MBMinimum"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2.11")]
        public string FW32MBCurrent
        {
            get
            {
                return ((string)(this["FW32MBCurrent"]));
            }
            set
            {
                this["FW32MBCurrent"] = value;
            }
        }

        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e)
        {
        }

        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e)
        {
        }
    }
}
