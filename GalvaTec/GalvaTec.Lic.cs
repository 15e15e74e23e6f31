using System;
using System.Data;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using FirebirdSql.Data.FirebirdClient;
using Newtonsoft.Json;
using grdlic;

namespace GalvaTec
{
    public partial class GalvaTec : ServiceBase
    {
        // Поток лицензии: читает ключ, один раз запускает службу (Handler), затем перечитывает ключ до остановки
        public void licThreadExecute(ref sentinelKey _key)
        {
            bool _started = false;
            bool _notFoundLogged = false;
            try
            {
                Thread.CurrentThread.CurrentCulture = Culture;
                Thread.CurrentThread.CurrentUICulture = Culture;
                toLog(Properties.Resources.licFullReadindData, "wi", "li", "");
                do
                {
                    if (licReadKey(ref _key))
                    {
                        _notFoundLogged = false;
                        if (!_started)
                        {
                            toLog(Properties.Resources.licFullReadOK + " (" + Properties.Resources.lickey + " " + _key.keyNumber.ToString() + ")", "wi", "li", "");
                            _started = true;
                            myClass.ChangeName(true);
                        }
                    }
                    else
                    {
                        if (!_notFoundLogged)
                        {
                            toLog(Properties.Resources.licKeyNotFount, "w", "li", "");
                            _notFoundLogged = true;
                        }
                    }
                }
                while (!licThreadStopEvent.WaitOne(licParamsReloadFromKey * 1000, false));
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.LIC_error + ": " + e.Message, "e", "li", "");
            }
            finally
            {
                toLog(Properties.Resources.LIC_stoped, "wi", "li", "");
            }
        }

        // Чтение параметров лицензии из ключа Guardant (ячейка параметров регистра Cfg, JSON Key_Params)
        public bool licReadKey(ref sentinelKey _key)
        {
            Guardant.ApiResult _r = Guardant.GetKeyList();
            if (_r.Result != Guardant.ApiResult.ApiResultEnum.Success || _r.status != Status.Ok)
                return false;
            _r = Guardant.ReadMemory(Guardant.cfgFeatureNum, Guardant.memParamCellNum);
            if (_r.Result != Guardant.ApiResult.ApiResultEnum.Success)
            {
                toLog(Properties.Resources.licFullReadKeyError + " (" + _r.status.ToString() + " " + _r.ErrorMessage + ")", "w", "li", "");
                return false;
            }
            Guardant.Key_Params _kp = JsonConvert.DeserializeObject<Guardant.Key_Params>(Encoding.UTF8.GetString(_r.Data).TrimEnd('\0'));
            Guardant.FromGuardantToSentinal(_kp, ref _key);
            return true;
        }

        // Проверка лицензии: 0 - разрешено; 1 - нет БД; 2, 3, 4 - превышено ИУ, УУ, адаптеров; 5 - маска запрещает тип _kind.
        // Счёт идёт на своём соединении: вызывает и поток клиента SS, пока поток БД занят соединением _con
        public int checkLicence(FbConnection _con, sentinelKey _key, int _kind)
        {
            if (_con == null || _con.State != ConnectionState.Open)
            {
                toLog(Properties.Resources.licDBNotConnected, "w", "li", "");
                return 1;
            }
            try
            {
                long _lo = _key.keyFilialNum * 1000000000000L;
                string _devs = " from el_object, object_type where el_object.object_type_id = object_type.object_type_id " +
                               " and el_object.el_object_del_fl is null and el_object_id > @lo and el_object_id < @hi ";
                using (FbConnection _own = new FbConnection(dbGetConnectionString()))
                using (FbCommand _cmd = new FbCommand(
                    " select (select count(*) " + _devs + " and object_type.object_type_isobj = 1), " +
                    "        (select count(distinct el_object.el_object_tcp_code) " + _devs + " and object_type.object_type_isobj = 1), " +
                    "        (select count(*) " + _devs + " and object_type.object_type_numcode in (" + DEV_VPIU_CODE.ToString() + ", " + DEV_AIU_CODE.ToString() + ")) " +
                    "   from rdb$database", _own))
                {
                    _own.Open();
                    _cmd.Parameters.Add(new FbParameter("@lo", _lo));
                    _cmd.Parameters.Add(new FbParameter("@hi", _lo + 1000000000000L));
                    using (FbDataReader _r = _cmd.ExecuteReader())
                    {
                        _r.Read();
                        if (Convert.ToInt32(_r[0]) > _key.keyADeviceCount)
                        {
                            toLog(Properties.Resources.licMoreThenMaxA + " (" + _r[0].ToString() + " > " + _key.keyADeviceCount.ToString() + ")", "w", "li", "");
                            return 2;
                        }
                        if (Convert.ToInt32(_r[1]) > _key.keyDDeviceCount)
                        {
                            toLog(Properties.Resources.licMoreThenMaxD + " (" + _r[1].ToString() + " > " + _key.keyDDeviceCount.ToString() + ")", "w", "li", "");
                            return 3;
                        }
                        if (Convert.ToInt32(_r[2]) > _key.keyKDeviceCount)
                        {
                            toLog(Properties.Resources.licMoreThenMaxK + " (" + _r[2].ToString() + " > " + _key.keyKDeviceCount.ToString() + ")", "w", "li", "");
                            return 4;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.LIC_error + ": " + e.Message, "e", "li", "");
                return 1;
            }
            // тип модуля _kind (1..16) разрешен битом _kind-1 маски ключа
            if (_kind < 1 || _kind > 16 || (_key.keyMask & (1 << (_kind - 1))) == 0)
            {
                toLog(Properties.Resources.licMaskDenied + " (" + _kind.ToString() + ")", "w", "li", "");
                return 5;
            }
            return 0;
        }
    }
}
