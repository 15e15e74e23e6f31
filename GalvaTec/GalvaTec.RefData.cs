/*
 * Loads reference data from a Firebird database into the service's in-memory lists and arrays,
 * writes journal entries, and runs per-channel threads that write object statuses back to the
 * database. The user and vel-index loaders and the journal writer use the shared connection fbcon,
 * while the element, log-type, status-type and device-count queries each open and dispose a
 * connection from dbGetConnectionString. fillElObjectData builds dbElObjectList, and the channel
 * thread reads the elObjectNeedSync flags in that list to decide which rows to update. Each
 * channel thread owns its connection, sets status 0 on its devices at start and stop, and retests
 * the connection on a 20-second cycle.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Data;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.ServiceProcess;
using System.Threading;
using FirebirdSql.Data.FirebirdClient;
using Newtonsoft.Json;


namespace GalvaTec
{
    public partial class GalvaTec : ServiceBase
    {
        /// <summary>
        /// Fills dbSystemUsersList with the name, password and type of every system_users row whose
        /// type is not null, on the shared connection fbcon. The array is sized from a separate
        /// count query, so a count of 0 leaves an empty array and skips the data query. A closed
        /// connection returns false and leaves the list as it was; an exception returns false and
        /// may leave a partly filled array.
        /// </summary>
        public bool fillSystemUsersData()
        {
            try
            {
                if (fbcon.State == System.Data.ConnectionState.Open)
                {
                    FbCommand fbcommand = new FbCommand("  select count(*) from system_users where system_users.system_users_type is not null", fbcon);
                    // The array length comes from this count, not from the rows read later. If the
                    // second query returns more rows than were counted, writing at index i
                    // overruns the array and the outer catch returns false.
                    int total = Convert.ToInt32(fbcommand.ExecuteScalar());
                    dbSystemUsersList = new dbSystemUsers[total];
                    fbcommand.Dispose();
                    if (total > 0)
                    {

                        FbCommand cmd = new FbCommand(@"  select system_users.system_users_nm,          system_users.system_users_pass,          system_users.system_users_type     from system_users    where system_users.system_users_type is not null ", fbcon);
                        FbDataReader sqlDr = cmd.ExecuteReader();
                        try
                        {
                            // i is the next free slot, and rows fill the slots in the order the
                            // reader yields them, because the query has no order by.
                            int i = 0;
                            while (sqlDr.Read())
                            {
                                dbSystemUsersList[i].systemUsersName = sqlDr[0].ToString();
                                dbSystemUsersList[i].systemUsersPass = sqlDr[1].ToString();
                                dbSystemUsersList[i].systemUsersType = sqlDr[2].ToString();
                                i++;
                            }
                        }
                        finally
                        {
                            // The reader and then the command are released here even when an
                            // assignment throws, so the shared connection has no open reader left
                            // for the next command that uses it.
                            sqlDr.Close();
                            sqlDr.Dispose();
                            cmd.Dispose();
                        }
                    }
                    // True is also returned when no rows matched; in that case the array is empty.
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                // Any failure, including a query error, is swallowed without logging and reported
                // only as false.
                return false;
            }
        }

        /// <summary>
        /// Rebuilds dbElObjectList from the current filial's elements (el_object) and zones (zone),
        /// on a private connection that the using block disposes. Each row becomes a dbElObject
        /// whose id is its position in the list. A conversion or query failure is logged and
        /// returns false; the field may then hold the new, partly filled list.
        /// </summary>
        public bool fillElObjectData()
        {
            try
            {
                using (FbConnection fbconnection = new FbConnection(dbGetConnectionString()))
                {
                    fbconnection.Open();
                    using (FbCommand fbcommand = new FbCommand())
                    {
                        fbcommand.Connection = fbconnection;
                        // Two selects with identical column lists are combined by union all.
                        // Elements get reftype 'e' plus their apb and camera columns; zones get
                        // reftype 'z', apb 0 and empty camera strings. Both keep only rows without
                        // a delete flag and with ids strictly inside the filial band, so for
                        // filialCode 3 the bounds are 3000000000000 and 4000000000000.
                        fbcommand.CommandText = @" " +
                            " select el_object.el_object_id, " +
                            "          el_object.el_object_name, " +
                            "          el_object.el_object_tcp_code, " +
                            "          el_object.equipment_code, " +
                            "          (select out_address from get_address_from_equcode(el_object.equipment_code)) as addr, " +
                            "          object_type.object_type_id, " +
                            "          object_type.object_type_numcode, " +
                            "          object_type.object_type_name, " +
                            "          object_type.object_type_isobj, " +
                            "          object_subtype.object_subtype_id, " +
                            "          object_subtype.object_subtype_numcode, " +
                            "          object_subtype.object_subtype_name, " +
                            "          'e' as reftype,  " +
                            "        el_object.el_object_apb_fl as apb, " +
                            "        el_object_cam_server_name as cam_server_name, " +
                            "        el_object_cam_url_name as cam_url_name, " +
                            "        el_object_cam_addr as cam_addr, " +
                            "        el_object_cam_thread as cam_thread, " +
                            "        el_object_cam_video_source as cam_video_source, " +
                            "        el_object_cam_ip as cam_ip, " +
                            "        el_object_cam_port as cam_port, " +
                            "        el_object_cam_ch as cam_ch, " +
                            "        el_object_cam_user as cam_user, " +
                            "        el_object_cam_pwd as cam_pwd " +
                            "  from el_object left join object_subtype on el_object.object_subtype_id = object_subtype.object_subtype_id, " +
                            "          object_type " +
                            "    where el_object.object_type_id = object_type.object_type_id " +
                            "      and el_object.el_object_del_fl is null " +
                            "      and el_object_id > " + filialCode.ToString() + "000000000000   " +
                            "   and el_object_id < " + (Convert.ToUInt32(filialCode) + 1).ToString() + "000000000000 " +
                            " union all  " +
                            "  select zone.zone_id, " +
                            "          zone.zone_name, " +
                            "          zone.zone_tcp_code, " +
                            "          zone.equipment_code, " +
                            "          (select out_address from get_address_from_equcode(zone.equipment_code)) as addr, " +
                            "          object_type.object_type_id, " +
                            "          object_type.object_type_numcode, " +
                            "          object_type.object_type_name, " +
                            "          object_type.object_type_isobj, " +
                            "          object_subtype.object_subtype_id, " +
                            "          object_subtype.object_subtype_numcode, " +
                            "          object_subtype.object_subtype_name, " +
                            "          'z' as reftype, " +
                            "        0 as apb, "+
                            "        '' as cam_server_name, " +
                            "        '' as cam_url_name, " +
                            "        '' as cam_addr, " +
                            "        '' as cam_thread, " +
                            "        '' as cam_video_source, " +
                            "        '' as cam_ip, " +
                            "        '' as cam_port, " +
                            "        '' as cam_ch, " +
                            "        '' as cam_user, " +
                            "        '' as cam_pwd " +
                            "  from zone left join object_subtype on zone.object_subtype_id = object_subtype.object_subtype_id, " +
                            "          object_type " +
                            "    where zone.object_type_id = object_type.object_type_id " +
                            "      and zone.zone_del_fl is null " +
                            "      and zone_id > " + filialCode.ToString() + "000000000000   " +
                            "   and zone_id < " + (Convert.ToUInt32(filialCode) + 1).ToString() + "000000000000";
                        FbDataReader sqlDr = fbcommand.ExecuteReader();
                        // The field gets a new list rather than a cleared one, so anything still
                        // holding the old list keeps its old entries, and the new list is visible
                        // through the field while it is still being filled.
                        dbElObjectList = new List<dbElObject>();
                        while (sqlDr.Read())
                        {
                            dbElObject _obj = new dbElObject();
                            // Count() is taken before Add, which gives a zero-based position, so
                            // id equals the entry's index in dbElObjectList: the first row gets 0
                            // and the second gets 1.
                            _obj.id = dbElObjectList.Count();
                            _obj.elObjectID = sqlDr[0].ToString();
                            _obj.elObjectName = sqlDr[1].ToString();
                            _obj.elObjectTcpCode = sqlDr[2].ToString();
                            _obj.elObjectEquCode = sqlDr[3].ToString();
                            // addr comes from the get_address_from_equcode procedure. A null there
                            // becomes an empty string and Convert.ToInt32 throws, which ends the
                            // whole load through the outer catch instead of skipping only this
                            // row.
                            _obj.elObjectAddr = Convert.ToInt32(sqlDr[4].ToString());
                            _obj.elObjectTypeID = sqlDr[5].ToString();
                            _obj.elObjectTypeNumCode = Convert.ToInt32(sqlDr[6].ToString());
                            _obj.elObjectTypeName = sqlDr[7].ToString();
                            _obj.elObjectTypeIsObj = sqlDr[8].ToString();
                            _obj.elObjectSubTypeID = sqlDr[9].ToString();
                            // The subtype columns come through a left join, so a row without a
                            // subtype gives an empty string here. The local catch maps that, or
                            // any non-numeric value, to 0 instead of failing the load.
                            try { _obj.elObjectSubTypeNumCode = Convert.ToInt32(sqlDr[10].ToString()); } catch { _obj.elObjectSubTypeNumCode = 0; }
                            _obj.elObjectSubTypeName = sqlDr[11].ToString();
                            // getStatusType fills the status type ID and name by reference. It is
                            // called with a first argument of 0 and the object type ID.
                            getStatusType(0, _obj.elObjectTypeID, ref _obj.elObjectStatusTypeID, ref _obj.elObjectStatusTypeName);
                            // Freshly loaded objects start unflagged, so the channel thread writes
                            // nothing for them until elObjectNeedSync becomes true.
                            _obj.elObjectNeedSync = false;
                            _obj.elObjectRefType = sqlDr[12].ToString();
                            // Zones always get 0 from the query. For elements, a null or
                            // non-numeric el_object_apb_fl falls back to 0.
                            try { _obj.elObjectApbFl = Convert.ToInt32(sqlDr[13].ToString()); } catch { _obj.elObjectApbFl = 0; }
                            // Blocked starts at 0 on every load. For elements, the channel thread
                            // writes this value to el_object_bloked.
                            _obj.elObjectBlocked = 0;
                            _obj.elObjectCamServerName    = sqlDr[14].ToString();
                            _obj.elObjectCamUrlName       = sqlDr[15].ToString();
                            _obj.elObjectCamAddr          = sqlDr[16].ToString();
                            _obj.elObjectCamThread        = sqlDr[17].ToString();
                            _obj.elObjectCamVideoSource   = sqlDr[18].ToString();
                            _obj.elObjectCamIP            = sqlDr[19].ToString();
                            _obj.elObjectCamPort          = sqlDr[20].ToString();
                            _obj.elObjectCamCh            = sqlDr[21].ToString();
                            _obj.elObjectCamUser          = sqlDr[22].ToString();
                            _obj.elObjectCamPwd           = sqlDr[23].ToString();
                            dbElObjectList.Add(_obj);
                        }
                    }
                    // The logged count covers elements and zones together.
                    toLog(string.Format("{0}: {1}", Properties.Resources.Filled_ElObject, dbElObjectList.Count()), "I", "db");
                    return (true);
                }
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.fillElObjectData_error + ": " + e.Message, "e", "db");
                return (false);
            }
        }

        /// <summary>
        /// Replaces dbElogTypeList with every row of elog_type, on a private connection. Only
        /// elog_type_numcode is converted to an integer, so a null there throws, and the error is
        /// logged and false returned. The other columns are kept as strings, and a null becomes an
        /// empty string.
        /// </summary>
        public bool fillElogTypeData()
        {
            try
            {
                using (FbConnection fbconnection = new FbConnection(dbGetConnectionString()))
                {
                    fbconnection.Open();
                    using (FbCommand fbcommand = new FbCommand())
                    {
                        fbcommand.Connection = fbconnection;
                        fbcommand.CommandText = @" " +
                            "  select elog_type.elog_type_id, " +
                            "          elog_type.elog_type_name, " +
                            "          elog_type.elog_type_numcode, " +
                            "          elog_type.elog_type_do, " +
                            "           elog_type.elog_type_parent_do, " +
                            "           elog_type.elog_type_color, " +
                            "           elog_type.elog_type_alarm, " +
                            "           elog_type.elog_type_alarm_fl " +
                            "      from elog_type ";
                        FbDataReader sqlDr = fbcommand.ExecuteReader();
                        dbElogTypeList = new List<dbElogType>();
                        while (sqlDr.Read())
                        {
                            dbElogType _obj = new dbElogType();
                            _obj.elogTypeID = sqlDr[0].ToString();
                            _obj.elogTypeName = sqlDr[1].ToString();
                            _obj.elogTypeNumCode = Convert.ToInt32(sqlDr[2].ToString());
                            _obj.elogTypeDo = sqlDr[3].ToString();
                            _obj.elogTypeParentDo = sqlDr[4].ToString();
                            _obj.elogTypeColor = sqlDr[5].ToString();
                            _obj.elogTypeAlarm = sqlDr[6].ToString();
                            _obj.elogTypeAlarmFl = sqlDr[7].ToString();
                            dbElogTypeList.Add(_obj);
                        }
                        // Logging and returning inside the using blocks still disposes the command
                        // and the connection on the way out.
                        toLog(string.Format("{0}: {1}", Properties.Resources.Filled_elog_type, dbElogTypeList.Count()), "I", "db");
                        return (true);
                    }
                }
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.fillElogTypeData_error + ": " + e.Message, "e", "db");
                return (false);
            }
        }

        /// <summary>
        /// Replaces dbStatusTypeList with all rows of obj_status_type, keeping each status's object
        /// type ID as a string. obj_status_type_stflag must be numeric in every row; a null or text
        /// value fails the load, and the error is logged and false returned.
        /// </summary>
        public bool fillStatusTypeData()
        {
            try
            {
                using (FbConnection fbconnection = new FbConnection(dbGetConnectionString()))
                {
                    fbconnection.Open();
                    using (FbCommand fbcommand = new FbCommand())
                    {
                        fbcommand.Connection = fbconnection;
                        fbcommand.CommandText = @" " +
                            " select obj_status_type.obj_status_type_id, obj_status_type.object_type_id, " +
                            " obj_status_type.obj_status_type_nm, obj_status_type.obj_status_type_stflag " +
                            " from obj_status_type ";
                        FbDataReader sqlDr = fbcommand.ExecuteReader();
                        dbStatusTypeList = new List<dbStatusType>();
                        while (sqlDr.Read())
                        {
                            dbStatusType _obj = new dbStatusType();
                            _obj.statusTypeID = sqlDr[0].ToString();
                            _obj.statusObjectTypeID = sqlDr[1].ToString();
                            _obj.statusTypeName = sqlDr[2].ToString();
                            _obj.statusTypeStFlag = Convert.ToInt32(sqlDr[3].ToString());
                            dbStatusTypeList.Add(_obj);
                        }
                        toLog(string.Format("{0}: {1}", Properties.Resources.Filled_Statustype, dbStatusTypeList.Count), "I", "db");
                    }
                    return (true);
                }
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.fillStatusTypeData_error + ": " + e.Message, "e", "db");
                return (false);
            }
        }

        /// <summary>
        /// Builds velIndexList for the filial's non-deleted el_object rows of object type
        /// 1000000000043, on the shared connection. Each entry gets its ID and codes, an index from
        /// getElObjectIndex, counts of live element and zone children, three temp fields set to -1,
        /// and a child index array from fillvelIndexDataChilds. A closed connection is logged and
        /// still returns true with an empty array; only exceptions return false.
        /// </summary>
        public bool fillvelIndexData()
        {
            int total = 0;
            try
            {
                if (fbcon.State == System.Data.ConnectionState.Open)
                {
                    FbCommand fbcommand = new FbCommand(@" " +
                                        "  select count(*) from el_object el_object " +
                                        "         where el_object.object_type_id = 1000000000043 " +
                                        "         and el_object.el_object_del_fl is null " +
                                        "       and el_object_id > " + filialCode.ToString() + "000000000000   " +
                                        "      and el_object_id < " + (Convert.ToUInt32(filialCode) + 1).ToString() + "000000000000 ", fbcon);
                    total = Convert.ToInt32(fbcommand.ExecuteScalar());
                    // The count and the data query use the same filter, so the array matches the
                    // rows read as long as the data does not change between the two queries.
                    velIndexList = new velIndex[total];
                    toLog(Properties.Resources.Filled_velIndex + ": " + total.ToString(), "I", "db");
                    fbcommand.Dispose();
                    // With no matching rows, the data query is skipped and the empty array is
                    // kept.
                    if (total > 0)
                    {
                        // Two correlated subqueries count children through vrt_el_object.
                        // eobjchilds counts linked el_object rows and zonechilds counts linked
                        // zone rows, and each ignores children that carry a delete flag.
                        // fillvelIndexDataChilds uses these counts to size the child arrays.
                        FbCommand cmd = new FbCommand(@" " +
                                        "  select el_object.el_object_id,  " +
                                        "           el_object.el_object_name,  " +
                                        "           el_object.equipment_code, " +
                                        "           el_object.el_object_tcp_code, " +
                                        "           (select count(*) from vrt_el_object, el_object el " +
                                        "                        where  vrt_el_object.el_object_child_id = el.el_object_id and el.el_object_del_fl is null and " +
                                        "                               vrt_el_object.el_object_parent_id = el_object.el_object_id and vrt_el_object.el_object_child_id is not null) as eobjchilds,  " +
                                        "            (select count(*) from vrt_el_object, zone z " +
                                        "                        where  vrt_el_object.zone_child_id = z.zone_id and z.zone_del_fl is null   and " +
                                        "                               vrt_el_object.el_object_parent_id = el_object.el_object_id and vrt_el_object.zone_child_id is not null) as zonechilds " +
                                        "    from el_object el_object " +
                                        "        where el_object.object_type_id = 1000000000043 " +
                                        "         and el_object.el_object_del_fl is null " +
                                        "        and el_object_id > " + filialCode.ToString() + "000000000000   " +
                                        "       and el_object_id < " + (Convert.ToUInt32(filialCode) + 1).ToString() + "000000000000 ", fbcon);
                        FbDataReader sqlDr = cmd.ExecuteReader();
                        try
                        {
                            int i = 0;
                            while (sqlDr.Read())
                            {
                                velIndexList[i].velID = sqlDr[0].ToString();
                                velIndexList[i].velEquCode = sqlDr[2].ToString();
                                velIndexList[i].velTcpCode = sqlDr[3].ToString();
                                // getElObjectIndex receives this row's equipment code and TCP
                                // code, taken from columns 2 and 3.
                                velIndexList[i].vel_Index = getElObjectIndex(sqlDr[2].ToString(), sqlDr[3].ToString());
                                velIndexList[i].velElobjChildsCount = Convert.ToInt32(sqlDr[4].ToString());
                                velIndexList[i].velZoneChildsCount = Convert.ToInt32(sqlDr[5].ToString());
                                velIndexList[i].tempStatus = -1;
                                velIndexList[i].tempPriority = -1;
                                velIndexList[i].tempBlocked = -1;
                                // Passing the array element by ref lets fillvelIndexDataChilds set
                                // velChildsIndex on the stored entry. It runs while this reader is
                                // still open on the same shared connection.
                                fillvelIndexDataChilds(ref velIndexList[i]);
                                i++;
                            }
                        }
                        finally
                        {
                            sqlDr.Close();
                            sqlDr.Dispose();
                            cmd.Dispose();
                        }
                    }
                    return (true);
                }
                else
                {
                    // Unlike fillSystemUsersData, this method treats a closed connection as
                    // success. The list is reset to an empty array rather than left as it was, and
                    // true is returned.
                    toLog(Properties.Resources.No_DB_connection_No_velIndex_filled, "e", "db");
                    velIndexList = new velIndex[0];
                    return (true);
                }
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.fillvelIndexData_error + ": " + e.Message, "e", "db");
                return (false);
            }
        }

        /// <summary>
        /// Fills _vel.velChildsIndex with the indices of its children, read from vrt_el_object on
        /// the shared connection with the parent ID as a parameter. Element children take
        /// precedence: when velElobjChildsCount is above 0, zone children are not read even if some
        /// exist, and with neither kind the array is empty. Errors are logged and not rethrown, so
        /// the caller's loop continues with this entry's array possibly only partly filled.
        /// </summary>
        public void fillvelIndexDataChilds(ref velIndex _vel)
        {
            try
            {
                if (_vel.velElobjChildsCount > 0)
                {
                    // The length is the count from the caller's subquery. With a count of 3, child
                    // rows fill positions 0, 1 and 2 in reader order; a fourth row would throw and
                    // be logged by the catch below.
                    _vel.velChildsIndex = new int[_vel.velElobjChildsCount];
                    using (FbCommand fbcommand = new FbCommand(@" " +
                                                                 " select vrt_el_object.el_object_child_id " +
                                                                 "    from vrt_el_object, el_object " +
                                                                 "    where vrt_el_object.el_object_child_id = el_object.el_object_id and " +
                                                                 "        el_object.el_object_del_fl is null and " +
                                                                 "        vrt_el_object.el_object_parent_id = @parent_id", fbcon))
                    {
                        fbcommand.Parameters.Add(new FbParameter("@parent_id", _vel.velID));
                        FbDataReader sqlDr = fbcommand.ExecuteReader();
                        try
                        {
                            int i = 0;
                            while (sqlDr.Read())
                            {
                                // Child element IDs are resolved with the one-argument
                                // getElObjectIndex, not the two-code form used for the parent
                                // entry.
                                _vel.velChildsIndex[i] = getElObjectIndex(sqlDr[0].ToString());
                                i++;
                            }
                        }
                        finally
                        {
                            sqlDr.Close();
                            sqlDr.Dispose();
                            fbcommand.Dispose();
                        }
                    }
                }
                else
                {
                    if (_vel.velZoneChildsCount > 0)
                    {
                        // Zone children are read only when the element child count is 0 or less.
                        // Their zone IDs go through the same one-argument getElObjectIndex, and
                        // fillElObjectData loads zones into dbElObjectList together with elements.
                        _vel.velChildsIndex = new int[_vel.velZoneChildsCount];
                        using (FbCommand fbcommand = new FbCommand(@" " +
                                                                 " select vrt_el_object.zone_child_id " +
                                                                 "     from vrt_el_object, zone " +
                                                                 "     where vrt_el_object.zone_child_id = zone.zone_id and " +
                                                                 "          zone.zone_del_fl is null and " +
                                                                 "          vrt_el_object.el_object_parent_id = @parent_id", fbcon))
                        {
                            fbcommand.Parameters.Add(new FbParameter("@parent_id", _vel.velID));
                            FbDataReader sqlDr = fbcommand.ExecuteReader();
                            try
                            {
                                int i = 0;
                                while (sqlDr.Read())
                                {
                                    _vel.velChildsIndex[i] = getElObjectIndex(sqlDr[0].ToString());
                                    i++;
                                }
                            }
                            finally
                            {
                                sqlDr.Close();
                                sqlDr.Dispose();
                                fbcommand.Dispose();
                            }
                        }
                    }
                    else
                    {
                        // With no children of either kind, an empty array is stored rather than
                        // null.
                        _vel.velChildsIndex = new int[0];
                    }
                }
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.fillvelIndexDataChild_error + ": " + e.Message, "e", "db");
            }
        }

        /// <summary>
        /// The entry is written through ADD_ELOGJOURNAL_VALNOTRA on the shared connection. The call
        /// returns false, without retrying, when that connection is not open or the call fails.
        /// </summary>
        public bool ToDBLog(int _EventCode, string _Message)
        {
            FbCommand fbcommand = null;
            string lmsg = "";
            try
            {
                if (fbcon.State == System.Data.ConnectionState.Open)
                {
                    // Global.procString is applied before the length check, so the limit applies
                    // to the processed text.
                    lmsg = Global.procString(_Message);
                    // Once the processed text reaches scCount characters, it is cut to its first
                    // 254; shorter text is sent unchanged.
                    if (lmsg.Length >= scCount)
                    {
                        lmsg = lmsg.Substring(0, 254);
                    }
                    fbcommand = new FbCommand("execute procedure ADD_ELOGJOURNAL_VALNOTRA(@inelog_type_numcode, @in_message)", fbcon);
                    // The event code is bound as its decimal string, so 12 is sent as "12".
                    fbcommand.Parameters.Add(new FbParameter("@inelog_type_numcode", _EventCode.ToString()));
                    fbcommand.Parameters.Add(new FbParameter("@in_message", lmsg));

                    fbcommand.ExecuteNonQuery();
                    return (true);
                }
                else
                {
                    return (false);
                }
            }
            catch (Exception e)
            {
                // The error text and time are kept in lastLogDBErrorMess and lastLogDBErrorTime in
                // addition to the file log, so the last journal failure can still be read after
                // the call returns.
                lastLogDBErrorMess = Properties.Resources.ErrorToDBJournal + ": " + e.Message;
                lastLogDBErrorTime = System.DateTime.Now;
                toLog(lastLogDBErrorMess, "e", "db");
                return (false);
            }
            finally
            {
                // The command is created only in the open branch, so it can still be null here
                // when the connection was closed or construction failed.
                if (fbcommand != null)
                {
                    fbcommand.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns the sum of two counts over the filial's non-deleted elements, computed in one
        /// statement against the single-row rdb$database table. The first count takes objects whose
        /// type has object_type_isobj = 1 and a numcode other than 35; the second takes objects
        /// whose type numcode is 43. Any failure, including a connection error, yields -1 instead
        /// of a count.
        /// </summary>
        public int syncGetDeviceCount()
        {
            try
            {
                using (FbConnection fbconnection = new FbConnection(dbGetConnectionString()))
                {
                    fbconnection.Open();
                    using (FbCommand fbcommand = new FbCommand())
                    {
                        fbcommand.Connection = fbconnection;
                        fbcommand.CommandText = @" " +
                            " select " +
                            "   (select count(*) from el_object, object_type " +
                            "   where el_object.object_type_id = object_type.object_type_id " +
                            "     and el_object.el_object_del_fl is null " +
                            "     and object_type.object_type_isobj = 1 " +
                            "     and el_object_id > " + filialCode.ToString() + "000000000000    " +
                            "     and el_object_id < " + (Convert.ToUInt32(filialCode) + 1).ToString() + "000000000000    " +
                            "     and object_type.object_type_numcode not in " + "(" + ((byte)35).ToString() + "))+ " +
                            "   (select count(*) from el_object, object_type " +
                            "   where el_object.object_type_id = object_type.object_type_id " +
                            "     and el_object.el_object_del_fl is null " +
                            "     and el_object_id > " + filialCode.ToString() + "000000000000    " +
                            "     and el_object_id < " + (Convert.ToUInt32(filialCode) + 1).ToString() + "000000000000    " +
                            "     and object_type.object_type_numcode in " + "(" + ((byte)43).ToString() + ")) from rdb$database ";
                        return (Convert.ToInt32(fbcommand.ExecuteScalar()));
                    }
                }
            }
            catch
            {
                return (-1);
            }
        }

        /// <summary>
        /// Tests the channel's own connection with testsendDB and, if the test fails, closes and
        /// reopens it. syncisdbConnected is set to true only when it was false, so the connected
        /// message is logged once per change. A failed reopen sets the flag to false and stamps
        /// syncdbTestCatchtLastTime. The return value is the flag after these steps, so a failed
        /// test followed by a successful reopen returns true.
        /// </summary>
        public bool testsyncChannelDB(ref syncdbChannel _ch)
        {
            if (testsendDB(ref _ch.syncdbcon))
            {
                if (!_ch.syncisdbConnected)
                {
                    _ch.syncisdbConnected = true;
                    toLog(Properties.Resources.syncchannel_connected, "WI", "ch", _ch.scid.ToString());
                }
            }
            else
            {
                // Close comes first so that Open starts from a closed state, whatever state the
                // failed test left the connection in.
                _ch.syncdbcon.Close();
                try
                {
                    _ch.syncdbcon.Open();
                    if (_ch.syncdbcon.State == System.Data.ConnectionState.Open && !_ch.syncisdbConnected)
                    {
                        _ch.syncisdbConnected = true;
                        toLog(Properties.Resources.syncchannel_connected, "WI", "ch", _ch.scid.ToString());
                    }
                }
                catch (Exception ex)
                {
                    _ch.syncisdbConnected = false;
                    _ch.syncdbTestCatchtLastTime = System.DateTime.Now;
                    toLog(Properties.Resources.syncchannel_connected_error + ":: " + ex.Message, "WI", "ch", _ch.scid.ToString());
                }
            }
            return _ch.syncisdbConnected;
        }
        /// <summary>
        /// Decides whether a device is handled by this channel. A syncDevList entry must have the
        /// same TCP code and either the same equipment code or one for which isChild returns 1,
        /// with the entry's code as the first argument. The first match returns true, and an empty
        /// list returns false.
        /// </summary>
        public bool isSyncCode(syncdbChannel _ch, string _equcode, string _tcpcode)
        {
            foreach (var syncDev in _ch.syncDevList)
            {
                if (syncDev.syncDevTcpCode == _tcpcode)
                {
                    if (syncDev.syncDevEquCode == _equcode || isChild(syncDev.syncDevEquCode, _equcode) == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the message's SQL text as a non-query on the channel's connection. Success
        /// refreshes syncdbTestLastTime, which pushes back the 20-second test in
        /// syncChannelThreadExecute while writes keep succeeding. Failure logs both the SQL text
        /// and the error and returns false, with no retry.
        /// </summary>
        public bool syncSQL(ref syncdbChannel _ch, ssdbMessage _mess)
        {
            FbCommand fbcommand = null;
            try
            {
                fbcommand = new FbCommand(_mess.scSQL, _ch.syncdbcon);
                fbcommand.ExecuteNonQuery();
                _ch.syncdbTestLastTime = DateTime.Now;
                return (true);
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.syncSQL_error_sqltext + ": " + _mess.scSQL + "\n" + Properties.Resources.syncSQL_error_sqlerror + ": " + e.Message, "e", "ch", _ch.scid.ToString());
                return (false);
            }
            finally
            {
                if (fbcommand != null)
                {
                    fbcommand.Dispose();
                }
            }
        }

        /// <summary>
        /// Sends set_status_device with status 0 for every device in the channel's syncDevList, one
        /// statement per device through syncSQL, and ignores each result. A single ssdbMessage is
        /// reused, and its fields are overwritten on every pass.
        /// </summary>
        public void syncSetElsDisabled(syncdbChannel _ch)
        {
            ssdbMessage _mess;
            _mess = new ssdbMessage();
            foreach (var syncDev in _ch.syncDevList)
            {
                {
                    _mess.scid = _ch.scid;
                    _mess.sccreateTime = System.DateTime.Now;
                    // The codes are embedded as SQL string literals, so null becomes an empty
                    // string and each single quote is doubled: a code of ab'c is sent as 'ab''c'.
                    _mess.scSQL = "execute procedure set_status_device('" + (syncDev.syncDevEquCode ?? "").Replace("'", "''") + "','" + (syncDev.syncDevTcpCode ?? "").Replace("'", "''") + "', 0)";
                    syncSQL(ref _ch, _mess);
                }
            }
        }

        /// <summary>
        /// Returns how many devices go into one sync channel. A _devs of 0 gives 1. Otherwise a
        /// nonzero vmParam.devsinSyncChannel is returned as it is. With 0 configured, the value
        /// follows the square root of _devs rounded up, except that 2 gives 1, and it is capped at
        /// 10.
        /// </summary>
        public int getDevsInSyncChannel(int _devs)
        {
            int devInChannel = vmParam.devsinSyncChannel;
            // The zero check runs before the configured value is looked at, so even a configured 5
            // gives 1 when _devs is 0.
            if (_devs == 0)
            {
                return 1;
            }
            // Only a configured value of 0 leads into the size table below; any other configured
            // number, negative ones included, is returned unchanged.
            if (devInChannel == 0)
            {
                // Worked values: 1 or 2 give 1, 3 or 4 give 2, 10 gives 4, 17 gives 5, 81 gives 9,
                // and 82 or more give 10. A negative _devs falls into this first branch and gives
                // 1.
                if (_devs <= 2)
                {
                    devInChannel = 1;
                }
                else
                {
                    if (_devs <= 4)
                    {
                        devInChannel = 2;
                    }
                    else
                    {
                        if (_devs <= 9)
                        {
                            devInChannel = 3;
                        }
                        else
                        {
                            if (_devs <= 16)
                            {
                                devInChannel = 4;
                            }
                            else
                            {
                                if (_devs <= 25)
                                {
                                    devInChannel = 5;
                                }
                                else
                                {
                                    if (_devs <= 36)
                                    {
                                        devInChannel = 6;
                                    }
                                    else
                                    {
                                        if (_devs <= 49)
                                        {
                                            devInChannel = 7;
                                        }
                                        else
                                        {
                                            if (_devs <= 64)
                                            {
                                                devInChannel = 8;
                                            }
                                            else
                                            {
                                                if (_devs <= 81)
                                                {
                                                    devInChannel = 9;
                                                }
                                                else
                                                {
                                                    devInChannel = 10;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return devInChannel;
        }

        /// <summary>
        /// Body of one sync channel thread. It opens a private connection and sets status 0 on the
        /// channel's devices. Until syncdbThreadStopEvent is set, it writes the status of every
        /// flagged object in dbElObjectList that isSyncCode assigns to this channel. On stop it
        /// sets status 0 on the devices again, and the finally block closes and releases the
        /// connection and clears the channel's thread, event and connection fields.
        /// </summary>
        public void syncChannelThreadExecute(ref syncdbChannel _ch)
        {
            try
            {
                // The thread takes the service's Culture, so Properties.Resources lookups in log
                // messages and any culture-sensitive formatting on this thread use it.
                System.Threading.Thread.CurrentThread.CurrentCulture = Culture;
                System.Threading.Thread.CurrentThread.CurrentUICulture = Culture;
                toLog(string.Format("{0} {1}", Properties.Resources.syncchannel_started, _ch.scid), "WI", "ch", _ch.scid.ToString());
                int i;
                ssdbMessage _mess;
                _mess = new ssdbMessage();
                // The flag starts false, so a successful open below logs the connected message. A
                // new connection object is created on every thread run.
                _ch.syncisdbConnected = false;
                _ch.syncdbcon = new FbConnection(dbGetConnectionString());
                try
                {
                    // Both timestamps are set before Open, so if the connection fails here the
                    // loop retests it about 20 seconds later.
                    _ch.syncdbTestCatchtLastTime = DateTime.Now;
                    _ch.syncdbTestLastTime = DateTime.Now;
                    _ch.syncdbcon.Open();
                    if (_ch.syncdbcon.State == System.Data.ConnectionState.Open && !_ch.syncisdbConnected)
                    {
                        _ch.syncisdbConnected = true;
                        _ch.syncdbTestLastTime = DateTime.Now;
                        toLog(Properties.Resources.syncchannel_connected, "WI", "ch", _ch.scid.ToString());
                    }
                }
                catch (Exception ex)
                {
                    _ch.syncisdbConnected = false;
                    _ch.syncdbTestCatchtLastTime = DateTime.Now;
                    toLog(Properties.Resources.syncchannel_connected_error + ": " + ex.Message, "WI", "ch", _ch.scid.ToString());
                }
                try
                {
                    // The startup status-0 pass is skipped when the first connection attempt
                    // failed, and a later reconnect does not repeat it.
                    if (_ch.syncisdbConnected & _ch.syncdbcon.State == System.Data.ConnectionState.Open)
                    {
                        syncSetElsDisabled((_ch));
                    }
                    // WaitOne waits up to httpLogRecsCountDefault milliseconds for the stop event.
                    // A timeout returns false and runs one pass of the loop; a signal returns true
                    // and ends the loop.
                    while ((!_ch.syncdbThreadStopEvent.WaitOne(httpLogRecsCountDefault, false)))
                    {
                        // Each successful syncSQL also refreshes syncdbTestLastTime, so the
                        // connection is tested only after 20 seconds without a successful write.
                        if (_ch.syncdbTestLastTime.AddSeconds(20) < DateTime.Now)
                        {
                            testsyncChannelDB(ref _ch);
                            _ch.syncdbTestLastTime = DateTime.Now;
                        }
                        if (_ch.syncisdbConnected & _ch.syncdbcon.State == System.Data.ConnectionState.Open)
                        {
                            // Count is re-read on every pass, and the loop reads the current
                            // dbElObjectList field, which fillElObjectData replaces with a new
                            // list on reload.
                            for (i = 0; i <= dbElObjectList.Count - 1; i++)
                            {
                                if (dbElObjectList[i].elObjectNeedSync && isSyncCode((_ch), dbElObjectList[i].elObjectEquCode, dbElObjectList[i].elObjectTcpCode))
                                {
                                    _mess.scid = _ch.scid;
                                    _mess.sccreateTime = DateTime.Now;
                                    if (dbElObjectList[i].elObjectRefType == "e")
                                    {
                                        // The status ID, blocked value and object ID are
                                        // concatenated as raw SQL. For an element with ID
                                        // 3000000000005, status 7 and blocked 0, the text reads
                                        // update el_object set obj_status_type_id = 7,
                                        // el_object_bloked = 0 where el_object_id = 3000000000005,
                                        // apart from padding spaces.
                                        _mess.scSQL = "update el_object set obj_status_type_id = " + dbElObjectList[i].elObjectStatusTypeID +
                                                      ",                      el_object_bloked = " + dbElObjectList[i].elObjectBlocked.ToString() +
                                                      " where el_object_id = " + dbElObjectList[i].elObjectID;
                                    }
                                    else
                                    {
                                        if (dbElObjectList[i].elObjectRefType == "z")
                                        {
                                            // For zones only the status column is written;
                                            // elObjectBlocked is not used.
                                            _mess.scSQL = "update zone set obj_status_type_id = " + dbElObjectList[i].elObjectStatusTypeID +
                                                          " where zone_id = " + dbElObjectList[i].elObjectID;
                                        }
                                        else
                                        {
                                            // Any other reftype is logged and its flag cleared so
                                            // the same entry is not reported again on the next
                                            // pass. The empty SQL then skips execution.
                                            toLog(Properties.Resources.Unknown_value + "(dbElObjectList[sel].elObjectRefType)", "w", "ch", _ch.scid.ToString());
                                            dbElObjectList[i].elObjectNeedSync = false;
                                            _mess.scSQL = "";
                                        }
                                    }
                                    if (_mess.scSQL != "")
                                    {
                                        syncSQL(ref _ch, _mess);
                                        // The flag is cleared whether or not syncSQL succeeded, so
                                        // a failed write is logged once and not retried until the
                                        // flag is set to true again.
                                        dbElObjectList[i].elObjectNeedSync = false;
                                    }
                                }
                            }
                        }
                    }
                    // After the stop signal, status 0 is set on the devices again, provided the
                    // connection is still up.
                    if (_ch.syncisdbConnected & _ch.syncdbcon.State == System.Data.ConnectionState.Open)
                    {
                        syncSetElsDisabled((_ch));
                    }
                }
                catch (Exception ex)
                {
                    // An exception inside the loop ends the thread after it is logged; the outer
                    // finally still runs the cleanup.
                    toLog(Properties.Resources.syncchannel_thread_error + ": " + ex.Message, "e", "ch", _ch.scid.ToString());
                }
            }
            finally
            {
                // Cleanup runs whether the loop ended by the stop signal or by an exception. The
                // flag is cleared first; then the connection is closed, disposed and dropped
                // together with the thread and stop-event references.
                _ch.syncisdbConnected = false;
                _ch.syncdbcon.Close();
                _ch.syncdbcon.Dispose();
                _ch.syncdbcon = null;
                _ch.syncdbThread = null;
                _ch.syncdbThreadStopEvent = null;
                toLog(Properties.Resources.sync_channel_stoped, "WI", "ch", _ch.scid.ToString());
            }
        }
    }
}
