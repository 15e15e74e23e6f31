namespace ELDEVO.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически средством StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой VS-проект.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр Resource Manager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ELDEVO.Properties.Resources", typeof(Resources).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Adding....
        /// </summary>
        public static string Adding {
            get {
                return ResourceManager.GetString("Adding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Неправильное кол-во ВПИУ...
        /// </summary>
        public static string AdvCountIncorrect {
            get {
                return ResourceManager.GetString("AdvCountIncorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Кол-во ВПИУ определного = {0} ....
        /// </summary>
        public static string AdvCountSet {
            get {
                return ResourceManager.GetString("AdvCountSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Ошибка команды....
        /// </summary>
        public static string AnsCmdErr {
            get {
                return ResourceManager.GetString("AnsCmdErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Неизвестная команда....
        /// </summary>
        public static string AnsCmdUnk {
            get {
                return ResourceManager.GetString("AnsCmdUnk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Устройство не отвечает....
        /// </summary>
        public static string AnsDevNotRespond {
            get {
                return ResourceManager.GetString("AnsDevNotRespond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Ошибка....
        /// </summary>
        public static string AnsErr {
            get {
                return ResourceManager.GetString("AnsErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Не отвечает....
        /// </summary>
        public static string AnsNotRespond {
            get {
                return ResourceManager.GetString("AnsNotRespond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Не отвечает, возможно, проблема с "защитой"....
        /// </summary>
        public static string AnsProtectProblem {
            get {
                return ResourceManager.GetString("AnsProtectProblem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Не удалось произвести регистрацию прибора в центральной станции: {0}....
        /// </summary>
        public static string AnsRegInCSErr {
            get {
                return ResourceManager.GetString("AnsRegInCSErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Прибор уже зарегистрирован в центральной станции....
        /// </summary>
        public static string AnsRegInCSExists {
            get {
                return ResourceManager.GetString("AnsRegInCSExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Тайм-аут....
        /// </summary>
        public static string AnsTimeoutErr {
            get {
                return ResourceManager.GetString("AnsTimeoutErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Закрытие приложения....
        /// </summary>
        public static string AppClosed {
            get {
                return ResourceManager.GetString("AppClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to ИС Охранно-Пожарной Сигнализации Парус: Мониторинг (изделие: МПС-4).
        /// </summary>
        public static string AppFullName {
            get {
                return ResourceManager.GetString("AppFullName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Запуск приложения....
        /// </summary>
        public static string AppOpen {
            get {
                return ResourceManager.GetString("AppOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to МПС-4....
        /// </summary>
        public static string AppTitle {
            get {
                return ResourceManager.GetString("AppTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Отправлена конфигурирующая команда....
        /// </summary>
        public static string AutoSendConfigCmd {
            get {
                return ResourceManager.GetString("AutoSendConfigCmd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Байт стафирования в принятом блоке неправильный....
        /// </summary>
        public static string CalcInByteStafError {
            get {
                return ResourceManager.GetString("CalcInByteStafError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Входной CRC неправильный....
        /// </summary>
        public static string CalcInCRCError {
            get {
                return ResourceManager.GetString("CalcInCRCError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Входной блок: Ошибка декриптования....
        /// </summary>
        public static string CalcInDeCryptError {
            get {
                return ResourceManager.GetString("CalcInDeCryptError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Выходной байт не стафирован....
        /// </summary>
        public static string CalcOutByteStafError {
            get {
                return ResourceManager.GetString("CalcOutByteStafError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to CRC для выходного блока неправильный....
        /// </summary>
        public static string CalcOutCRCError {
            get {
                return ResourceManager.GetString("CalcOutCRCError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Выходной блок не криптовался....
        /// </summary>
        public static string CalcOutCryptError {
            get {
                return ResourceManager.GetString("CalcOutCryptError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Карта не найдена....
        /// </summary>
        public static string CardNotFound {
            get {
                return ResourceManager.GetString("CardNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Желтый свет....
        /// </summary>
        public static string Color0 {
            get {
                return ResourceManager.GetString("Color0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Красный свет....
        /// </summary>
        public static string Color1 {
            get {
                return ResourceManager.GetString("Color1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Красный свет....
        /// </summary>
        public static string Color2 {
            get {
                return ResourceManager.GetString("Color2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Желтый свет....
        /// </summary>
        public static string Color3 {
            get {
                return ResourceManager.GetString("Color3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to SQL сервер доступен....
        /// </summary>
        public static string DBConnected {
            get {
                return ResourceManager.GetString("DBConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Ошибка при подключении SQL сервера: {0}, {1}....
        /// </summary>
        public static string DBConnectError {
            get {
                return ResourceManager.GetString("DBConnectError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Не найдена таблица....
        /// </summary>
        public static string DBError1 {
            get {
                return ResourceManager.GetString("DBError1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку со сведениями о разработчике.
        /// </summary>
        public static string Developed {
            get {
                return ResourceManager.GetString("Developed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Редактирование....
        /// </summary>
        public static string Editing {
            get {
                return ResourceManager.GetString("Editing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Ошибка при выполнении команды(Карта)....
        /// </summary>
        public static string ExecErrorCardCmd {
            get {
                return ResourceManager.GetString("ExecErrorCardCmd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Ошибка при выполнении команды(Конфигурирующая)....
        /// </summary>
        public static string ExecErrorConfigCmd {
            get {
                return ResourceManager.GetString("ExecErrorConfigCmd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Ошибка при выполнении команды(Допрос)....
        /// </summary>
        public static string ExecErrorPingCmd {
            get {
                return ResourceManager.GetString("ExecErrorPingCmd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Ошибка при выполнении команды(Регистрация)....
        /// </summary>
        public static string ExecErrorSysCardCmd {
            get {
                return ResourceManager.GetString("ExecErrorSysCardCmd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Уже существует прибор с данным сетевым адресом....
        /// </summary>
        public static string ExistsDevAddr {
            get {
                return ResourceManager.GetString("ExistsDevAddr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Уже существует ВПИУ с данным сетевым адресом....
        /// </summary>
        public static string ExistsVPIUAddr {
            get {
                return ResourceManager.GetString("ExistsVPIUAddr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Нельзя открыть файл журнала....
        /// </summary>
        public static string ImposibleOpenLogFile {
            get {
                return ResourceManager.GetString("ImposibleOpenLogFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Невозможно отправить команду....
        /// </summary>
        public static string ImpossibleSendCmd1 {
            get {
                return ResourceManager.GetString("ImpossibleSendCmd1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to (батарея села?).
        /// </summary>
        public static string ImpossibleSendCmd2 {
            get {
                return ResourceManager.GetString("ImpossibleSendCmd2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Неверный код драйвера....
        /// </summary>
        public static string IncorrectDriverCode {
            get {
                return ResourceManager.GetString("IncorrectDriverCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Неверное имя ВПИУ....
        /// </summary>
        public static string IncorrectVPIUName {
            get {
                return ResourceManager.GetString("IncorrectVPIUName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to (Значок).
        /// </summary>
        public static System.Drawing.Bitmap Internet_Update {
            get {
                object obj = ResourceManager.GetObject("Internet Update", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to МПС-4://IP адрес/....
        /// </summary>
        public static string IPAddress {
            get {
                return ResourceManager.GetString("IPAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Порт: {0}....
        /// </summary>
        public static string IPPort {
            get {
                return ResourceManager.GetString("IPPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Нажатая кнопка....
        /// </summary>
        public static string KeyPressed {
            get {
                return ResourceManager.GetString("KeyPressed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Время нажатия кнопки....
        /// </summary>
        public static string KeyPressedTime {
            get {
                return ResourceManager.GetString("KeyPressedTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Отказ сети питания М1 ВПИУ....
        /// </summary>
        public static string Led0 {
            get {
                return ResourceManager.GetString("Led0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Отказ ВПИУ....
        /// </summary>
        public static string Led1 {
            get {
                return ResourceManager.GetString("Led1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Отказ сети питания блока....
        /// </summary>
        public static string Led2 {
            get {
                return ResourceManager.GetString("Led2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Отказ подключения SmartКейс....
        /// </summary>
        public static string Led3 {
            get {
                return ResourceManager.GetString("Led3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Старт....
        /// </summary>
        public static string Led4 {
            get {
                return ResourceManager.GetString("Led4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Клавиша блокировки управления Да ВПИУ....
        /// </summary>
        public static string Led5 {
            get {
                return ResourceManager.GetString("Led5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Запись в файл в режиме эмуляции....
        /// </summary>
        public static string LogFile {
            get {
                return ResourceManager.GetString("LogFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to (Значок).
        /// </summary>
        public static System.Drawing.Bitmap Medicine_Liquid_Green {
            get {
                object obj = ResourceManager.GetObject("Medicine Liquid Green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to (Значок).
        /// </summary>
        public static System.Drawing.Bitmap Medicine_Liquid_Orange {
            get {
                object obj = ResourceManager.GetObject("Medicine Liquid Orange", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to (Значок).
        /// </summary>
        public static System.Drawing.Bitmap Medicine_Liquid_Orange_dis {
            get {
                object obj = ResourceManager.GetObject("Medicine Liquid Orange dis", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to (Значок).
        /// </summary>
        public static System.Drawing.Bitmap Medicine_Liquid_Red {
            get {
                object obj = ResourceManager.GetObject("Medicine Liquid Red", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Неверный код карты....
        /// </summary>
        public static string MessCard1 {
            get {
                return ResourceManager.GetString("MessCard1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Карта зарегистрирована....
        /// </summary>
        public static string MessCard2 {
            get {
                return ResourceManager.GetString("MessCard2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Неправильное значение для L....
        /// </summary>
        public static string MessCard3 {
            get {
                return ResourceManager.GetString("MessCard3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Неверный код системной карты....
        /// </summary>
        public static string MessSysCard1 {
            get {
                return ResourceManager.GetString("MessSysCard1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Системная карта зарегистрирована....
        /// </summary>
        public static string MessSysCard2 {
            get {
                return ResourceManager.GetString("MessSysCard2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Неправильное значение для L....
        /// </summary>
        public static string MessSysCard3 {
            get {
                return ResourceManager.GetString("MessSysCard3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to (Значок).
        /// </summary>
        public static System.Drawing.Bitmap Open {
            get {
                object obj = ResourceManager.GetObject("Open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Пакет....
        /// </summary>
        public static string Packet {
            get {
                return ResourceManager.GetString("Packet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Критическая ошибка....
        /// </summary>
        public static string ProcError1 {
            get {
                return ResourceManager.GetString("ProcError1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Первые 20 или менее символов тела сообщения....
        /// </summary>
        public static string ProcError2 {
            get {
                return ResourceManager.GetString("ProcError2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Трейс....
        /// </summary>
        public static string ProcError3 {
            get {
                return ResourceManager.GetString("ProcError3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Вы действительно хотите выйти из Приложения?.
        /// </summary>
        public static string QuestionCloseApp {
            get {
                return ResourceManager.GetString("QuestionCloseApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Вы действительно хотите удалить запись?.
        /// </summary>
        public static string QuestionDeleteRec {
            get {
                return ResourceManager.GetString("QuestionDeleteRec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Приходит байтов....
        /// </summary>
        public static string ReceivedBytes1 {
            get {
                return ResourceManager.GetString("ReceivedBytes1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to от адреса {0}: {1}....
        /// </summary>
        public static string ReceivedBytes2 {
            get {
                return ResourceManager.GetString("ReceivedBytes2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Ошибка копирования информации в (approved.xml)....
        /// </summary>
        public static string RefEditError {
            get {
                return ResourceManager.GetString("RefEditError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Ошибка открытия файла (approved.xml)....
        /// </summary>
        public static string RefOpenError {
            get {
                return ResourceManager.GetString("RefOpenError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to (Значок).
        /// </summary>
        public static System.Drawing.Bitmap Rename {
            get {
                object obj = ResourceManager.GetObject("Rename", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Запись не сохранена....
        /// </summary>
        public static string SaveError {
            get {
                return ResourceManager.GetString("SaveError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Имя не должно быть пустым....
        /// </summary>
        public static string SaveError2 {
            get {
                return ResourceManager.GetString("SaveError2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Все ячейки должны быть заполнены (иметь значения)....
        /// </summary>
        public static string SaveError3 {
            get {
                return ResourceManager.GetString("SaveError3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Все ячейки должны быть заполнены (иметь значения)....
        /// </summary>
        public static string SaveError4 {
            get {
                return ResourceManager.GetString("SaveError4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Некоторые параметры имеют недопустимые значения....
        /// </summary>
        public static string SaveError5 {
            get {
                return ResourceManager.GetString("SaveError5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Необходимо указать хотя бы одну карту....
        /// </summary>
        public static string SaveError6 {
            get {
                return ResourceManager.GetString("SaveError6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Связь с ЦС определена....
        /// </summary>
        public static string SCSConnected {
            get {
                return ResourceManager.GetString("SCSConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Связь с ЦС не определена....
        /// </summary>
        public static string SCSNotConnected {
            get {
                return ResourceManager.GetString("SCSNotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Регистрация в ЦС установлена....
        /// </summary>
        public static string SCSRegOK {
            get {
                return ResourceManager.GetString("SCSRegOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Отправлена команда тревоги/снятия с охраны Картой....
        /// </summary>
        public static string SendCardCmd {
            get {
                return ResourceManager.GetString("SendCardCmd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Отправлена команда в СЭМ....
        /// </summary>
        public static string SendCmdToVALNOTRA {
            get {
                return ResourceManager.GetString("SendCmdToVALNOTRA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Отправлена конфигурирующая команда....
        /// </summary>
        public static string SendConfigCmd {
            get {
                return ResourceManager.GetString("SendConfigCmd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Невозможно послать на СЭМ(0x{0})!!!. Необходимо перезапустить сервис взаимодействия с ВПИУ....
        /// </summary>
        public static string SendVALNOTRANotOK {
            get {
                return ResourceManager.GetString("SendVALNOTRANotOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Послали на СЭМ, код: 0x{0}....
        /// </summary>
        public static string SendSEMOK {
            get {
                return ResourceManager.GetString("SendSEMOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Отправлена регистрационная команда....
        /// </summary>
        public static string SendSysCardCmd {
            get {
                return ResourceManager.GetString("SendSysCardCmd", resourceCulture);
            }
        }
        
        public static string Sound {
            get {
                return ResourceManager.GetString("Sound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Активер....
        /// </summary>
        public static string StActive {
            get {
                return ResourceManager.GetString("StActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Тревога....
        /// </summary>
        public static string StAlarm {
            get {
                return ResourceManager.GetString("StAlarm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Тревога: нет связи с ЦС....
        /// </summary>
        public static string StAlarmConnect {
            get {
                return ResourceManager.GetString("StAlarmConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Автомат....
        /// </summary>
        public static string StAutoMode {
            get {
                return ResourceManager.GetString("StAutoMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Повреждение....
        /// </summary>
        public static string StDamage {
            get {
                return ResourceManager.GetString("StDamage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Пожар....
        /// </summary>
        public static string StFire {
            get {
                return ResourceManager.GetString("StFire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Под охраной....
        /// </summary>
        public static string StGuard {
            get {
                return ResourceManager.GetString("StGuard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Неактивер....
        /// </summary>
        public static string StNotActive {
            get {
                return ResourceManager.GetString("StNotActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Остановка службы для подключения Sql сервера....
        /// </summary>
        public static string StopDBConnection {
            get {
                return ResourceManager.GetString("StopDBConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Остановка потока обработки статистики....
        /// </summary>
        public static string StopProcStatThread {
            get {
                return ResourceManager.GetString("StopProcStatThread", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Остановка потока сокетов....
        /// </summary>
        public static string StopSocketThread {
            get {
                return ResourceManager.GetString("StopSocketThread", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Остановка потока изменений статистики....
        /// </summary>
        public static string StopUpdStatThread {
            get {
                return ResourceManager.GetString("StopUpdStatThread", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Неизвестно....
        /// </summary>
        public static string StUnknown {
            get {
                return ResourceManager.GetString("StUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Проблема....
        /// </summary>
        public static string StWarning {
            get {
                return ResourceManager.GetString("StWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Поток обработки статистики: Аварийное столкновение, нет новых данных....
        /// </summary>
        public static string ThreadError1 {
            get {
                return ResourceManager.GetString("ThreadError1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Можно работать в автономном режиме....
        /// </summary>
        public static string ThreadError2 {
            get {
                return ResourceManager.GetString("ThreadError2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Необходимо перезапустить сервис....
        /// </summary>
        public static string ThreadError3 {
            get {
                return ResourceManager.GetString("ThreadError3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Поток обработки статистики остановлен....
        /// </summary>
        public static string ThreadStopped1 {
            get {
                return ResourceManager.GetString("ThreadStopped1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Поток изменений статистики остановлен....
        /// </summary>
        public static string ThreadStopped2 {
            get {
                return ResourceManager.GetString("ThreadStopped2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to (Значок).
        /// </summary>
        public static System.Drawing.Bitmap User_4_Security {
            get {
                object obj = ResourceManager.GetObject("User 4 Security", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Недопустимое значение....
        /// </summary>
        public static string ValueIncorrect {
            get {
                return ResourceManager.GetString("ValueIncorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Максимально допстимое значение 65000....
        /// </summary>
        public static string ValueMoreThen65000 {
            get {
                return ResourceManager.GetString("ValueMoreThen65000", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to (подключение по ошибке или работает абд?).
        /// </summary>
        public static string VPIU_CardLen1_2 {
            get {
                return ResourceManager.GetString("VPIU_CardLen1_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Можно работать в автономном режиме, на ЦС повышенная дезинформация....
        /// </summary>
        public static string VPIU_CardLen1_3 {
            get {
                return ResourceManager.GetString("VPIU_CardLen1_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Всего ВПИУ....
        /// </summary>
        public static string VPIUAllCount {
            get {
                return ResourceManager.GetString("VPIUAllCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Ограниченная работа кнопок, т.к. прерван обмен с устройством....
        /// </summary>
        public static string VPIUButtonExist {
            get {
                return ResourceManager.GetString("VPIUButtonExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Параметры карт не определены....
        /// </summary>
        public static string VPIUCardLen1_1 {
            get {
                return ResourceManager.GetString("VPIUCardLen1_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to ВПИУ....
        /// </summary>
        public static string VPIUDevice {
            get {
                return ResourceManager.GetString("VPIUDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Ошибка при заполнении структуры VPIU!!!....
        /// </summary>
        public static string VPIUFillStructError {
            get {
                return ResourceManager.GetString("VPIUFillStructError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, similar to Проверка связи с ВПИУ изменена на {0}....
        /// </summary>
        public static string VPIUPing {
            get {
                return ResourceManager.GetString("VPIUPing", resourceCulture);
            }
        }
    }
}
