/*
 * Holds the per-user preferences and one application-wide connection string, backed by
 * ApplicationSettingsBase. Each property reads or writes the base indexer under a key equal to its
 * own name. The base class loads stored values on first access and falls back to the
 * DefaultSettingValue text converted to the property type. Every caller shares the single
 * synchronized instance in Default. Setters change only the in-memory values, which reach the
 * user's config file only when Save is called; Reload, or a restart without Save, brings back the
 * last saved values.
 */
namespace obvalor.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.5.0" +
        ".0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized returns a thread-safe wrapper around the new instance, so threads sharing
        /// Default can read and write settings concurrently; the static initializer builds it once,
        /// when the class is first used.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Accessor for that one shared instance; code should go through it rather than
        /// constructing Settings, because a separate instance keeps its own unsaved values.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// The indexer key must match the property name exactly, or the base class throws
        /// SettingsPropertyNotFoundException. The empty default means the getter returns an empty
        /// string, not null, until something is assigned.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NameOfLastSelectedProduct {
            get {
                return ((string)(this["NameOfLastSelectedProduct"]));
            }
            set {
                this["NameOfLastSelectedProduct"] = value;
            }
        }
        
        /// <summary>
        /// Stored as a plain string; assigning null is allowed and makes the getter return null, so
        /// readers cannot rely on the empty default alone.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NameOfLastSelectedDatabase {
            get {
                return ((string)(this["NameOfLastSelectedDatabase"]));
            }
            set {
                this["NameOfLastSelectedDatabase"] = value;
            }
        }
        
        /// <summary>
        /// Like the two settings above, this value is kept between runs only after Save; with
        /// nothing saved it reads as an empty string.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NameOfLastSelectedTest {
            get {
                return ((string)(this["NameOfLastSelectedTest"]));
            }
            set {
                this["NameOfLastSelectedTest"] = value;
            }
        }
        
        /// <summary>
        /// The default text "True" is parsed to the bool true when no stored value exists; the
        /// getter unboxes the indexer value, which holds a bool for this property.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShouldAutoJumpToNextStudyQuestion {
            get {
                return ((bool)(this["ShouldAutoJumpToNextStudyQuestion"]));
            }
            set {
                this["ShouldAutoJumpToNextStudyQuestion"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to true like the setting above; the two flags are stored under separate keys,
        /// so one can be switched off while the other stays on.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShouldAutoDisplayFeedbackForStudyQuestion {
            get {
                return ((bool)(this["ShouldAutoDisplayFeedbackForStudyQuestion"]));
            }
            set {
                this["ShouldAutoDisplayFeedbackForStudyQuestion"] = value;
            }
        }
        
        /// <summary>
        /// The default text "False" becomes false when nothing is stored, so a fresh user profile
        /// starts with this flag off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShouldAlwaysShowExplanationPanel {
            get {
                return ((bool)(this["ShouldAlwaysShowExplanationPanel"]));
            }
            set {
                this["ShouldAlwaysShowExplanationPanel"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to true. Assigning the property makes the base class raise PropertyChanged at
        /// once, before any Save, so listeners on Default see the new value immediately.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShouldPromptBeforeClosingObvalor {
            get {
                return ((bool)(this["ShouldPromptBeforeClosingObvalor"]));
            }
            set {
                this["ShouldPromptBeforeClosingObvalor"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to the size of FigureForm's designer layout, so the first figure window opens
        /// usable before any size has been saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("663, 559")]
        public global::System.Drawing.Size FigureFormSize {
            // The text "663, 559" is converted by the Size type converter to width 663 and height
            // 559; a saved value replaces it after the first Save.
            get {
                return ((global::System.Drawing.Size)(this["FigureFormSize"]));
            }
            set {
                this["FigureFormSize"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to the top left corner of the main window's client area.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FigureFormLocation {
            // Converted from "0, 0" to Point(0, 0); as a user-scoped value it is kept separately
            // for each Windows user.
            get {
                return ((global::System.Drawing.Point)(this["FigureFormLocation"]));
            }
            set {
                this["FigureFormLocation"] = value;
            }
        }
        
        /// <summary>
        /// First of the Reg group of strings; each defaults to empty, so a profile with nothing
        /// stored reads all of them as empty strings.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RegFirstName {
            get {
                return ((string)(this["RegFirstName"]));
            }
            set {
                this["RegFirstName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RegLastName {
            get {
                return ((string)(this["RegLastName"]));
            }
            set {
                this["RegLastName"] = value;
            }
        }
        
        /// <summary>
        /// Stored as given; nothing in this class checks the format of the address.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RegEmailAddress {
            get {
                return ((string)(this["RegEmailAddress"]));
            }
            set {
                this["RegEmailAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RegCity {
            get {
                return ((string)(this["RegCity"]));
            }
            set {
                this["RegCity"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RegState {
            get {
                return ((string)(this["RegState"]));
            }
            set {
                this["RegState"] = value;
            }
        }
        
        /// <summary>
        /// RegAddress1 and RegAddress2 use separate keys; a second address line left unset reads as
        /// an empty string, not null.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RegAddress1 {
            get {
                return ((string)(this["RegAddress1"]));
            }
            set {
                this["RegAddress1"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RegAddress2 {
            get {
                return ((string)(this["RegAddress2"]));
            }
            set {
                this["RegAddress2"] = value;
            }
        }
        
        /// <summary>
        /// Kept as a string, so values with leading zeros or letters survive unchanged.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RegZip {
            get {
                return ((string)(this["RegZip"]));
            }
            set {
                this["RegZip"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RegCountry {
            get {
                return ((string)(this["RegCountry"]));
            }
            set {
                this["RegCountry"] = value;
            }
        }
        
        /// <summary>
        /// Last of the Reg group; like the rest it is user-scoped, so it goes to the per-user
        /// config and not the application config.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RegPurchasedFrom {
            get {
                return ((string)(this["RegPurchasedFrom"]));
            }
            set {
                this["RegPurchasedFrom"] = value;
            }
        }
        
        /// <summary>
        /// Application-scoped, so it has no setter and Save never writes it. The value comes from
        /// the application's config file, or else from this default, which names the SQLite data
        /// source persistence.db with no directory part.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("data source=\"persistence.db\"")]
        public string persistenceConnectionString {
            get {
                return ((string)(this["persistenceConnectionString"]));
            }
        }
        
        /// <summary>
        /// Defaults to false; it is stored apart from ShouldHighlightCorrectAnswer below, so
        /// nothing in this class stops both from being true at once.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShouldShowCorrectAnswerOnly {
            get {
                return ((bool)(this["ShouldShowCorrectAnswerOnly"]));
            }
            set {
                this["ShouldShowCorrectAnswerOnly"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShouldHighlightCorrectAnswer {
            get {
                return ((bool)(this["ShouldHighlightCorrectAnswer"]));
            }
            set {
                this["ShouldHighlightCorrectAnswer"] = value;
            }
        }
        
        /// <summary>
        /// Login and Password below are ordinary user-scoped strings with empty defaults, persisted
        /// the same way as every other user setting here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Login {
            get {
                return ((string)(this["Login"]));
            }
            set {
                this["Login"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Password {
            get {
                return ((string)(this["Password"]));
            }
            set {
                this["Password"] = value;
            }
        }
        
        /// <summary>
        /// StudentName and StudentEmail default to empty strings; an empty value cannot tell "never
        /// stored" apart from "stored empty".
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string StudentName {
            get {
                return ((string)(this["StudentName"]));
            }
            set {
                this["StudentName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string StudentEmail {
            get {
                return ((string)(this["StudentEmail"]));
            }
            set {
                this["StudentEmail"] = value;
            }
        }
        
        /// <summary>
        /// A single string for the whole address, stored under its own key apart from the five Mail
        /// fields that follow.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MailingAddress {
            get {
                return ((string)(this["MailingAddress"]));
            }
            set {
                this["MailingAddress"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to false; once set to true and saved, it stays true for this user until
        /// assigned again, since nothing in this class resets it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AlreadySearchedFor13And14Codes {
            get {
                return ((bool)(this["AlreadySearchedFor13And14Codes"]));
            }
            set {
                this["AlreadySearchedFor13And14Codes"] = value;
            }
        }
        
        /// <summary>
        /// MailStreetAddress through MailCountry hold the same five parts that
        /// IObvalorSchoolXMLRPC.EmailScore takes as mailStreetAddress through mailCountry; each
        /// defaults to an empty string.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MailStreetAddress {
            get {
                return ((string)(this["MailStreetAddress"]));
            }
            set {
                this["MailStreetAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MailCity {
            get {
                return ((string)(this["MailCity"]));
            }
            set {
                this["MailCity"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MailState {
            get {
                return ((string)(this["MailState"]));
            }
            set {
                this["MailState"] = value;
            }
        }
        
        /// <summary>
        /// Kept as a string like RegZip, so postal codes with letters or leading zeros are not
        /// altered.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MailZip {
            get {
                return ((string)(this["MailZip"]));
            }
            set {
                this["MailZip"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MailCountry {
            get {
                return ((string)(this["MailCountry"]));
            }
            set {
                this["MailCountry"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to false when no saved value exists.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShouldDisplayFiguresUsingExternalViewer {
            get {
                return ((bool)(this["ShouldDisplayFiguresUsingExternalViewer"]));
            }
            set {
                this["ShouldDisplayFiguresUsingExternalViewer"] = value;
            }
        }

        /// <summary>
        /// The constructor body is empty because the base class reads stored values lazily, on the
        /// first property access.
        /// </summary>
        public Settings() {
        }

        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }

        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
    }
}
