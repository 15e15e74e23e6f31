namespace RPM.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RPM.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Поиск локализованной строки, похожей на Adding.
        /// </summary>
        internal static string Adding {
            get {
                return ResourceManager.GetString("Adding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на ERROR: AnsCmd (cmd: 0x%X).
        /// </summary>
        internal static string ANS_CMD_ERR {
            get {
                return ResourceManager.GetString("ANS_CMD_ERR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на ERROR: Device not respond.
        /// </summary>
        internal static string ANS_DEV_NOT_RESPOND {
            get {
                return ResourceManager.GetString("ANS_DEV_NOT_RESPOND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на ERROR: Out of data sending.
        /// </summary>
        internal static string ANS_ERR {
            get {
                return ResourceManager.GetString("ANS_ERR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на — не отвечает.
        /// </summary>
        internal static string ANS_NOT_RESPOND {
            get {
                return ResourceManager.GetString("ANS_NOT_RESPOND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на ERROR: no answer (timeout).
        /// </summary>
        internal static string ANS_TIMEOUT_ERR {
            get {
                return ResourceManager.GetString("ANS_TIMEOUT_ERR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на ERROR: AnsCmd.
        /// </summary>
        internal static string AnsCmdErr {
            get {
                return ResourceManager.GetString("AnsCmdErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на UNKNOWN: AnsCmd.
        /// </summary>
        internal static string AnsCmdUnk {
            get {
                return ResourceManager.GetString("AnsCmdUnk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на ERROR: Device not respond.
        /// </summary>
        internal static string AnsDevNotRespond {
            get {
                return ResourceManager.GetString("AnsDevNotRespond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на ERROR: Out of data sending.
        /// </summary>
        internal static string AnsErr {
            get {
                return ResourceManager.GetString("AnsErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на — не отвечает.
        /// </summary>
        internal static string AnsNotRespond {
            get {
                return ResourceManager.GetString("AnsNotRespond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на — ok.
        /// </summary>
        internal static string AnsProtectProblem {
            get {
                return ResourceManager.GetString("AnsProtectProblem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на ERROR on reg in Central Station.
        /// </summary>
        internal static string AnsRegInCSErr {
            get {
                return ResourceManager.GetString("AnsRegInCSErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Device still registered in Central Station.
        /// </summary>
        internal static string AnsRegInCSExists {
            get {
                return ResourceManager.GetString("AnsRegInCSExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на ERROR: no answer (timeout).
        /// </summary>
        internal static string AnsTimeoutErr {
            get {
                return ResourceManager.GetString("AnsTimeoutErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Application closed.
        /// </summary>
        internal static string AppClosed {
            get {
                return ResourceManager.GetString("AppClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на АСУ ТП.
        /// </summary>
        internal static string AppFullName {
            get {
                return ResourceManager.GetString("AppFullName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Application open.
        /// </summary>
        internal static string AppOpen {
            get {
                return ResourceManager.GetString("AppOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Программа мониторинга на ТО.
        /// </summary>
        internal static string AppTitle {
            get {
                return ResourceManager.GetString("AppTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на автомат.
        /// </summary>
        internal static string Auto {
            get {
                return ResourceManager.GetString("Auto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на NEED CHECK (match byte stuff error)!.
        /// </summary>
        internal static string CalcInByteStafError {
            get {
                return ResourceManager.GetString("CalcInByteStafError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на NEED CHECK (match crc) !.
        /// </summary>
        internal static string CalcInCRCError {
            get {
                return ResourceManager.GetString("CalcInCRCError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на NEED CHECK (cript on pult) !.
        /// </summary>
        internal static string CalcInDeCryptError {
            get {
                return ResourceManager.GetString("CalcInDeCryptError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на NEED CHECK (byte stuffing only for cript on pult) !.
        /// </summary>
        internal static string CalcOutByteStafError {
            get {
                return ResourceManager.GetString("CalcOutByteStafError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на NEED CHECK (calc crc) !.
        /// </summary>
        internal static string CalcOutCRCError {
            get {
                return ResourceManager.GetString("CalcOutCRCError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на NEED CHECK (cript on pult) !.
        /// </summary>
        internal static string CalcOutCryptError {
            get {
                return ResourceManager.GetString("CalcOutCryptError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на NONE — пластинка не найдена.
        /// </summary>
        internal static string CardNotFound {
            get {
                return ResourceManager.GetString("CardNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Инициализация контроля.
        /// </summary>
        internal static string ControlInit {
            get {
                return ResourceManager.GetString("ControlInit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Контроль снят.
        /// </summary>
        internal static string ControlOff {
            get {
                return ResourceManager.GetString("ControlOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Контроль поставлен.
        /// </summary>
        internal static string ControlOn {
            get {
                return ResourceManager.GetString("ControlOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Соединение с сервером БД IB установлено.
        /// </summary>
        internal static string DBConnected {
            get {
                return ResourceManager.GetString("DBConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Соединение с сервером БД SYNC установлено.
        /// </summary>
        internal static string DBConnected2 {
            get {
                return ResourceManager.GetString("DBConnected2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка соединения с сервером БД IB:{0}.
        /// </summary>
        internal static string DBConnectError {
            get {
                return ResourceManager.GetString("DBConnectError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка соединения с сервером БД SYNC:{0}.
        /// </summary>
        internal static string DBConnectError2 {
            get {
                return ResourceManager.GetString("DBConnectError2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на OSX_Project_Management/VO/Registry.
        /// </summary>
        internal static string Developed {
            get {
                return ResourceManager.GetString("Developed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Пятница.
        /// </summary>
        internal static string DOW_Friday {
            get {
                return ResourceManager.GetString("DOW_Friday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Понедельник.
        /// </summary>
        internal static string DoW_Monday {
            get {
                return ResourceManager.GetString("DoW_Monday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Суббота.
        /// </summary>
        internal static string DOW_Saturday {
            get {
                return ResourceManager.GetString("DOW_Saturday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Воскресенье.
        /// </summary>
        internal static string DOW_Sunday {
            get {
                return ResourceManager.GetString("DOW_Sunday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Четверг.
        /// </summary>
        internal static string DOW_Thursday {
            get {
                return ResourceManager.GetString("DOW_Thursday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Вторник.
        /// </summary>
        internal static string DOW_Tuesday {
            get {
                return ResourceManager.GetString("DOW_Tuesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Среда.
        /// </summary>
        internal static string DOW_Wednesday {
            get {
                return ResourceManager.GetString("DOW_Wednesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Редактирование.
        /// </summary>
        internal static string Editing {
            get {
                return ResourceManager.GetString("Editing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Объект должен быть выбран.
        /// </summary>
        internal static string ElementMustBeSelected {
            get {
                return ResourceManager.GetString("ElementMustBeSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Некорректное значение поля {0}.
        /// </summary>
        internal static string Error_IncorrectValue {
            get {
                return ResourceManager.GetString("Error_IncorrectValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка %d.
        /// </summary>
        internal static string ErrorAddCommand {
            get {
                return ResourceManager.GetString("ErrorAddCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка %d.
        /// </summary>
        internal static string ErrorAddEvent {
            get {
                return ResourceManager.GetString("ErrorAddEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка создания файла %s.
        /// </summary>
        internal static string ErrorCreateFile {
            get {
                return ResourceManager.GetString("ErrorCreateFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка %s.
        /// </summary>
        internal static string ErrorGetAttribute {
            get {
                return ResourceManager.GetString("ErrorGetAttribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка %d.
        /// </summary>
        internal static string ErrorGetNextID {
            get {
                return ResourceManager.GetString("ErrorGetNextID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка инициализации объекта %s.
        /// </summary>
        internal static string ErrorInitElObject {
            get {
                return ResourceManager.GetString("ErrorInitElObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка списка зон объекта %s.
        /// </summary>
        internal static string ErrorInitZones {
            get {
                return ResourceManager.GetString("ErrorInitZones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на ERROR загрузки меню событий.
        /// </summary>
        internal static string ErrorLoadEventPopupMenu {
            get {
                return ResourceManager.GetString("ErrorLoadEventPopupMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка загрузки скрипта из файла: {0}.
        /// </summary>
        internal static string ErrorLoadScriptFile {
            get {
                return ResourceManager.GetString("ErrorLoadScriptFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка чтения шаблонов занятия обьектов %s.
        /// </summary>
        internal static string ErrorLoadShablons {
            get {
                return ResourceManager.GetString("ErrorLoadShablons", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка перемещения %s.
        /// </summary>
        internal static string ErrorMoveNode {
            get {
                return ResourceManager.GetString("ErrorMoveNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка %s.
        /// </summary>
        internal static string ErrorOpenRef {
            get {
                return ResourceManager.GetString("ErrorOpenRef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка удаления %s.
        /// </summary>
        internal static string ErrorRplDel {
            get {
                return ResourceManager.GetString("ErrorRplDel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка внесения %s.
        /// </summary>
        internal static string ErrorRplIu {
            get {
                return ResourceManager.GetString("ErrorRplIu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Script thread creation error.
        /// </summary>
        internal static string ErrorScriptThread {
            get {
                return ResourceManager.GetString("ErrorScriptThread", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Error while set last_run and last_message_index values.
        /// </summary>
        internal static string ErrorSetLastRunValues {
            get {
                return ResourceManager.GetString("ErrorSetLastRunValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы уровней доступа.
        /// </summary>
        internal static string ErrorSyncAccessLevel {
            get {
                return ResourceManager.GetString("ErrorSyncAccessLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы SYSTEM_ACCESS_LEVEL_ZONE.
        /// </summary>
        internal static string ErrorSyncAccessLevelZone {
            get {
                return ResourceManager.GetString("ErrorSyncAccessLevelZone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы отделов персонала.
        /// </summary>
        internal static string ErrorSyncDept {
            get {
                return ResourceManager.GetString("ErrorSyncDept", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы подразделений.
        /// </summary>
        internal static string ErrorSyncDivision {
            get {
                return ResourceManager.GetString("ErrorSyncDivision", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы объектов на ТО.
        /// </summary>
        internal static string ErrorSyncElObjects {
            get {
                return ResourceManager.GetString("ErrorSyncElObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы оборудования.
        /// </summary>
        internal static string ErrorSyncEquipment {
            get {
                return ResourceManager.GetString("ErrorSyncEquipment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы компаний.
        /// </summary>
        internal static string ErrorSyncFirm {
            get {
                return ResourceManager.GetString("ErrorSyncFirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка в получении кода филиала.
        /// </summary>
        internal static string ErrorSyncGetFilialCode {
            get {
                return ResourceManager.GetString("ErrorSyncGetFilialCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка получения максимального ЕВ. 1.
        /// </summary>
        internal static string ErrorSyncGetMaxELogID {
            get {
                return ResourceManager.GetString("ErrorSyncGetMaxELogID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка в получении информации о используемых филиалах.
        /// </summary>
        internal static string ErrorSyncGetUseRepl {
            get {
                return ResourceManager.GetString("ErrorSyncGetUseRepl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации INDEX.
        /// </summary>
        internal static string ErrorSyncKeys {
            get {
                return ResourceManager.GetString("ErrorSyncKeys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Не удалось получить локальный ELOG_ID.
        /// </summary>
        internal static string ErrorSyncLocalElog {
            get {
                return ResourceManager.GetString("ErrorSyncLocalElog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации Справочника объектов на ТО.
        /// </summary>
        internal static string ErrorSyncObjects {
            get {
                return ResourceManager.GetString("ErrorSyncObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы персонала.
        /// </summary>
        internal static string ErrorSyncPerson {
            get {
                return ResourceManager.GetString("ErrorSyncPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы ключей.
        /// </summary>
        internal static string ErrorSyncPersonKeys {
            get {
                return ResourceManager.GetString("ErrorSyncPersonKeys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы должностей.
        /// </summary>
        internal static string ErrorSyncPost {
            get {
                return ResourceManager.GetString("ErrorSyncPost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации REPL_DEL.
        /// </summary>
        internal static string ErrorSyncReplDel {
            get {
                return ResourceManager.GetString("ErrorSyncReplDel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблиц VT_SCHEDULE_*.
        /// </summary>
        internal static string ErrorSyncSchedule {
            get {
                return ResourceManager.GetString("ErrorSyncSchedule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы сотрудников.
        /// </summary>
        internal static string ErrorSyncSector {
            get {
                return ResourceManager.GetString("ErrorSyncSector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы SYSTEM_SHABLON и SYSTEM_SHABLON_VALUE.
        /// </summary>
        internal static string ErrorSyncShablon {
            get {
                return ResourceManager.GetString("ErrorSyncShablon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы SYSTEM_SHABLON_ZONE.
        /// </summary>
        internal static string ErrorSyncShablonZone {
            get {
                return ResourceManager.GetString("ErrorSyncShablonZone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы VPIU_DIG_WORD.
        /// </summary>
        internal static string ErrorSyncVpiu {
            get {
                return ResourceManager.GetString("ErrorSyncVpiu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы VPIU_DIG_WORD_IND.
        /// </summary>
        internal static string ErrorSyncVpiuInd {
            get {
                return ResourceManager.GetString("ErrorSyncVpiuInd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы VPIU_DIG_WORD_STAT.
        /// </summary>
        internal static string ErrorSyncVpiuStat {
            get {
                return ResourceManager.GetString("ErrorSyncVpiuStat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы VPIU_DIG_WORD_SYS_IND.
        /// </summary>
        internal static string ErrorSyncVpiuSysInd {
            get {
                return ResourceManager.GetString("ErrorSyncVpiuSysInd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы VT_SCHEDULE_BODY.
        /// </summary>
        internal static string ErrorSyncVtScheduleBody {
            get {
                return ResourceManager.GetString("ErrorSyncVtScheduleBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы VT_SCHEDULE_CYCLE.
        /// </summary>
        internal static string ErrorSyncVtScheduleCycle {
            get {
                return ResourceManager.GetString("ErrorSyncVtScheduleCycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы VT_SCHEDULE_INTERVALS.
        /// </summary>
        internal static string ErrorSyncVtScheduleIntervals {
            get {
                return ResourceManager.GetString("ErrorSyncVtScheduleIntervals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы SYSTEM_ZONE_ELOBJECT.
        /// </summary>
        internal static string ErrorSyncZoneElObject {
            get {
                return ResourceManager.GetString("ErrorSyncZoneElObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка синхронизации таблицы зон.
        /// </summary>
        internal static string ErrorSyncZones {
            get {
                return ResourceManager.GetString("ErrorSyncZones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка записи в журнал.
        /// </summary>
        internal static string ErrorToDBJournal {
            get {
                return ResourceManager.GetString("ErrorToDBJournal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка выполнения ping команды.
        /// </summary>
        internal static string ExecErrorPingCmd {
            get {
                return ResourceManager.GetString("ExecErrorPingCmd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Команда выполнена.
        /// </summary>
        internal static string ExecutedCommand {
            get {
                return ResourceManager.GetString("ExecutedCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Выполнение команды.
        /// </summary>
        internal static string ExecutingCommand {
            get {
                return ResourceManager.GetString("ExecutingCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка выполнения команды.
        /// </summary>
        internal static string ExecutingCommandError {
            get {
                return ResourceManager.GetString("ExecutingCommandError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Код филиала.
        /// </summary>
        internal static string FilialCode {
            get {
                return ResourceManager.GetString("FilialCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Код филиала должен быть указан.
        /// </summary>
        internal static string FilialCodeError {
            get {
                return ResourceManager.GetString("FilialCodeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Отсутствует требуемый параметр: filial_id.
        /// </summary>
        internal static string filialMaskNotFound {
            get {
                return ResourceManager.GetString("filialMaskNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Недопустимый размер параметра filial_id.
        /// </summary>
        internal static string filialMaskWrongLen {
            get {
                return ResourceManager.GetString("filialMaskWrongLen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Синхронизация.
        /// </summary>
        internal static string FirstSyncBeginning {
            get {
                return ResourceManager.GetString("FirstSyncBeginning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Синхронизация закончена.
        /// </summary>
        internal static string FirstSyncEnd {
            get {
                return ResourceManager.GetString("FirstSyncEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Снятие с охраны.
        /// </summary>
        internal static string FromGuard {
            get {
                return ResourceManager.GetString("FromGuard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Невозможно создать лог-файл: {0}.
        /// </summary>
        internal static string ImposibleOpenLogFile {
            get {
                return ResourceManager.GetString("ImposibleOpenLogFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Невозможно отправить команду. Нет соединения с центральной станцией.
        /// </summary>
        internal static string ImpossibleSendCmd1 {
            get {
                return ResourceManager.GetString("ImpossibleSendCmd1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Невозможно отправить команду. Нет соединения с терминалом ТО.
        /// </summary>
        internal static string ImpossibleSendCmd2 {
            get {
                return ResourceManager.GetString("ImpossibleSendCmd2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap, похожего на (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap Internet_Update {
            get {
                object obj = ResourceManager.GetObject("Internet_Update", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на IP-адрес.
        /// </summary>
        internal static string IPAddress {
            get {
                return ResourceManager.GetString("IPAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на IP-порт.
        /// </summary>
        internal static string IPPort {
            get {
                return ResourceManager.GetString("IPPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Лог-файл.
        /// </summary>
        internal static string LogFile {
            get {
                return ResourceManager.GetString("LogFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на В текущей версии также необходимо выбрать точки (нажав на правую кнопку <span style="background-color: #C0C0C0;">проект</span>).
        /// </summary>
        internal static string MustBeNodes {
            get {
                return ResourceManager.GetString("MustBeNodes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Для выполнения действия необходимо остановить скрипт.
        /// </summary>
        internal static string MustStopRunScript {
            get {
                return ResourceManager.GetString("MustStopRunScript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на ручное,.
        /// </summary>
        internal static string Noauto {
            get {
                return ResourceManager.GetString("Noauto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Не удалось найти объект с адресом: {0}.
        /// </summary>
        internal static string NotFindElementAddr {
            get {
                return ResourceManager.GetString("NotFindElementAddr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Не задан.
        /// </summary>
        internal static string NotSet {
            get {
                return ResourceManager.GetString("NotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Снят,.
        /// </summary>
        internal static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Установлен,.
        /// </summary>
        internal static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Установлен.
        /// </summary>
        internal static string On2 {
            get {
                return ResourceManager.GetString("On2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap, похожего на (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap Open {
            get {
                object obj = ResourceManager.GetObject("Open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Вы уверены?.
        /// </summary>
        internal static string QuestionAreYouSure {
            get {
                return ResourceManager.GetString("QuestionAreYouSure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Выйти из программы?.
        /// </summary>
        internal static string QuestionCloseApp {
            get {
                return ResourceManager.GetString("QuestionCloseApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Удалить запись?.
        /// </summary>
        internal static string QuestionDeleteRecord {
            get {
                return ResourceManager.GetString("QuestionDeleteRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap, похожего на (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap Rename {
            get {
                object obj = ResourceManager.GetObject("Rename", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Возврат под охрану.
        /// </summary>
        internal static string ReturnControl {
            get {
                return ResourceManager.GetString("ReturnControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Выполнение события.
        /// </summary>
        internal static string RunEvent {
            get {
                return ResourceManager.GetString("RunEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Не загружен файл скриптов.
        /// </summary>
        internal static string ScriptMustBeLoaded {
            get {
                return ResourceManager.GetString("ScriptMustBeLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Выполнение скрипта стартовало.
        /// </summary>
        internal static string ScriptThreadStarted {
            get {
                return ResourceManager.GetString("ScriptThreadStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Выполнение скрипта остановлено.
        /// </summary>
        internal static string ScriptThreadStoped {
            get {
                return ResourceManager.GetString("ScriptThreadStoped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Соединение с центральной станцией установлено.
        /// </summary>
        internal static string SCSConnected {
            get {
                return ResourceManager.GetString("SCSConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Соединение с клиентом СУ установлено.
        /// </summary>
        internal static string SCSConnected2 {
            get {
                return ResourceManager.GetString("SCSConnected2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Нет соединения с центральной станцией.
        /// </summary>
        internal static string SCSNotConnected {
            get {
                return ResourceManager.GetString("SCSNotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Нет соединения с клиентом СУ.
        /// </summary>
        internal static string SCSNotConnected2 {
            get {
                return ResourceManager.GetString("SCSNotConnected2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Регистрация в center_station прошла успешно.
        /// </summary>
        internal static string SCSRegOK {
            get {
                return ResourceManager.GetString("SCSRegOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Файл с шаблонами (&quot;VALNOTRA_Shablons.xml&quot;) отсутствует.
        /// </summary>
        internal static string VALNOTRA_Shablons_xml {
            get {
                return ResourceManager.GetString("VALNOTRA_Shablons_xml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Остановка соединения с БД.
        /// </summary>
        internal static string StopDBConnection {
            get {
                return ResourceManager.GetString("StopDBConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Остановка потока подключения сокетов.
        /// </summary>
        internal static string StopSocketThread {
            get {
                return ResourceManager.GetString("StopSocketThread", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Процесс синхронизации таблиц остановлен.
        /// </summary>
        internal static string SyncThreadStatusStoped {
            get {
                return ResourceManager.GetString("SyncThreadStatusStoped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка закрытия потока подключений и потока команд.
        /// </summary>
        internal static string ThreadError2 {
            get {
                return ResourceManager.GetString("ThreadError2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка остановки потока подключений сокетов.
        /// </summary>
        internal static string ThreadError3 {
            get {
                return ResourceManager.GetString("ThreadError3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка остановки потока команд.
        /// </summary>
        internal static string ThreadError4 {
            get {
                return ResourceManager.GetString("ThreadError4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Постановка под охрану.
        /// </summary>
        internal static string ToGuard {
            get {
                return ResourceManager.GetString("ToGuard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки UnBlock.
        /// </summary>
        internal static string UnBlock {
            get {
                return ResourceManager.GetString("UnBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Неизвестное событие.
        /// </summary>
        internal static string UnknownEvent {
            get {
                return ResourceManager.GetString("UnknownEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на NOT FOUND!!!.
        /// </summary>
        internal static string UnknownRef {
            get {
                return ResourceManager.GetString("UnknownRef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap, похожего на (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap User_4_Security {
            get {
                object obj = ResourceManager.GetObject("User_4_Security", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Используется репликация в интегрированной системе безопасности
        ///Синхронизация данных не выполнена!.
        /// </summary>
        internal static string UseReplError {
            get {
                return ResourceManager.GetString("UseReplError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Некорректное значение.
        /// </summary>
        internal static string ValueIncorrect {
            get {
                return ResourceManager.GetString("ValueIncorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Значение поля {0} не может быть больше 65000.
        /// </summary>
        internal static string ValueMoreThen65000 {
            get {
                return ResourceManager.GetString("ValueMoreThen65000", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Локальная синхронизация.
        /// </summary>
        internal static string WarningSyncLocalElog {
            get {
                return ResourceManager.GetString("WarningSyncLocalElog", resourceCulture);
            }
        }
    }
}
