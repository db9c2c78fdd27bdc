namespace TeamEXPRO.Properties {
    
    // This class allows you to handle specific events on the settings class:
    //  The SettingsSaving event is raised before the setting values are saved.
    internal sealed partial class Settings {
        
        public Settings() {
            this.SettingsSaving += this.SettingsSavingEventHandler;
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
            // Mono writes a setting that still holds its default value as an empty string, so the
            // defaults (e.g. CompareParams "%1 %2") would be lost on the next run. Assigning each
            // value to itself makes Mono serialize the real value.
            if (global::System.Type.GetType("Mono.Runtime") == null) {
                return;
            }
            foreach (global::System.Configuration.SettingsPropertyValue value in this.PropertyValues) {
                value.PropertyValue = value.PropertyValue;
            }
        }
    }
}
