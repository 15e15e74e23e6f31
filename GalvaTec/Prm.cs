namespace GalvaTec
{
    /// <summary>
    /// Plain holder of the settings values behind vmParam (one field per vmParam property).
    /// </summary>
    public class Prm
    {
        public int id;
        public string globalVersion;
        public string globalVersionDate;
        public string globalAppPath;
        public string globalFireBirdPath;
        public int tcpTimeOut;
        public string httpIP;
        public int httpPort;
        public string cryptKey = "";
        public string dbPass = "";
        public string mtbHTTPPass = "";
        public bool httpCryptData;
        public bool tcpFilter;
        public int devsinSyncChannel;
        public string dbUser;
        public string dbPath;
        public string Lang;
        public int ssPort;
        public int mssPort;
        public int DelArcJournalDays;
        public bool UseMSS;
        public bool EnableDelArcJournalDays;
        public string gbak;
        public string BackupFolder;
        public bool BackupOn1;
        public bool BackupOn2;
        public int BackupHour1;
        public int BackupHour2;
        public int BackupMin1;
        public int BackupMin2;
        public bool isFirstRunGuard;
    }
}
