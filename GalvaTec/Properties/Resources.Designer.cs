namespace GalvaTec.Properties {
    using System.Diagnostics;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой VS-проект.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GalvaTec.Properties.Resources", typeof(Resources).Assembly);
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
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Backup начался.
        /// </summary>
        internal static string backup_begining {
            get {
                return ResourceManager.GetString("backup_begining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка backup.
        /// </summary>
        internal static string backup_error {
            get {
                return ResourceManager.GetString("backup_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при создании записи в JournalSS.
        /// </summary>
        internal static string backup_logerror {
            get {
                return ResourceManager.GetString("backup_logerror", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при запуске backup.
        /// </summary>
        internal static string backup_logfileerror {
            get {
                return ResourceManager.GetString("backup_logfileerror", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на backup удачен.
        /// </summary>
        internal static string backup_ok {
            get {
                return ResourceManager.GetString("backup_ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден путь {0}.
        /// </summary>
        internal static string backup_path_not_found {
            get {
                return ResourceManager.GetString("backup_path_not_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wrong byte staffing control.
        /// </summary>
        internal static string CalcInByteStafError {
            get {
                return ResourceManager.GetString("CalcInByteStafError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wrong checksum.
        /// </summary>
        internal static string CalcInCRCError {
            get {
                return ResourceManager.GetString("CalcInCRCError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка вызова fillElObjectData.
        /// </summary>
        internal static string checkLicencefillElObjectData_Error {
            get {
                return ResourceManager.GetString("checkLicencefillElObjectData_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при удалении архивного журнала.
        /// </summary>
        internal static string clearJournal_error {
            get {
                return ResourceManager.GetString("clearJournal_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Not found in clientList.
        /// </summary>
        internal static string Client_not_created {
            get {
                return ResourceManager.GetString("Client_not_created", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Not found in clientList. tcpAddr [{0}] tcpPort [{1}] tcpClientCode [{2}].
        /// </summary>
        internal static string Client_not_created_Full {
            get {
                return ResourceManager.GetString("Client_not_created_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DB.
        /// </summary>
        internal static string db {
            get {
                return ResourceManager.GetString("db", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на в секции &lt;DB&gt; не найден тег &lt;{0}&gt;.
        /// </summary>
        internal static string db_not_found {
            get {
                return ResourceManager.GetString("db_not_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при запуске dbThread.
        /// </summary>
        internal static string dbThread_error {
            get {
                return ResourceManager.GetString("dbThread_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка decodeMessage. 0x{0} [{1}].
        /// </summary>
        internal static string decodeMessage_error {
            get {
                return ResourceManager.GetString("decodeMessage_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка записи архивного журнала.
        /// </summary>
        internal static string ErrorToDBJournal {
            get {
                return ResourceManager.GetString("ErrorToDBJournal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код объекта.
        /// </summary>
        internal static string filialCode {
            get {
                return ResourceManager.GetString("filialCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при заполнении fillChannels.
        /// </summary>
        internal static string fillChannels_error {
            get {
                return ResourceManager.GetString("fillChannels_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заполнен ElementList. Число элементов {0}.
        /// </summary>
        internal static string Filled_ElObject {
            get {
                return ResourceManager.GetString("Filled_ElObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заполнен Elog_type_list. Число типов {0}.
        /// </summary>
        internal static string Filled_elog_type {
            get {
                return ResourceManager.GetString("Filled_elog_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заполнен mssIP [{1}] mssPort [{2}] mssEnabled [{3}].
        /// </summary>
        internal static string Filled_mssAddresses {
            get {
                return ResourceManager.GetString("Filled_mssAddresses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при заполнении Filled_mssAddresses.
        /// </summary>
        internal static string Filled_mssAddresses_error {
            get {
                return ResourceManager.GetString("Filled_mssAddresses_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заполнен StatusType_list. Число статусов {0}.
        /// </summary>
        internal static string Filled_Statustype {
            get {
                return ResourceManager.GetString("Filled_Statustype", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заполнен список syncDevList для всех каналов SyncChannel.
        /// </summary>
        internal static string Filled_syncChannels_all_devs {
            get {
                return ResourceManager.GetString("Filled_syncChannels_all_devs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подготовлено SyncChannels [{0}]. Становлено [{1}].
        /// </summary>
        internal static string Filled_syncChannels_count {
            get {
                return ResourceManager.GetString("Filled_syncChannels_count", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В канале [{0}]. засинхронизированных объектов [{1}].
        /// </summary>
        internal static string Filled_syncChannels_devsinSyncChannel {
            get {
                return ResourceManager.GetString("Filled_syncChannels_devsinSyncChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заполнен список tcpfilterAddresses [{0}].
        /// </summary>
        internal static string Filled_tcpFilter {
            get {
                return ResourceManager.GetString("Filled_tcpFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при заполнении tcpfilterAddresses.
        /// </summary>
        internal static string Filled_tcpFilter_error {
            get {
                return ResourceManager.GetString("Filled_tcpFilter_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заполнен velIndex.
        /// </summary>
        internal static string Filled_velIndex {
            get {
                return ResourceManager.GetString("Filled_velIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка вызова fillElObjectData.
        /// </summary>
        internal static string fillElObjectData_error {
            get {
                return ResourceManager.GetString("fillElObjectData_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка вызова fillElogTypeData.
        /// </summary>
        internal static string fillElogTypeData_error {
            get {
                return ResourceManager.GetString("fillElogTypeData_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка вызова fillStatusTypeData.
        /// </summary>
        internal static string fillStatusTypeData_error {
            get {
                return ResourceManager.GetString("fillStatusTypeData_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка вызова fillvelIndexData.
        /// </summary>
        internal static string fillvelIndexData_error {
            get {
                return ResourceManager.GetString("fillvelIndexData_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка вызова velIndexDataChild.
        /// </summary>
        internal static string fillvelIndexDataChild_error {
            get {
                return ResourceManager.GetString("fillvelIndexDataChild_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В каталоге {0} не найден gbak.exe.
        /// </summary>
        internal static string gbak_not_found {
            get {
                return ResourceManager.GetString("gbak_not_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при GetDeviceListHttp.
        /// </summary>
        internal static string getDeviceList_error {
            get {
                return ResourceManager.GetString("getDeviceList_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предупреждение при заполнении elog_type. Не заполнено параметров у {0}.
        /// </summary>
        internal static string getElogTypeDo_warning_elog_type {
            get {
                return ResourceManager.GetString("getElogTypeDo_warning_elog_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка getrStatusToPriority.
        /// </summary>
        internal static string getStatusToPriority_error {
            get {
                return ResourceManager.GetString("getStatusToPriority_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Статус {0} не найден getStatusToPriority.
        /// </summary>
        internal static string getStatusToPriority_not_found {
            get {
                return ResourceManager.GetString("getStatusToPriority_not_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HTTP ClientIP [{0}]  [{1}] получен код [{2}].
        /// </summary>
        internal static string HTTP_client_error {
            get {
                return ResourceManager.GetString("HTTP_client_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HTTP новый поток запущен с номером {0}.
        /// </summary>
        internal static string HTTP_started_Port {
            get {
                return ResourceManager.GetString("HTTP_started_Port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HTTP новый [{0}] ошибка запуска.
        /// </summary>
        internal static string HTTP_starting_error_Port {
            get {
                return ResourceManager.GetString("HTTP_starting_error_Port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HTTP поток остановлен.
        /// </summary>
        internal static string HTTP_stoped {
            get {
                return ResourceManager.GetString("HTTP_stoped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HTTP команда сброса тревоги inMess = [{0}].
        /// </summary>
        internal static string httpAlarmOffCmdAttemt {
            get {
                return ResourceManager.GetString("httpAlarmOffCmdAttemt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HTTP команда сброса тревоги  inMess = [{0}] успешно обработана.
        /// </summary>
        internal static string httpAlarmOffCmdOk {
            get {
                return ResourceManager.GetString("httpAlarmOffCmdOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка httpcmdAlarmOff cmd=8.
        /// </summary>
        internal static string httpcmdAlarmOff_error {
            get {
                return ResourceManager.GetString("httpcmdAlarmOff_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка httpcmdDirect, cmd=2.
        /// </summary>
        internal static string httpcmdDirect_error {
            get {
                return ResourceManager.GetString("httpcmdDirect_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка httpcmdFromGuard, cmd=4.
        /// </summary>
        internal static string httpcmdFromGuard_error {
            get {
                return ResourceManager.GetString("httpcmdFromGuard_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка httpcmdGetDevices, cmd=7.
        /// </summary>
        internal static string httpcmdGetDevices_error {
            get {
                return ResourceManager.GetString("httpcmdGetDevices_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка httpcmdGetElements, cmd=3.
        /// </summary>
        internal static string httpcmdGetElements_error {
            get {
                return ResourceManager.GetString("httpcmdGetElements_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка httpcmdGetElementsRef, cmd=3.
        /// </summary>
        internal static string httpcmdGetElementsRef_error {
            get {
                return ResourceManager.GetString("httpcmdGetElementsRef_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка httpcmdGetImage.
        /// </summary>
        internal static string httpcmdGetImage_error {
            get {
                return ResourceManager.GetString("httpcmdGetImage_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка httpcmdGetJournal.
        /// </summary>
        internal static string httpcmdGetJournal_error {
            get {
                return ResourceManager.GetString("httpcmdGetJournal_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка httpcmdGetJournalTypes, cmd=20.
        /// </summary>
        internal static string httpcmdGetJournalTypes_error {
            get {
                return ResourceManager.GetString("httpcmdGetJournalTypes_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка httpcmdGetLicence, cmd=16.
        /// </summary>
        internal static string httpcmdGetLicence_error {
            get {
                return ResourceManager.GetString("httpcmdGetLicence_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка httpcmdGetOtherMSS, cmd=13.
        /// </summary>
        internal static string httpcmdGetOtherMSS_error {
            get {
                return ResourceManager.GetString("httpcmdGetOtherMSS_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка httpcmdGetStat.
        /// </summary>
        internal static string httpcmdGetStat_error {
            get {
                return ResourceManager.GetString("httpcmdGetStat_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка httpcmdGetStatusTypes, cmd=18.
        /// </summary>
        internal static string httpcmdGetStatusTypes_error {
            get {
                return ResourceManager.GetString("httpcmdGetStatusTypes_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка httpcmdMask, cmd=5.
        /// </summary>
        internal static string httpcmdMask_error {
            get {
                return ResourceManager.GetString("httpcmdMask_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка httpcmdOnGuard, cmd=1.
        /// </summary>
        internal static string httpcmdOnGuard_error {
            get {
                return ResourceManager.GetString("httpcmdOnGuard_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка httpcmdRelay.
        /// </summary>
        internal static string httpcmdRelay_error {
            get {
                return ResourceManager.GetString("httpcmdRelay_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка httpcmdxmlGetLog.
        /// </summary>
        internal static string httpcmdxmlGetLog_error {
            get {
                return ResourceManager.GetString("httpcmdxmlGetLog_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HTTP команда прямого управления inMess = [{0}].
        /// </summary>
        internal static string httpDirectCmdAttemt {
            get {
                return ResourceManager.GetString("httpDirectCmdAttemt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HTTP команда прямого управления inMess = [{0}] успешно обработана.
        /// </summary>
        internal static string httpDirectCmdOk {
            get {
                return ResourceManager.GetString("httpDirectCmdOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HTTP команда снятия  из под охраны inMess = [{0}].
        /// </summary>
        internal static string httpFromGuardAttemt {
            get {
                return ResourceManager.GetString("httpFromGuardAttemt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HTTP команда снятия  из под охраны inMess = [{0}] успешно обработана.
        /// </summary>
        internal static string httpFromGuardOk {
            get {
                return ResourceManager.GetString("httpFromGuardOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HTTP новая команда маскирования-размаскирования inMess = [{0}].
        /// </summary>
        internal static string httpMaskCmdAttemt {
            get {
                return ResourceManager.GetString("httpMaskCmdAttemt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HTTP команда маскирования-размаскирования inMess = [{0}] успешно обработана.
        /// </summary>
        internal static string httpMaskCmdOk {
            get {
                return ResourceManager.GetString("httpMaskCmdOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HTTP команда управления реле inMess = [{0}].
        /// </summary>
        internal static string httpRelayCmdAttemt {
            get {
                return ResourceManager.GetString("httpRelayCmdAttemt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HTTP команда управления реле inMess = [{0}] успешно обработана.
        /// </summary>
        internal static string httpRelayCmdOk {
            get {
                return ResourceManager.GetString("httpRelayCmdOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HTTP команда установки под охрану inMess = [{0}].
        /// </summary>
        internal static string httpToGuardAttemt {
            get {
                return ResourceManager.GetString("httpToGuardAttemt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HTTP команда установки под охрану inMess = [{0}] успешно обработана.
        /// </summary>
        internal static string httpToGuardOk {
            get {
                return ResourceManager.GetString("httpToGuardOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверное значение blocked (только 0 или 1).
        /// </summary>
        internal static string Incorrect_value_blocked {
            get {
                return ResourceManager.GetString("Incorrect_value_blocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Incorrect data.
        /// </summary>
        internal static string IncorrectData {
            get {
                return ResourceManager.GetString("IncorrectData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка вызова ischild для {0}{1}{2} {3}.
        /// </summary>
        internal static string isChild_error {
            get {
                return ResourceManager.GetString("isChild_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при запуске и стабильной работе LIC.
        /// </summary>
        internal static string LIC_error {
            get {
                return ResourceManager.GetString("LIC_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LIC поток остановлен.
        /// </summary>
        internal static string LIC_stoped {
            get {
                return ResourceManager.GetString("LIC_stoped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не установлено соединение с БД для полного чтения лицензии.
        /// </summary>
        internal static string licDBNotConnected {
            get {
                return ResourceManager.GetString("licDBNotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Службой получено бездубликатное значение КС.
        /// </summary>
        internal static string licFullReadDemoMode {
            get {
                return ResourceManager.GetString("licFullReadDemoMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Считывание данных лицензионного ключа. Подождите...
        /// </summary>
        internal static string licFullReadindData {
            get {
                return ResourceManager.GetString("licFullReadindData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Полное чтение выявило ошибку ключа.
        /// </summary>
        internal static string licFullReadKeyError {
            get {
                return ResourceManager.GetString("licFullReadKeyError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение завершено успешно.
        /// </summary>
        internal static string licFullReadOK {
            get {
                return ResourceManager.GetString("licFullReadOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Службой получен работоспособный ключ M.
        /// </summary>
        internal static string licFullReadOnlineMode {
            get {
                return ResourceManager.GetString("licFullReadOnlineMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ключ.
        /// </summary>
        internal static string lickey {
            get {
                return ResourceManager.GetString("lickey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Службой не обнаружен LK-ключ и соотвествующие реквизиты не занесены в БД.
        /// </summary>
        internal static string licKeyNotFount {
            get {
                return ResourceManager.GetString("licKeyNotFount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отказано в доступе к ресурсам управления и контроля.
        /// </summary>
        internal static string licMaskDenied {
            get {
                return ResourceManager.GetString("licMaskDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество введенных в БД ИУ больше разрешенного лицензией.
        /// </summary>
        internal static string licMoreThenMaxA {
            get {
                return ResourceManager.GetString("licMoreThenMaxA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество введенных в БД УУ больше разрешенного лицензией.
        /// </summary>
        internal static string licMoreThenMaxD {
            get {
                return ResourceManager.GetString("licMoreThenMaxD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество введенных в БД адаптеров больше разрешенного лицензией.
        /// </summary>
        internal static string licMoreThenMaxK {
            get {
                return ResourceManager.GetString("licMoreThenMaxK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В основном процессе соединение с БД установлено.
        /// </summary>
        internal static string Main_DB_connected {
            get {
                return ResourceManager.GetString("Main_DB_connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В основном процессе не обнаружено соединение с БД.
        /// </summary>
        internal static string Main_DB_connected_error {
            get {
                return ResourceManager.GetString("Main_DB_connected_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Main_DB поток запущен.
        /// </summary>
        internal static string Main_DB_thread_started {
            get {
                return ResourceManager.GetString("Main_DB_thread_started", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Main_DB поток остановлен.
        /// </summary>
        internal static string Main_DB_thread_stoped {
            get {
                return ResourceManager.GetString("Main_DB_thread_stoped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MSS ClientIP [{0}]  [{1}] получен код [{2}].
        /// </summary>
        internal static string MSS_client_error {
            get {
                return ResourceManager.GetString("MSS_client_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MSS новый поток запущен с номером {0}.
        /// </summary>
        internal static string MSS_started_Port {
            get {
                return ResourceManager.GetString("MSS_started_Port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MSS новый [{0}] ошибка запуска.
        /// </summary>
        internal static string MSS_starting_error_Port {
            get {
                return ResourceManager.GetString("MSS_starting_error_Port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MSS поток остановлен.
        /// </summary>
        internal static string MSS_stoped {
            get {
                return ResourceManager.GetString("MSS_stoped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при передачи сообщения от MSS объекту в CC.
        /// </summary>
        internal static string msssendMessageError {
            get {
                return ResourceManager.GetString("msssendMessageError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на No db connection. No fillElObjectData filled.
        /// </summary>
        internal static string No_DB_connection_No_fillElObjectData_filled {
            get {
                return ResourceManager.GetString("No_DB_connection_No_fillElObjectData_filled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на No db connection. No fillElogTypeData filled.
        /// </summary>
        internal static string No_DB_connection_No_fillElogTypeData_filled {
            get {
                return ResourceManager.GetString("No_DB_connection_No_fillElogTypeData_filled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на No db connection. No fillStatusTypeData filled.
        /// </summary>
        internal static string No_DB_connection_No_fillStatusTypeData_filled {
            get {
                return ResourceManager.GetString("No_DB_connection_No_fillStatusTypeData_filled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на No db connection. No velIndex filled.
        /// </summary>
        internal static string No_DB_connection_No_velIndex_filled {
            get {
                return ResourceManager.GetString("No_DB_connection_No_velIndex_filled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wrong inverted checksum.
        /// </summary>
        internal static string OutCRC_error {
            get {
                return ResourceManager.GetString("OutCRC_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Decryption error.
        /// </summary>
        internal static string OutCrypt_eror {
            get {
                return ResourceManager.GetString("OutCrypt_eror", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Outlen &lt; 23.
        /// </summary>
        internal static string OutProc_0x01_0x04_eror {
            get {
                return ResourceManager.GetString("OutProc_0x01_0x04_eror", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при выполнении procReceiveData_Decpypt.
        /// </summary>
        internal static string procReceiveData_Decpypt_error {
            get {
                return ResourceManager.GetString("procReceiveData_Decpypt_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при выполнении procReceiveData.
        /// </summary>
        internal static string procReceiveData_error {
            get {
                return ResourceManager.GetString("procReceiveData_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка procStatusElObject.
        /// </summary>
        internal static string procStatusElObject_error {
            get {
                return ResourceManager.GetString("procStatusElObject_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка runSQL.
        /// </summary>
        internal static string runSQL_error {
            get {
                return ResourceManager.GetString("runSQL_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при выполнении в нити runSQL {0}: {1}.
        /// </summary>
        internal static string runSQL_error_sqlerror {
            get {
                return ResourceManager.GetString("runSQL_error_sqlerror", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка выполнения в нити runSQL {0}.
        /// </summary>
        internal static string runSQL_error_sqltext {
            get {
                return ResourceManager.GetString("runSQL_error_sqltext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [{0}] SC поток запущен.
        /// </summary>
        internal static string sc_started {
            get {
                return ResourceManager.GetString("sc_started", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [{0}] SC поток остановлен.
        /// </summary>
        internal static string sc_stoped {
            get {
                return ResourceManager.GetString("sc_stoped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [{0}] В SCDB обнаружено соединение.
        /// </summary>
        internal static string SCDB_connected {
            get {
                return ResourceManager.GetString("SCDB_connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [{0}] В SCDB не обнаружено соединение.
        /// </summary>
        internal static string SCDB_connected_error {
            get {
                return ResourceManager.GetString("SCDB_connected_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [{0}] SCDB поток запущен.
        /// </summary>
        internal static string SCDB_started {
            get {
                return ResourceManager.GetString("SCDB_started", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [{0}] SCDB поток остановлен.
        /// </summary>
        internal static string SCDB_stoped {
            get {
                return ResourceManager.GetString("SCDB_stoped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при запуске SCDBThread.
        /// </summary>
        internal static string SCDB_thread_error {
            get {
                return ResourceManager.GetString("SCDB_thread_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Происходит закрытие приложения...
        /// </summary>
        internal static string scKilling {
            get {
                return ResourceManager.GetString("scKilling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Останавливаем сервис...
        /// </summary>
        internal static string scStopping {
            get {
                return ResourceManager.GetString("scStopping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация не передана в CC по причине - [{0}].
        /// </summary>
        internal static string sendMessage_not_send {
            get {
                return ResourceManager.GetString("sendMessage_not_send", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при передачи сообщения в сеть.
        /// </summary>
        internal static string sendMessageError {
            get {
                return ResourceManager.GetString("sendMessageError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Служба запущена.
        /// </summary>
        internal static string service_started {
            get {
                return ResourceManager.GetString("service_started", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Служба остановлена.
        /// </summary>
        internal static string service_stoped {
            get {
                return ResourceManager.GetString("service_stoped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка настройки виртуального статуса по умолчанию - не найден Statustype.
        /// </summary>
        internal static string setvirtNewStatus_default {
            get {
                return ResourceManager.GetString("setvirtNewStatus_default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SS новый поток запущен с номером {0}.
        /// </summary>
        internal static string SS_started_Port {
            get {
                return ResourceManager.GetString("SS_started_Port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SS новый [{0}] ошибка запуска.
        /// </summary>
        internal static string SS_starting_error_Port {
            get {
                return ResourceManager.GetString("SS_starting_error_Port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SS поток остановлен.
        /// </summary>
        internal static string SS_stoped {
            get {
                return ResourceManager.GetString("SS_stoped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка sscmdAnswerMirror cmd=0x09.
        /// </summary>
        internal static string sscmdAnswerMirror_error {
            get {
                return ResourceManager.GetString("sscmdAnswerMirror_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка sscmdConfTVP cmd=0x0A.
        /// </summary>
        internal static string sscmdConfTVP_error {
            get {
                return ResourceManager.GetString("sscmdConfTVP_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка fillJournal.
        /// </summary>
        internal static string sscmdJournal {
            get {
                return ResourceManager.GetString("sscmdJournal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка sscmdReg cmd=0x01.
        /// </summary>
        internal static string sscmdReg_error {
            get {
                return ResourceManager.GetString("sscmdReg_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка sscmdVer cmd=0x02.
        /// </summary>
        internal static string sscmdVer_error {
            get {
                return ResourceManager.GetString("sscmdVer_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка swapMess.
        /// </summary>
        internal static string ssswapMess_error {
            get {
                return ResourceManager.GetString("ssswapMess_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка выполнения в нити processReceiveData - нет соединения с устройством.
        /// </summary>
        internal static string StatusType_not_found {
            get {
                return ResourceManager.GetString("StatusType_not_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [{0}] SyncClientMain поток остановлен.
        /// </summary>
        internal static string sync_channel_stoped {
            get {
                return ResourceManager.GetString("sync_channel_stoped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В SyncClientMain обнаружено соединение.
        /// </summary>
        internal static string syncchannel_connected {
            get {
                return ResourceManager.GetString("syncchannel_connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В SyncClientMain не обнаружено соединение.
        /// </summary>
        internal static string syncchannel_connected_error {
            get {
                return ResourceManager.GetString("syncchannel_connected_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SyncClientMain поток запущен.
        /// </summary>
        internal static string syncchannel_started {
            get {
                return ResourceManager.GetString("syncchannel_started", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при startBDSyncchannelThread SyncClientMain.
        /// </summary>
        internal static string syncchannel_thread_error {
            get {
                return ResourceManager.GetString("syncchannel_thread_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при выполнении в нити syncSQL {0}: {1}.
        /// </summary>
        internal static string syncSQL_error_sqlerror {
            get {
                return ResourceManager.GetString("syncSQL_error_sqlerror", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка выполнения в нити SyncSQL {0}.
        /// </summary>
        internal static string syncSQL_error_sqltext {
            get {
                return ResourceManager.GetString("syncSQL_error_sqltext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IP [{0}] denied.
        /// </summary>
        internal static string tcpFilter_Denied {
            get {
                return ResourceManager.GetString("tcpFilter_Denied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на TCP клиент не выполняет проверку подключений по IP (тег [tcpFilter] установлен в ложь).
        /// </summary>
        internal static string tcpFilterOff {
            get {
                return ResourceManager.GetString("tcpFilterOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на TCP клиент выполняет проверку подключений по IP adress.
        /// </summary>
        internal static string tcpFilterOn {
            get {
                return ResourceManager.GetString("tcpFilterOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В configFile tcpFilter установлен в истину, однако настройка списка IP адресов [addressList] не выполнена.
        /// </summary>
        internal static string tcpFilterOnButNull {
            get {
                return ResourceManager.GetString("tcpFilterOnButNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестный DO для сообщения {0}.
        /// </summary>
        internal static string Unknown_do {
            get {
                return ResourceManager.GetString("Unknown_do", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для типа сообщения {0} не указан parentDO тип.
        /// </summary>
        internal static string Unknown_parent_do {
            get {
                return ResourceManager.GetString("Unknown_parent_do", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно определить.
        /// </summary>
        internal static string Unknown_value {
            get {
                return ResourceManager.GetString("Unknown_value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установлен пробный период использования программы, сервис будет работать {0} дней ({1} ~ {2}).
        /// </summary>
        internal static string ValidDays1 {
            get {
                return ResourceManager.GetString("ValidDays1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Осталось {0} дней действия лицензии.
        /// </summary>
        internal static string ValidDays2 {
            get {
                return ResourceManager.GetString("ValidDays2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при WHILE блоке в Virtual_elements_proc.
        /// </summary>
        internal static string Virtual_elements_proc_error {
            get {
                return ResourceManager.GetString("Virtual_elements_proc_error", resourceCulture);
            }
        }
    }
}
