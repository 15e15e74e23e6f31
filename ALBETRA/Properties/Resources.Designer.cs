namespace ALBETRA.Properties {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ALBETRA.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса привязки строго типизированного ресурса.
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
        ///   Ищет локализованную строку, похожую на .
        /// </summary>
        internal static string ACK_PING_CMD {
            get {
                return ResourceManager.GetString("ACK_PING_CMD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на .
        /// </summary>
        internal static string ADD_KEY_CMD {
            get {
                return ResourceManager.GetString("ADD_KEY_CMD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error on cmd-executed.
        /// </summary>
        internal static string ANS_CMD_ERR {
            get {
                return ResourceManager.GetString("ANS_CMD_ERR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error on device respond.
        /// </summary>
        internal static string ANS_DEV_NOT_RESPOND {
            get {
                return ResourceManager.GetString("ANS_DEV_NOT_RESPOND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Errorn on cmd-execute.
        /// </summary>
        internal static string ANS_ERR {
            get {
                return ResourceManager.GetString("ANS_ERR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Device not respoted.
        /// </summary>
        internal static string ANS_NOT_RESPOND {
            get {
                return ResourceManager.GetString("ANS_NOT_RESPOND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error on time-out.
        /// </summary>
        internal static string ANS_TIMEOUT_ERR {
            get {
                return ResourceManager.GetString("ANS_TIMEOUT_ERR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при выполнении команды.
        /// </summary>
        internal static string AnsCmdErr {
            get {
                return ResourceManager.GetString("AnsCmdErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка внутренней логики ПУ (неизвестная команда).
        /// </summary>
        internal static string AnsCmdUnk {
            get {
                return ResourceManager.GetString("AnsCmdUnk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Контроллер не отвечает на запросы по сети.
        /// </summary>
        internal static string AnsDevNotRespond {
            get {
                return ResourceManager.GetString("AnsDevNotRespond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при выполнении команды.
        /// </summary>
        internal static string AnsErr {
            get {
                return ResourceManager.GetString("AnsErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Устройство не отвечает.
        /// </summary>
        internal static string AnsNotRespond {
            get {
                return ResourceManager.GetString("AnsNotRespond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дребезг контактов на выходе устройства.
        /// </summary>
        internal static string AnsProtectProblem {
            get {
                return ResourceManager.GetString("AnsProtectProblem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка в центральном сервере.
        /// </summary>
        internal static string AnsRegInCSErr {
            get {
                return ResourceManager.GetString("AnsRegInCSErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Карта зарегистрирована в системе на другом устройстве.
        /// </summary>
        internal static string AnsRegInCSExists {
            get {
                return ResourceManager.GetString("AnsRegInCSExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Устройство не отвечает.
        /// </summary>
        internal static string AnsTimeoutErr {
            get {
                return ResourceManager.GetString("AnsTimeoutErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыт.
        /// </summary>
        internal static string AppClosed {
            get {
                return ResourceManager.GetString("AppClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Программа управления охранными модулями.
        /// </summary>
        internal static string AppFullName {
            get {
                return ResourceManager.GetString("AppFullName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открыт.
        /// </summary>
        internal static string AppOpen {
            get {
                return ResourceManager.GetString("AppOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Программа управления ГОТ.
        /// </summary>
        internal static string AppTitle {
            get {
                return ResourceManager.GetString("AppTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Auto.
        /// </summary>
        internal static string Auto {
            get {
                return ResourceManager.GetString("Auto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на .
        /// </summary>
        internal static string CalcInByteStafError {
            get {
                return ResourceManager.GetString("CalcInByteStafError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на .
        /// </summary>
        internal static string CalcInCRCError {
            get {
                return ResourceManager.GetString("CalcInCRCError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на .
        /// </summary>
        internal static string CalcInDeCryptError {
            get {
                return ResourceManager.GetString("CalcInDeCryptError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на .
        /// </summary>
        internal static string CalcOutByteStafError {
            get {
                return ResourceManager.GetString("CalcOutByteStafError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на .
        /// </summary>
        internal static string CalcOutCRCError {
            get {
                return ResourceManager.GetString("CalcOutCRCError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на .
        /// </summary>
        internal static string CalcOutCryptError {
            get {
                return ResourceManager.GetString("CalcOutCryptError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Карта не найдена.
        /// </summary>
        internal static string CardNotFound {
            get {
                return ResourceManager.GetString("CardNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на .
        /// </summary>
        internal static string CLR_KEYLIST_CMD {
            get {
                return ResourceManager.GetString("CLR_KEYLIST_CMD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на .
        /// </summary>
        internal static string CLR_NETGRAPH_CMD {
            get {
                return ResourceManager.GetString("CLR_NETGRAPH_CMD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Киоск-плата готов к работе.
        /// </summary>
        internal static string ControlInit {
            get {
                return ResourceManager.GetString("ControlInit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Работа контроллера восстановлена.
        /// </summary>
        internal static string ControlOff {
            get {
                return ResourceManager.GetString("ControlOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка связи с контроллером.
        /// </summary>
        internal static string ControlOn {
            get {
                return ResourceManager.GetString("ControlOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Соединение с БД установлено.
        /// </summary>
        internal static string DBConnected {
            get {
                return ResourceManager.GetString("DBConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка соединения с БД.
        /// </summary>
        internal static string DBConnectError {
            get {
                return ResourceManager.GetString("DBConnectError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на .
        /// </summary>
        internal static string DEL_KEY_CMD {
            get {
                return ResourceManager.GetString("DEL_KEY_CMD", resourceCulture);
            }
        }
        
        internal static string Developed {
            get {
                return ResourceManager.GetString("Developed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пятница.
        /// </summary>
        internal static string DOW_Friday {
            get {
                return ResourceManager.GetString("DOW_Friday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Понедельник.
        /// </summary>
        internal static string DoW_Monday {
            get {
                return ResourceManager.GetString("DoW_Monday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Суббота.
        /// </summary>
        internal static string DOW_Saturday {
            get {
                return ResourceManager.GetString("DOW_Saturday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Воскресенье.
        /// </summary>
        internal static string DOW_Sunday {
            get {
                return ResourceManager.GetString("DOW_Sunday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Четверг.
        /// </summary>
        internal static string DOW_Thursday {
            get {
                return ResourceManager.GetString("DOW_Thursday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вторник.
        /// </summary>
        internal static string DOW_Tuesday {
            get {
                return ResourceManager.GetString("DOW_Tuesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Среда.
        /// </summary>
        internal static string DOW_Wednesday {
            get {
                return ResourceManager.GetString("DOW_Wednesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Элемент должен быть выбран.
        /// </summary>
        internal static string ElementMustBeSelected {
            get {
                return ResourceManager.GetString("ElementMustBeSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Парсинг ответа от сервера:
        ///Неверное значение.
        /// </summary>
        internal static string Error_IncorrectValue {
            get {
                return ResourceManager.GetString("Error_IncorrectValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Парсинг ответа от сервера:
        ///Ошибка при добавлении команды#{0}.
        /// </summary>
        internal static string ErrorAddCommand {
            get {
                return ResourceManager.GetString("ErrorAddCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Парсинг ответа от сервера:
        ///Ошибка при добавлении события #{0}.
        /// </summary>
        internal static string ErrorAddEvent {
            get {
                return ResourceManager.GetString("ErrorAddEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при создании файла генератора меню событий.
        /// </summary>
        internal static string ErrorCreateFile {
            get {
                return ResourceManager.GetString("ErrorCreateFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при очистке списка ключей.
        /// </summary>
        internal static string ErrorDelKeyList {
            get {
                return ResourceManager.GetString("ErrorDelKeyList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при очистке старого кэша графиков.
        /// </summary>
        internal static string ErrorDelOldGraphList {
            get {
                return ResourceManager.GetString("ErrorDelOldGraphList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при очистке старого кэша ключей.
        /// </summary>
        internal static string ErrorDelOldKeyList {
            get {
                return ResourceManager.GetString("ErrorDelOldKeyList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при заполнении структуры, объект - {0}.
        /// </summary>
        internal static string ErrorFillStruct {
            get {
                return ResourceManager.GetString("ErrorFillStruct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Парсинг ответа от сервера:
        ///Ошибка при парсинге атрибута «{0}».
        /// </summary>
        internal static string ErrorGetAttribute {
            get {
                return ResourceManager.GetString("ErrorGetAttribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при получении списка графиков для обновления.
        /// </summary>
        internal static string ErrorGetGraphsRefreshData {
            get {
                return ResourceManager.GetString("ErrorGetGraphsRefreshData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при определении очередной записи.
        /// </summary>
        internal static string ErrorGetNextID {
            get {
                return ResourceManager.GetString("ErrorGetNextID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при загрузке меню событий контроллера.
        /// </summary>
        internal static string ErrorLoadEventPopupMenu {
            get {
                return ResourceManager.GetString("ErrorLoadEventPopupMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при загрузке скрипта.
        /// </summary>
        internal static string ErrorLoadScriptFile {
            get {
                return ResourceManager.GetString("ErrorLoadScriptFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при загрузке шаблонов команд.
        ///Загрузка шаблонов из локальных данных.
        /// </summary>
        internal static string ErrorLoadShablons {
            get {
                return ResourceManager.GetString("ErrorLoadShablons", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при загрузке сетевого графика.
        /// </summary>
        internal static string ErrorLodNetGr {
            get {
                return ResourceManager.GetString("ErrorLodNetGr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недостаточно ресурсов для загрузки контроллера. Лимит на количество ключей будет превышен. Добавление контроллера отменено.
        /// </summary>
        internal static string ErrorMaxKeys {
            get {
                return ResourceManager.GetString("ErrorMaxKeys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при изменении положения элемента.
        /// </summary>
        internal static string ErrorMoveNode {
            get {
                return ResourceManager.GetString("ErrorMoveNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на .
        /// </summary>
        internal static string ErrorOpenRef {
            get {
                return ResourceManager.GetString("ErrorOpenRef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при обновлении ключей по событию контроллера.
        /// </summary>
        internal static string ErrorRefreshKeyFromTrigger {
            get {
                return ResourceManager.GetString("ErrorRefreshKeyFromTrigger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Парсинг ответа сервера:
        ///Ошибка при обновлении состояния.
        /// </summary>
        internal static string ErrorRefreshStatus {
            get {
                return ResourceManager.GetString("ErrorRefreshStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при загрузке списка ключей.
        /// </summary>
        internal static string ErrorReloadKeys {
            get {
                return ResourceManager.GetString("ErrorReloadKeys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поток для выполнения скрипта не создан.
        /// </summary>
        internal static string ErrorScriptThread {
            get {
                return ResourceManager.GetString("ErrorScriptThread", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при регистрации результата выполнения.
        /// </summary>
        internal static string ErrorSetLastRunValues {
            get {
                return ResourceManager.GetString("ErrorSetLastRunValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при записи в журнал Просмотра контроллера.
        /// </summary>
        internal static string ErrorToDBJournal {
            get {
                return ResourceManager.GetString("ErrorToDBJournal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при выполнении команды «Ping».
        /// </summary>
        internal static string ExecErrorPingCmd {
            get {
                return ResourceManager.GetString("ExecErrorPingCmd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Команда выполнена.
        /// </summary>
        internal static string ExecutedCommand {
            get {
                return ResourceManager.GetString("ExecutedCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполняется команда.
        /// </summary>
        internal static string ExecutingCommand {
            get {
                return ResourceManager.GetString("ExecutingCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка выполнения команды.
        /// </summary>
        internal static string ExecutingCommandError {
            get {
                return ResourceManager.GetString("ExecutingCommandError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код филиала.
        /// </summary>
        internal static string FilialCode {
            get {
                return ResourceManager.GetString("FilialCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Снята системой охраны.
        /// </summary>
        internal static string FromGuard {
            get {
                return ResourceManager.GetString("FromGuard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на .
        /// </summary>
        internal static string GET_BDST_CMD {
            get {
                return ResourceManager.GetString("GET_BDST_CMD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на .
        /// </summary>
        internal static string GET_NETGRAPH_CRC_CMD {
            get {
                return ResourceManager.GetString("GET_NETGRAPH_CRC_CMD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при открытии лог-файла сервера.
        /// </summary>
        internal static string ImposibleOpenLogFile {
            get {
                return ResourceManager.GetString("ImposibleOpenLogFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно выполнить команду «{0}» в данный момент.
        /// </summary>
        internal static string ImpossibleSendCmd1 {
            get {
                return ResourceManager.GetString("ImpossibleSendCmd1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверное состояние команды.
        /// </summary>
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
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IP адрес.
        /// </summary>
        internal static string IPAddress {
            get {
                return ResourceManager.GetString("IPAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Порт.
        /// </summary>
        internal static string IPPort {
            get {
                return ResourceManager.GetString("IPPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ключ удалён.
        /// </summary>
        internal static string KeyDeleted {
            get {
                return ResourceManager.GetString("KeyDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ключ внесён.
        /// </summary>
        internal static string KeyInserted {
            get {
                return ResourceManager.GetString("KeyInserted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Банк ключей очищен.
        /// </summary>
        internal static string KeyListCleared {
            get {
                return ResourceManager.GetString("KeyListCleared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполнен запрос на обновление ключей.
        /// </summary>
        internal static string KeysReloaded {
            get {
                return ResourceManager.GetString("KeysReloaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполняется запрос на обновление ключей.
        /// </summary>
        internal static string KeysReloading {
            get {
                return ResourceManager.GetString("KeysReloading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ключи обновлены.
        /// </summary>
        internal static string KeysReloading2 {
            get {
                return ResourceManager.GetString("KeysReloading2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Лог-файл.
        /// </summary>
        internal static string LogFile {
            get {
                return ResourceManager.GetString("LogFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Должна быть хотя бы одна вершина для сбора статистики.
        /// </summary>
        internal static string MustBeNodes {
            get {
                return ResourceManager.GetString("MustBeNodes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Должная быть остановлена текущая программа.
        /// </summary>
        internal static string MustStopRunScript {
            get {
                return ResourceManager.GetString("MustStopRunScript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загружен сетевой график контроллера.
        /// </summary>
        internal static string NetGraphReloaded {
            get {
                return ResourceManager.GetString("NetGraphReloaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на No Auto.
        /// </summary>
        internal static string Noauto {
            get {
                return ResourceManager.GetString("Noauto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ( Не найден ).
        /// </summary>
        internal static string NotFindElementAddr {
            get {
                return ResourceManager.GetString("NotFindElementAddr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Контроллер не выбран.
        /// </summary>
        internal static string NotSelectDevice {
            get {
                return ResourceManager.GetString("NotSelectDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на .
        /// </summary>
        internal static string NotSet {
            get {
                return ResourceManager.GetString("NotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Off.
        /// </summary>
        internal static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на On.
        /// </summary>
        internal static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Normal.
        /// </summary>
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
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите завершить работу приложения?.
        /// </summary>
        internal static string QuestionCloseApp {
            get {
                return ResourceManager.GetString("QuestionCloseApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запись будет удалена без возможности восстановления. Вы уверены?.
        /// </summary>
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
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регулярное управление.
        /// </summary>
        internal static string ReturnControl {
            get {
                return ResourceManager.GetString("ReturnControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запущен в скрипте.
        /// </summary>
        internal static string RunEvent {
            get {
                return ResourceManager.GetString("RunEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо выбрать скрипт.
        /// </summary>
        internal static string ScriptMustBeLoaded {
            get {
                return ResourceManager.GetString("ScriptMustBeLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запущен процесс выполнения скрипта.
        /// </summary>
        internal static string ScriptThreadStarted {
            get {
                return ResourceManager.GetString("ScriptThreadStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Процесс выполнения скрипта остановлен.
        /// </summary>
        internal static string ScriptThreadStoped {
            get {
                return ResourceManager.GetString("ScriptThreadStoped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Соединение с центральным сервером установлено.
        /// </summary>
        internal static string SCSConnected {
            get {
                return ResourceManager.GetString("SCSConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не подключен к центральному серверу.
        /// </summary>
        internal static string SCSNotConnected {
            get {
                return ResourceManager.GetString("SCSNotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регистрация карты на централизованном сервере выполнена.
        /// </summary>
        internal static string SCSRegOK {
            get {
                return ResourceManager.GetString("SCSRegOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Shablons_new.xml.
        /// </summary>
        internal static string VALNOTRA_Shablons_xml {
            get {
                return ResourceManager.GetString("VALNOTRA_Shablons_xml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на .
        /// </summary>
        internal static string SET_NETGRAPH_CMD {
            get {
                return ResourceManager.GetString("SET_NETGRAPH_CMD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Соединение с БД закрыто.
        /// </summary>
        internal static string StopDBConnection {
            get {
                return ResourceManager.GetString("StopDBConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Работа сокет-потока остановлена.
        /// </summary>
        internal static string StopSocketThread {
            get {
                return ResourceManager.GetString("StopSocketThread", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка в Сокет-потоке.
        ///Сервер не отвечает.
        /// </summary>
        internal static string ThreadError2 {
            get {
                return ResourceManager.GetString("ThreadError2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка в Сокет-потоке:
        ///{0}.
        /// </summary>
        internal static string ThreadError3 {
            get {
                return ResourceManager.GetString("ThreadError3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поставлена под охрану.
        /// </summary>
        internal static string ToGuard {
            get {
                return ResourceManager.GetString("ToGuard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разблокировать.
        /// </summary>
        internal static string UnBlock {
            get {
                return ResourceManager.GetString("UnBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестное событие.
        /// </summary>
        internal static string UnknownEvent {
            get {
                return ResourceManager.GetString("UnknownEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на .
        /// </summary>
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
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение «{0}» некорректно.
        /// </summary>
        internal static string ValueIncorrect {
            get {
                return ResourceManager.GetString("ValueIncorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введенное значение превышает 65 000.
        /// </summary>
        internal static string ValueMoreThen65000 {
            get {
                return ResourceManager.GetString("ValueMoreThen65000", resourceCulture);
            }
        }
    }
}
