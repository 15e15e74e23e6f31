namespace GalvaTec
{
    // Команды сервера сообщений (SS)
    public enum ssCommand
    {
        command_0x1_Ver = 0x1,
        command_0x2_ReqLogNA = 0x2,
        command_0x000A_Echo = 0x000A,
        command_0x0B_ReqLogBID = 0x0B,
        command_0x12_GetDeviceList = 0x12,
        command_0x4C_ReqModuleParam = 0x4C,
        // регистрация и пинг идут под номерами CMD_REGINCS и CMD_ACK_PING, как их шлют клиенты (RPM)
        command_0x1001_Reg = 0x03,
        command_0x1009_Ping = 0x08
    }

    // Коды ответа SS
    public enum ssAnswerCode
    {
        answer_0x3_DeviceNotRegister = 0x3,
        answer_0x5_CommandError = 0x5,
        answer_0x6_DeviceNotFound = 0x6,
        answer_0x10_OK = 0x10,
        answer_0x20_DialerDisconnected = 0x20,
        answer_0x22_UnknownRequest = 0x22,
        answer_0x23_ServerError = 0x23
    }

    public static class mmd
    {
        // Команды драйверу исполнительных устройств (номера CMD_* службы)
        public enum ssCommand
        {
            scExecutorSetCommand = 0x04,   // CMD_NA_SEND_RELAY
            scExecutorSetAlarm = 0x15,     // CMD_ST_LOCK
            scExecutorSetDirect = 0x16,    // CMD_ST_DIRECT
            scExecutorSetMask = 0x2D,      // CMD_ST_MASK
            scAlarmOff = 0x32              // CMD_ALARM_OFF
        }
    }
}
