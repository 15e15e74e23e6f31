namespace VALNOTRA.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VALNOTRA.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ANS_CMD_ERR {
            get {
                return ResourceManager.GetString("ANS_CMD_ERR", resourceCulture);
            }
        }
        
        internal static string ANS_DEV_NOT_RESPOND {
            get {
                return ResourceManager.GetString("ANS_DEV_NOT_RESPOND", resourceCulture);
            }
        }
        
        internal static string ANS_ERR {
            get {
                return ResourceManager.GetString("ANS_ERR", resourceCulture);
            }
        }
        
        internal static string ANS_NOT_RESPOND {
            get {
                return ResourceManager.GetString("ANS_NOT_RESPOND", resourceCulture);
            }
        }
        
        internal static string ANS_TIMEOUT_ERR {
            get {
                return ResourceManager.GetString("ANS_TIMEOUT_ERR", resourceCulture);
            }
        }
        
        internal static string AnsCmdErr {
            get {
                return ResourceManager.GetString("AnsCmdErr", resourceCulture);
            }
        }
        
        internal static string AnsCmdUnk {
            get {
                return ResourceManager.GetString("AnsCmdUnk", resourceCulture);
            }
        }
        
        internal static string AnsDevNotRespond {
            get {
                return ResourceManager.GetString("AnsDevNotRespond", resourceCulture);
            }
        }
        
        internal static string AnsErr {
            get {
                return ResourceManager.GetString("AnsErr", resourceCulture);
            }
        }
        
        internal static string AnsNotRespond {
            get {
                return ResourceManager.GetString("AnsNotRespond", resourceCulture);
            }
        }
        
        internal static string AnsProtectProblem {
            get {
                return ResourceManager.GetString("AnsProtectProblem", resourceCulture);
            }
        }
        
        internal static string AnsRegInCSErr {
            get {
                return ResourceManager.GetString("AnsRegInCSErr", resourceCulture);
            }
        }
        
        internal static string AnsRegInCSExists {
            get {
                return ResourceManager.GetString("AnsRegInCSExists", resourceCulture);
            }
        }
        
        internal static string AnsTimeoutErr {
            get {
                return ResourceManager.GetString("AnsTimeoutErr", resourceCulture);
            }
        }
        
        internal static string AppClosed {
            get {
                return ResourceManager.GetString("AppClosed", resourceCulture);
            }
        }
        
        internal static string AppFullName {
            get {
                return ResourceManager.GetString("AppFullName", resourceCulture);
            }
        }
        
        internal static string AppOpen {
            get {
                return ResourceManager.GetString("AppOpen", resourceCulture);
            }
        }
        
        internal static string AppTitle {
            get {
                return ResourceManager.GetString("AppTitle", resourceCulture);
            }
        }
        
        internal static string Auto {
            get {
                return ResourceManager.GetString("Auto", resourceCulture);
            }
        }
        
        internal static string CalcInByteStafError {
            get {
                return ResourceManager.GetString("CalcInByteStafError", resourceCulture);
            }
        }
        
        internal static string CalcInCRCError {
            get {
                return ResourceManager.GetString("CalcInCRCError", resourceCulture);
            }
        }
        
        internal static string CalcInDeCryptError {
            get {
                return ResourceManager.GetString("CalcInDeCryptError", resourceCulture);
            }
        }
        
        internal static string CalcOutByteStafError {
            get {
                return ResourceManager.GetString("CalcOutByteStafError", resourceCulture);
            }
        }
        
        internal static string CalcOutCRCError {
            get {
                return ResourceManager.GetString("CalcOutCRCError", resourceCulture);
            }
        }
        
        internal static string CalcOutCryptError {
            get {
                return ResourceManager.GetString("CalcOutCryptError", resourceCulture);
            }
        }
        
        internal static string CardNotFound {
            get {
                return ResourceManager.GetString("CardNotFound", resourceCulture);
            }
        }
        
        internal static string CheckBeginQ {
            get {
                return ResourceManager.GetString("CheckBeginQ", resourceCulture);
            }
        }
        
        internal static string CheckComplete {
            get {
                return ResourceManager.GetString("CheckComplete", resourceCulture);
            }
        }
        
        internal static string CheckEvent {
            get {
                return ResourceManager.GetString("CheckEvent", resourceCulture);
            }
        }
        
        internal static string ContinueCheckQ {
            get {
                return ResourceManager.GetString("ContinueCheckQ", resourceCulture);
            }
        }
        
        internal static string ControlInit {
            get {
                return ResourceManager.GetString("ControlInit", resourceCulture);
            }
        }
        
        internal static string ControlOff {
            get {
                return ResourceManager.GetString("ControlOff", resourceCulture);
            }
        }
        
        internal static string ControlOn {
            get {
                return ResourceManager.GetString("ControlOn", resourceCulture);
            }
        }
        
        internal static string DBConnected {
            get {
                return ResourceManager.GetString("DBConnected", resourceCulture);
            }
        }
        
        internal static string DBConnectError {
            get {
                return ResourceManager.GetString("DBConnectError", resourceCulture);
            }
        }
        
        internal static string Developed {
            get {
                return ResourceManager.GetString("Developed", resourceCulture);
            }
        }
        
        internal static string DOW_Friday {
            get {
                return ResourceManager.GetString("DOW_Friday", resourceCulture);
            }
        }
        
        internal static string DoW_Monday {
            get {
                return ResourceManager.GetString("DoW_Monday", resourceCulture);
            }
        }
        
        internal static string DOW_Saturday {
            get {
                return ResourceManager.GetString("DOW_Saturday", resourceCulture);
            }
        }
        
        internal static string DOW_Sunday {
            get {
                return ResourceManager.GetString("DOW_Sunday", resourceCulture);
            }
        }
        
        internal static string DOW_Thursday {
            get {
                return ResourceManager.GetString("DOW_Thursday", resourceCulture);
            }
        }
        
        internal static string DOW_Tuesday {
            get {
                return ResourceManager.GetString("DOW_Tuesday", resourceCulture);
            }
        }
        
        internal static string DOW_Wednesday {
            get {
                return ResourceManager.GetString("DOW_Wednesday", resourceCulture);
            }
        }
        
        internal static string ElementMissingFindOther {
            get {
                return ResourceManager.GetString("ElementMissingFindOther", resourceCulture);
            }
        }
        
        internal static string ElementMustBeSelected {
            get {
                return ResourceManager.GetString("ElementMustBeSelected", resourceCulture);
            }
        }
        
        internal static string ElementNotFound {
            get {
                return ResourceManager.GetString("ElementNotFound", resourceCulture);
            }
        }
        
        internal static string Error_IncorrectValue {
            get {
                return ResourceManager.GetString("Error_IncorrectValue", resourceCulture);
            }
        }
        
        internal static string ErrorAddCommand {
            get {
                return ResourceManager.GetString("ErrorAddCommand", resourceCulture);
            }
        }
        
        internal static string ErrorAddEvent {
            get {
                return ResourceManager.GetString("ErrorAddEvent", resourceCulture);
            }
        }
        
        internal static string ErrorCreateFile {
            get {
                return ResourceManager.GetString("ErrorCreateFile", resourceCulture);
            }
        }
        
        internal static string ErrorGetAttribute {
            get {
                return ResourceManager.GetString("ErrorGetAttribute", resourceCulture);
            }
        }
        
        internal static string ErrorGetNextID {
            get {
                return ResourceManager.GetString("ErrorGetNextID", resourceCulture);
            }
        }
        
        internal static string ErrorLoadEventPopupMenu {
            get {
                return ResourceManager.GetString("ErrorLoadEventPopupMenu", resourceCulture);
            }
        }
        
        internal static string ErrorLoadScriptFile {
            get {
                return ResourceManager.GetString("ErrorLoadScriptFile", resourceCulture);
            }
        }
        
        internal static string ErrorLoadShablons {
            get {
                return ResourceManager.GetString("ErrorLoadShablons", resourceCulture);
            }
        }
        
        internal static string ErrorMoveNode {
            get {
                return ResourceManager.GetString("ErrorMoveNode", resourceCulture);
            }
        }
        
        internal static string ErrorOpenRef {
            get {
                return ResourceManager.GetString("ErrorOpenRef", resourceCulture);
            }
        }
        
        internal static string ErrorScriptThread {
            get {
                return ResourceManager.GetString("ErrorScriptThread", resourceCulture);
            }
        }
        
        internal static string ErrorSetLastRunValues {
            get {
                return ResourceManager.GetString("ErrorSetLastRunValues", resourceCulture);
            }
        }
        
        internal static string ErrorToDBJournal {
            get {
                return ResourceManager.GetString("ErrorToDBJournal", resourceCulture);
            }
        }
        
        internal static string ExecErrorPingCmd {
            get {
                return ResourceManager.GetString("ExecErrorPingCmd", resourceCulture);
            }
        }
        
        internal static string ExecutedCommand {
            get {
                return ResourceManager.GetString("ExecutedCommand", resourceCulture);
            }
        }
        
        internal static string ExecutingCommand {
            get {
                return ResourceManager.GetString("ExecutingCommand", resourceCulture);
            }
        }
        
        internal static string ExecutingCommandError {
            get {
                return ResourceManager.GetString("ExecutingCommandError", resourceCulture);
            }
        }
        
        internal static string FilialCode {
            get {
                return ResourceManager.GetString("FilialCode", resourceCulture);
            }
        }
        
        internal static string FromGuard {
            get {
                return ResourceManager.GetString("FromGuard", resourceCulture);
            }
        }
        
        internal static string ImposibleOpenLogFile {
            get {
                return ResourceManager.GetString("ImposibleOpenLogFile", resourceCulture);
            }
        }
        
        internal static string ImpossibleSendCmd1 {
            get {
                return ResourceManager.GetString("ImpossibleSendCmd1", resourceCulture);
            }
        }
        
        internal static string ImpossibleSendCmd2 {
            get {
                return ResourceManager.GetString("ImpossibleSendCmd2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Internet_Update {
            get {
                object obj = ResourceManager.GetObject("Internet_Update", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string IPAddress {
            get {
                return ResourceManager.GetString("IPAddress", resourceCulture);
            }
        }
        
        internal static string IPPort {
            get {
                return ResourceManager.GetString("IPPort", resourceCulture);
            }
        }
        
        internal static string LogFile {
            get {
                return ResourceManager.GetString("LogFile", resourceCulture);
            }
        }
        
        internal static string MustBeNodes {
            get {
                return ResourceManager.GetString("MustBeNodes", resourceCulture);
            }
        }
        
        internal static string MustStopRunScript {
            get {
                return ResourceManager.GetString("MustStopRunScript", resourceCulture);
            }
        }
        
        internal static string Noauto {
            get {
                return ResourceManager.GetString("Noauto", resourceCulture);
            }
        }
        
        internal static string NotFindElementAddr {
            get {
                return ResourceManager.GetString("NotFindElementAddr", resourceCulture);
            }
        }
        
        internal static string NotSet {
            get {
                return ResourceManager.GetString("NotSet", resourceCulture);
            }
        }
        
        internal static string NullValueDetect {
            get {
                return ResourceManager.GetString("NullValueDetect", resourceCulture);
            }
        }
        
        internal static string ObjRecsError {
            get {
                return ResourceManager.GetString("ObjRecsError", resourceCulture);
            }
        }
        
        internal static string ObjRecsOk {
            get {
                return ResourceManager.GetString("ObjRecsOk", resourceCulture);
            }
        }
        
        internal static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        internal static string OfferStopCheckQ {
            get {
                return ResourceManager.GetString("OfferStopCheckQ", resourceCulture);
            }
        }
        
        internal static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }
        
        internal static string On2 {
            get {
                return ResourceManager.GetString("On2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Open {
            get {
                object obj = ResourceManager.GetObject("Open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string QuestionCloseApp {
            get {
                return ResourceManager.GetString("QuestionCloseApp", resourceCulture);
            }
        }
        
        internal static string QuestionDeleteRecord {
            get {
                return ResourceManager.GetString("QuestionDeleteRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rename {
            get {
                object obj = ResourceManager.GetObject("Rename", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ReplaceQ {
            get {
                return ResourceManager.GetString("ReplaceQ", resourceCulture);
            }
        }
        
        internal static string ReturnControl {
            get {
                return ResourceManager.GetString("ReturnControl", resourceCulture);
            }
        }
        
        internal static string RunEvent {
            get {
                return ResourceManager.GetString("RunEvent", resourceCulture);
            }
        }
        
        internal static string ScriptMustBeLoaded {
            get {
                return ResourceManager.GetString("ScriptMustBeLoaded", resourceCulture);
            }
        }
        
        internal static string ScriptThreadStarted {
            get {
                return ResourceManager.GetString("ScriptThreadStarted", resourceCulture);
            }
        }
        
        internal static string ScriptThreadStoped {
            get {
                return ResourceManager.GetString("ScriptThreadStoped", resourceCulture);
            }
        }
        
        internal static string SCSConnected {
            get {
                return ResourceManager.GetString("SCSConnected", resourceCulture);
            }
        }
        
        internal static string SCSNotConnected {
            get {
                return ResourceManager.GetString("SCSNotConnected", resourceCulture);
            }
        }
        
        internal static string SCSRegOK {
            get {
                return ResourceManager.GetString("SCSRegOK", resourceCulture);
            }
        }
        
        internal static string VALNOTRA_Shablons_xml {
            get {
                return ResourceManager.GetString("VALNOTRA_Shablons_xml", resourceCulture);
            }
        }
        
        internal static string setNodeSubtype3RunFl {
            get {
                return ResourceManager.GetString("setNodeSubtype3RunFl", resourceCulture);
            }
        }
        
        internal static string StartEvent {
            get {
                return ResourceManager.GetString("StartEvent", resourceCulture);
            }
        }
        
        internal static string StopDBConnection {
            get {
                return ResourceManager.GetString("StopDBConnection", resourceCulture);
            }
        }
        
        internal static string StopEvent {
            get {
                return ResourceManager.GetString("StopEvent", resourceCulture);
            }
        }
        
        internal static string StopSocketThread {
            get {
                return ResourceManager.GetString("StopSocketThread", resourceCulture);
            }
        }
        
        internal static string ThreadError2 {
            get {
                return ResourceManager.GetString("ThreadError2", resourceCulture);
            }
        }
        
        internal static string ThreadError3 {
            get {
                return ResourceManager.GetString("ThreadError3", resourceCulture);
            }
        }
        
        internal static string ToGuard {
            get {
                return ResourceManager.GetString("ToGuard", resourceCulture);
            }
        }
        
        internal static string UnBlock {
            get {
                return ResourceManager.GetString("UnBlock", resourceCulture);
            }
        }
        
        internal static string UnknownEvent {
            get {
                return ResourceManager.GetString("UnknownEvent", resourceCulture);
            }
        }
        
        internal static string UnknownRef {
            get {
                return ResourceManager.GetString("UnknownRef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap User_4_Security {
            get {
                object obj = ResourceManager.GetObject("User_4_Security", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ValueIncorrect {
            get {
                return ResourceManager.GetString("ValueIncorrect", resourceCulture);
            }
        }
        
        internal static string ValueMoreThen65000 {
            get {
                return ResourceManager.GetString("ValueMoreThen65000", resourceCulture);
            }
        }
    }
}
