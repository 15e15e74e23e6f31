namespace IXTALIAGuard.Properties {
    using System;
    
    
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IXTALIAGuard.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Количество устройств A.
        /// </summary>
        internal static string lic1A {
            get {
                return ResourceManager.GetString("lic1A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество устройств D.
        /// </summary>
        internal static string lic1D {
            get {
                return ResourceManager.GetString("lic1D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество устройств K.
        /// </summary>
        internal static string lic1K {
            get {
                return ResourceManager.GetString("lic1K", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер филиала.
        /// </summary>
        internal static string licFilialNum {
            get {
                return ResourceManager.GetString("licFilialNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим лицензии.
        /// </summary>
        internal static string licKeyDemoMode {
            get {
                return ResourceManager.GetString("licKeyDemoMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер ключа.
        /// </summary>
        internal static string licKeyNumber {
            get {
                return ResourceManager.GetString("licKeyNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ключ присутствует.
        /// </summary>
        internal static string licKeyPresent {
            get {
                return ResourceManager.GetString("licKeyPresent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маска модулей.
        /// </summary>
        internal static string licMask {
            get {
                return ResourceManager.GetString("licMask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Примечание.
        /// </summary>
        internal static string licMemo {
            get {
                return ResourceManager.GetString("licMemo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Максимальное количество устройств типа A.
        /// </summary>
        internal static string licsentinelkey_1A {
            get {
                return ResourceManager.GetString("licsentinelkey_1A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Максимальное количество устройств типа D.
        /// </summary>
        internal static string licsentinelkey_1D {
            get {
                return ResourceManager.GetString("licsentinelkey_1D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Максимальное количество устройств типа K.
        /// </summary>
        internal static string licsentinelkey_1K {
            get {
                return ResourceManager.GetString("licsentinelkey_1K", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер филиала, для которого выдана лицензия.
        /// </summary>
        internal static string licsentinelkey_filialnum {
            get {
                return ResourceManager.GetString("licsentinelkey_filialnum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим работы лицензии: демо-режим, ключ защиты или онлайн-лицензия.
        /// </summary>
        internal static string licsentinelkey_keydemomode {
            get {
                return ResourceManager.GetString("licsentinelkey_keydemomode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маска разрешённых модулей (двоичная, по одному разряду на модуль).
        /// </summary>
        internal static string licsentinelkey_keymask {
            get {
                return ResourceManager.GetString("licsentinelkey_keymask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер ключа защиты (шестнадцатеричный).
        /// </summary>
        internal static string licsentinelkey_keynumber {
            get {
                return ResourceManager.GetString("licsentinelkey_keynumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Признак наличия ключа защиты: True - ключ найден, False - ключ не найден.
        /// </summary>
        internal static string licsentinelkey_keypresent {
            get {
                return ResourceManager.GetString("licsentinelkey_keypresent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ТВП B1.
        /// </summary>
        internal static string licTVPB1 {
            get {
                return ResourceManager.GetString("licTVPB1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ТВП B2.
        /// </summary>
        internal static string licTVPB2 {
            get {
                return ResourceManager.GetString("licTVPB2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ТВП B3.
        /// </summary>
        internal static string licTVPB3 {
            get {
                return ResourceManager.GetString("licTVPB3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Демо.
        /// </summary>
        internal static string lictypeDemo {
            get {
                return ResourceManager.GetString("lictypeDemo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ключ.
        /// </summary>
        internal static string lictypeKey {
            get {
                return ResourceManager.GetString("lictypeKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Онлайн.
        /// </summary>
        internal static string lictypeOnline {
            get {
                return ResourceManager.GetString("lictypeOnline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить выбранный профиль?.
        /// </summary>
        internal static string qDelete {
            get {
                return ResourceManager.GetString("qDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Служба запущена.
        /// </summary>
        internal static string Running {
            get {
                return ResourceManager.GetString("Running", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Служба остановлена.
        /// </summary>
        internal static string Stopped {
            get {
                return ResourceManager.GetString("Stopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внимание! Шифрование HTTP-запросов отключено. Запросы к серверу будут передаваться в открытом виде..
        /// </summary>
        internal static string warning_nocrypt {
            get {
                return ResourceManager.GetString("warning_nocrypt", resourceCulture);
            }
        }
    }
}
