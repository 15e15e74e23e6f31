/*
 * Loads object, sector, zone and element rows from a Firebird database into the form's ObjRecs
 * array, one entry per row. fillObjects builds one UNION ALL query whose branches each read the
 * OBJECT, SECTOR, ZONE or EL_OBJECT table joined to object_type, filtered by one or a few type
 * numcodes. It runs that query once to count the rows, sizes ObjRecs to that count, then runs it
 * again to fill each entry. It depends on form state held elsewhere: the connection fbcon and the
 * isDBConection flag must be ready before the call, and it sets the ObjRecsFilled flag itself.
 * Per-row values come from getObjectSubTypeName, getStatusDisabled and getStatusStFlag, and the
 * outcome is written through ToLog.
 */
using FirebirdSql.Data.FirebirdClient;
using Microsoft.Win32;
using VALNOTRA;
using VALNOTRA.Properties;
using System;
using System.Data;
using System.Windows.Forms;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

namespace VALNOTRA
{
    public partial class MainForm : Form
    {
        #region 1
        /// <summary>
        /// Returns true when the query ran and ObjRecs was rebuilt from its rows. Returns false
        /// when the connection check fails, or when any exception is raised while building, running
        /// or copying. Each successful call replaces ObjRecs with a new array, so entries from an
        /// earlier call do not carry over. If an exception comes during the copy loop, ObjRecs
        /// already holds the new array, and the entries written before the exception remain in it.
        /// </summary>
        private bool fillObjects()
        {
            // Precondition: both the isDBConection flag and the live state of fbcon must report a
            // usable connection. If either does not, the method returns false at once. It does so
            // before touching ObjRecs, ObjRecsFilled or the log, so this path leaves the form's
            // state as it was.
            if (!isDBConection || fbcon.State != ConnectionState.Open) return false;
            // Stays false unless the try block reaches its last statement. The catch also sets it
            // to false explicitly. The single return at the end hands it back after the finally
            // block has released the reader and the command.
            bool result = false;
            // Declared outside the try and set to null so the finally block can test it with the
            // null-conditional operator. If building the FbCommand throws, com is still null and
            // the finally step for it does nothing.
            FbCommand com = null;
            // Holds the current reader and is reassigned for the second execution. The finally
            // block only reaches the reader held at the end, which is why the first reader is
            // closed by hand before the reassignment.
            FbDataReader r = null;

            // i counts rows in the first pass and becomes the array length, and j is the write
            // position in the second pass. For a result of 120 rows, i ends at 120 and j runs from
            // 0 to 119 while filling.
            int i = 0, j = 0;
            // The query is one SELECT per branch joined by UNION ALL, forty-three branches in all,
            // each marked by a numbered comment. Every branch returns the same thirteen columns in
            // the same order: ObjID, ParentObjID, ObjTypeNumCode, EQU_ADDR, DriverTcpCode,
            // EquipmentCode, ObjTypeName, ObjSubTypeNumCode, OBJECT_TYPE_ID, OBJECT_TYPE_REF,
            // ObjSubTypeID, ObjName, DIS. UNION ALL needs that match, and the loop below reads
            // columns by position. A column added or moved in one branch must therefore be added
            // or moved in every branch and in the index reads.
            try
            {
                // 1
                com = new FbCommand("select OBJECT_ID as ObjID, " +
                "       OBJECT_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       0 as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       0 as ObjSubTypeID, " +
                "        OBJECT_NAME as ObjName, 0 as DIS from OBJECT, object_Type " +
                "       where object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 1 +
                "        and OBJECT_DEL_FL is null " +
            " union all " +
            // 2
                "select SECTOR_ID as ObjID, " +
                "       OBJECT_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        SECTOR_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = SECTOR.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        SECTOR_NAME as ObjName, 0 as DIS from SECTOR, object_type " +
                "       where sector.object_type_id = object_type.object_type_id " +
                "        and object_type.OBJECT_TYPE_numcode = " + 2 +
                "        and SECTOR_DEL_FL is null " +
            " union all " +
            // 3
                "select ZONE_ID as ObjID, " +
                "       SECTOR_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        ZONE_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = ZONE.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        ZONE_NAME as ObjName, 0 as DIS from ZONE, object_Type " +
                "       where zone.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 3 +
                "        and ZONE_DEL_FL is null " +
            " union all " +
            // 4
                "select ZONE_ID as ObjID, " +
                "       SECTOR_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        ZONE_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = ZONE.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        ZONE_NAME as ObjName, 0 as DIS from ZONE, object_Type " +
                "       where zone.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 44 +
                "        and ZONE_DEL_FL is null " +
            " union all " +
            // 5
                "select EL_OBJECT_ID as ObjID, " +
                "       (select MIN(ZONE_ID) from ZONE_EL_OBJECT where ZONE_EL_OBJECT.EL_OBJECT_ID = EL_OBJECT.EL_OBJECT_ID) as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_Type " +
                "       where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 4 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 6
                "select EL_OBJECT_ID as ObjID, " +
                "       (select MIN(ZONE_ID) from ZONE_EL_OBJECT where ZONE_EL_OBJECT.EL_OBJECT_ID = EL_OBJECT.EL_OBJECT_ID) as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_Type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 7 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 7
                "select EL_OBJECT_ID as ObjID, " +
                "        SECTOR_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_Type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_type.OBJECT_TYPE_numcode = " + 5 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 8
                "select EL_OBJECT_ID as ObjID, " +
                "        OBJECT_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, EL_OBJECT_DISABLED as DIS from EL_OBJECT, object_type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 8 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 9
                "select EL_OBJECT_ID as ObjID, " +
                "        OBJECT_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, EL_OBJECT_DISABLED as DIS from EL_OBJECT, object_Type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 9 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 10
                "select EL_OBJECT_ID as ObjID, " +
                "        OBJECT_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, EL_OBJECT_DISABLED as DIS from EL_OBJECT, object_Type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 59 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 11
                "select EL_OBJECT_ID as ObjID, " +
                "        OBJECT_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, EL_OBJECT_DISABLED as DIS from EL_OBJECT, object_type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 10 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 12
                "select EL_OBJECT_ID as ObjID, " +
                "        OBJECT_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, EL_OBJECT_DISABLED as DIS from EL_OBJECT, object_type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 58 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 13
                "select EL_OBJECT_ID as ObjID, " +
                "        OBJECT_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, EL_OBJECT_DISABLED as DIS from EL_OBJECT, object_type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 42 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 14
                "select ZONE_ID as ObjID, " +
                "       SECTOR_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        ZONE_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = ZONE.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        ZONE_NAME as ObjName, 0 as DIS from ZONE, object_Type " +
                "       where zone.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 12 +
                "        and ZONE_DEL_FL is null " +
            " union all " +
            // 15
                "select EL_OBJECT_ID as ObjID, " +
                "        SECTOR_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 13 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 16
                "select EL_OBJECT_ID as ObjID, " +
                "        SECTOR_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 14 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 17
                "select EL_OBJECT_ID as ObjID, " +
                "        SECTOR_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_Type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 15 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 18
                "select EL_OBJECT_ID as ObjID, " +
                "        SECTOR_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_Type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_type.OBJECT_TYPE_numcode = " + 16 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 19
                "select EL_OBJECT_ID as ObjID, " +
                "        SECTOR_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 17 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 20
                "select EL_OBJECT_ID as ObjID, " +
                "       (select MIN(ZONE_ID) from ZONE_EL_OBJECT where ZONE_EL_OBJECT.EL_OBJECT_ID = EL_OBJECT.EL_OBJECT_ID) as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_Type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 18 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 21
                "select EL_OBJECT_ID as ObjID, " +
                "       case " +
                "           when (EL_OBJECT.EL_OBJECT_PARENT_ID is not null) then EL_OBJECT.EL_OBJECT_PARENT_ID " +
                "           else (select MIN(ZONE_ID) from ZONE_EL_OBJECT where ZONE_EL_OBJECT.EL_OBJECT_ID = EL_OBJECT.EL_OBJECT_ID) " +
                "           end as ParentObjID, " +
                "        object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_Type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 19 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 22
                "select EL_OBJECT_ID as ObjID, " +
                "       case " +
                "           when (EL_OBJECT.EL_OBJECT_PARENT_ID is not null) then EL_OBJECT.EL_OBJECT_PARENT_ID " +
                "           else (select MIN(ZONE_ID) from ZONE_EL_OBJECT where ZONE_EL_OBJECT.EL_OBJECT_ID = EL_OBJECT.EL_OBJECT_ID) " +
                "           end as ParentObjID, " +
                "        object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_type.OBJECT_TYPE_numcode = " + 20 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 23
                "select EL_OBJECT_ID as ObjID, " +
                "       (select MIN(ZONE_ID) from ZONE_EL_OBJECT where ZONE_EL_OBJECT.EL_OBJECT_ID = EL_OBJECT.EL_OBJECT_ID) as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_Type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 21 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 24
                "select EL_OBJECT_ID as ObjID, " +
                "       (select MIN(ZONE_ID) from ZONE_EL_OBJECT where ZONE_EL_OBJECT.EL_OBJECT_ID = EL_OBJECT.EL_OBJECT_ID) as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_type.OBJECT_TYPE_numcode = " + 22 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 25
                "select EL_OBJECT_ID as ObjID, " +
                "        SECTOR_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_type.OBJECT_TYPE_numcode = " + 23 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 26
                "select EL_OBJECT_ID as ObjID, " +
                "       (select MIN(ZONE_ID) from ZONE_EL_OBJECT where ZONE_EL_OBJECT.EL_OBJECT_ID = EL_OBJECT.EL_OBJECT_ID) as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_Type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode in (" + 24 + "," + 46 + "," + 47 + ")" +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 27
                "select EL_OBJECT_ID as ObjID, " +
                "       (select MIN(ZONE_ID) from ZONE_EL_OBJECT where ZONE_EL_OBJECT.EL_OBJECT_ID = EL_OBJECT.EL_OBJECT_ID) as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_Type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 25 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 28
                "select EL_OBJECT_ID as ObjID, " +
                "       (select MIN(ZONE_ID) from ZONE_EL_OBJECT where ZONE_EL_OBJECT.EL_OBJECT_ID = EL_OBJECT.EL_OBJECT_ID) as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_Type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_type.OBJECT_TYPE_numcode = " + 26 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 29
                "select EL_OBJECT_ID as ObjID, " +
                "       (select MIN(ZONE_ID) from ZONE_EL_OBJECT where ZONE_EL_OBJECT.EL_OBJECT_ID = EL_OBJECT.EL_OBJECT_ID) as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_Type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_type.OBJECT_TYPE_numcode = " + 27 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 30
                "select EL_OBJECT_ID as ObjID, " +
                "       (select MIN(ZONE_ID) from ZONE_EL_OBJECT where ZONE_EL_OBJECT.EL_OBJECT_ID = EL_OBJECT.EL_OBJECT_ID) as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 28 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 31
                "select EL_OBJECT_ID as ObjID, " +
                "        SECTOR_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_Type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 29 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 32
                "select EL_OBJECT_ID as ObjID, " +
                "        SECTOR_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_Type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_type.OBJECT_TYPE_numcode = " + 30 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 33
                "select ZONE_ID as ObjID, " +
                "       SECTOR_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        ZONE_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = ZONE.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        ZONE_NAME as ObjName, 0 as DIS from ZONE, object_type " +
                "       where zone.object_type_id = object_type.object_type_id " +
                "        and object_type.OBJECT_TYPE_numcode = " + 31 +
                "        and ZONE_DEL_FL is null " +
            " union all " +
            // 34
                "select EL_OBJECT_ID as ObjID, " +
                "        SECTOR_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_type.OBJECT_TYPE_numcode = " + 32 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 35
                "select EL_OBJECT_ID as ObjID, " +
                "        OBJECT_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, EL_OBJECT_DISABLED as DIS from EL_OBJECT, object_Type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_type.OBJECT_TYPE_numcode = " + 33 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 36
                "select EL_OBJECT_ID as ObjID, " +
                "        OBJECT_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, EL_OBJECT_DISABLED as DIS from EL_OBJECT, object_type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_type.OBJECT_TYPE_NUMCODE = " + 34 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 37
                "select EL_OBJECT_ID as ObjID, " +
                "        OBJECT_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, EL_OBJECT_DISABLED as DIS from EL_OBJECT, OBJECT_TYPE " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_type.OBJECT_TYPE_NUMCODE = " + 35 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 38
                "select EL_OBJECT_ID as ObjID, " +
                "       (select MIN(ZONE_ID) from ZONE_EL_OBJECT where ZONE_EL_OBJECT.EL_OBJECT_ID = EL_OBJECT.EL_OBJECT_ID) as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_type.OBJECT_TYPE_numcode = " + 36 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 39
                "select EL_OBJECT_ID as ObjID, " +
                "        OBJECT_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, EL_OBJECT_DISABLED as DIS from EL_OBJECT, object_type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 37 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 40
                "select EL_OBJECT_ID as ObjID, " +
                "        SECTOR_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode in (" + 38 + "," + 39 + "," + 40 + ")" +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 41
                "select EL_OBJECT_ID as ObjID, " +
                "        EL_OBJECT.EL_OBJECT_PARENT_ID as ParentObjID, " +
                "        object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_Type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_Type.OBJECT_TYPE_numcode = " + 41 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 42
                "select EL_OBJECT_ID as ObjID, " +
                "        OBJECT_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       0 as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_type " +
                "       where EL_OBJECT.object_type_id = object_type.object_type_id " +
                "        and object_type.OBJECT_TYPE_numcode = " + 43 +
                "        and EL_OBJECT_DEL_FL is null " +
            " union all " +
            // 43
                "select EL_OBJECT_ID as ObjID, " +
                "        SECTOR_ID as ParentObjID, " +
                "       object_type.object_type_numcode as ObjTypeNumCode," +
                " (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR, " +
                "        EL_OBJECT_TCP_CODE as DriverTcpCode, " +
                "       EQUIPMENT_CODE as EquipmentCode, " +
                "       object_type.object_type_name as ObjTypeName, " +
                "       (select OBJECT_SUBTYPE.OBJECT_SUBTYPE_NUMCODE from OBJECT_SUBTYPE where OBJECT_SUBTYPE.OBJECT_SUBTYPE_ID = EL_OBJECT.OBJECT_SUBTYPE_ID) as ObjSubTypeNumCode, " +
                "        object_Type.OBJECT_TYPE_ID, " +
                "       object_type.OBJECT_TYPE_REF, " +
                "       object_subtype_id as ObjSubTypeID, " +
                "        EL_OBJECT_NAME as ObjName, 0 as DIS from EL_OBJECT, object_type " +
                "        where el_object.object_type_id = object_type.object_type_id " +
                "        and object_type.OBJECT_TYPE_numcode = " + 45 +
                "        and EL_OBJECT_DEL_FL is null " +
                "  order by 3, 4 asc ", fbcon);
                // Each branch keeps only rows whose own delete-flag column is NULL and whose
                // joined object_type numcode equals that branch's literal, or is in a short list
                // for branches 26 and 40. The numcodes are concatenated into the SQL text as
                // integer literals. The closing order by 3, 4 counts select-list columns, so it
                // sorts the whole union by ObjTypeNumCode and then by EQU_ADDR, keeping entries of
                // one type numcode together in ObjRecs.
                r = com.ExecuteReader();
                // The first pass reads through the whole result only to count rows, because
                // ObjRecs is a fixed-size array and its length must be known before allocation.
                // The server evaluates the full union, including every per-row subselect, for this
                // pass and again for the second one.
                while (r.Read())
                    i++;
                // The first reader is closed here because r is about to be overwritten by the
                // second ExecuteReader, and the finally block only reaches whichever reader r
                // holds at the end. Closing it also lets the same command be executed again.
                r.Close();
                // Allocates exactly i slots. With zero matching rows this is an empty array: the
                // fill loop does not run, and the method still logs success and returns true.
                ObjRecs = new ObjRec[i];
                // The second execution of the same command text returns the rows again, sorted the
                // same way. The fill loop writes one entry per row into the slots sized by the
                // count above.
                r = com.ExecuteReader();
                // Each iteration copies one row into ObjRecs[j] and then advances j. After the
                // loop, j equals the number of rows read in this pass.
                while (r.Read())
                {
                    // ID is the array position, not a database key. With three rows the entries
                    // get 0, 1 and 2 in sort order. The database key goes into ObjID on the next
                    // line.
                    ObjRecs[j].ID = j;
                    // ObjID is kept as text and is the branch's own key column: OBJECT_ID,
                    // SECTOR_ID, ZONE_ID or EL_OBJECT_ID, depending on the table the row came
                    // from. The value alone does not say which table it is from; the row's
                    // ObjTypeNumCode does.
                    ObjRecs[j].ObjID = r[0].ToString();
                    // ParentObjID depends on the branch. OBJECT rows use their own OBJECT_ID, so
                    // such an entry is its own parent. SECTOR rows use OBJECT_ID, and ZONE rows
                    // use SECTOR_ID. EL_OBJECT rows use OBJECT_ID, SECTOR_ID, EL_OBJECT_PARENT_ID,
                    // or the smallest ZONE_ID linked in ZONE_EL_OBJECT. Branches 21 and 22 prefer
                    // EL_OBJECT_PARENT_ID and fall back to that smallest zone. For an element
                    // linked to zones 17 and 42, the MIN rule gives 17; with no link, the parent
                    // is NULL.
                    ObjRecs[j].ParentObjID = r[1].ToString();
                    // ObjName is column 11. It holds the per-table name column (OBJECT_NAME,
                    // SECTOR_NAME, ZONE_NAME or EL_OBJECT_NAME) under one alias so that the union
                    // lines up.
                    ObjRecs[j].ObjName = r[11].ToString();
                    // DIS is EL_OBJECT_DISABLED only in the branches for type numcodes 8, 9, 59,
                    // 10, 58, 42, 33, 34, 35 and 37. Every other branch supplies the literal 0 for
                    // this column.
                    try {
                        // A NULL EL_OBJECT_DISABLED arrives as DBNull, whose text form does not
                        // parse as an integer, and a non-numeric value fails the same way. In both
                        // cases Convert.ToInt32 throws and the catch stores 0, the same value the
                        // branches without that column supply. A numeric value outside the Int32
                        // range also ends in the catch.
                        ObjRecs[j].isDisabled = Convert.ToInt32(r[12].ToString());
                    } catch {
                        // Any conversion failure is absorbed here, so one unreadable DIS value
                        // does not stop the load. That entry simply gets 0.
                        ObjRecs[j].isDisabled = 0;
                    }
                    // ObjTypeID is column 8, OBJECT_TYPE_ID from the joined object_type row,
                    // copied as text. Every row has one, because each branch joins on
                    // object_type_id.
                    ObjRecs[j].ObjTypeID = r[8].ToString();
                    // ObjTypeRef is column 9, OBJECT_TYPE_REF, copied as text. A NULL column is
                    // stored as the text form of DBNull rather than as a null reference.
                    ObjRecs[j].ObjTypeRef = r[9].ToString();
                    // Unlike the neighbouring numeric reads, this one has no local catch. Every
                    // branch's WHERE clause compares object_type_numcode to an integer literal or
                    // list, so a row can only reach here with a non-NULL code. If the conversion
                    // did throw, control would leave the loop for the outer catch, and the whole
                    // load would end with false.
                    ObjRecs[j].ObjTypeNumCode = Convert.ToInt32(r[2].ToString());
                    // ObjSubTypeNumCode comes from a subselect on OBJECT_SUBTYPE by the row's
                    // OBJECT_SUBTYPE_ID in most branches. It is the literal 0 in branch 1 and in
                    // the branch for type numcode 43.
                    try
                    {
                        // When the row has no subtype id, or the id matches no OBJECT_SUBTYPE row,
                        // the subselect yields NULL. That DBNull does not parse, Convert.ToInt32
                        // throws, and the catch stores 0. A missing subtype therefore ends up with
                        // the same value as the literal-0 branches.
                        ObjRecs[j].ObjSubTypeNumCode = Convert.ToInt32(r[7].ToString());
                    }
                    catch
                    {
                        // Falls back to 0 on any conversion failure, so the remaining rows are
                        // still loaded.
                        ObjRecs[j].ObjSubTypeNumCode = 0;
                    }
                    // DriverTcpCode is column 4. It holds the per-table TCP code column
                    // (OBJECT_TCP_CODE, SECTOR_TCP_CODE, ZONE_TCP_CODE or EL_OBJECT_TCP_CODE)
                    // under one alias and is kept as text without parsing.
                    ObjRecs[j].DriverTcpCode = r[4].ToString();
                    // EquipmentCode is the raw EQUIPMENT_CODE column. The query also passes that
                    // code to get_address_from_equcode to produce EQU_ADDR, column 3, which is the
                    // second sort key of the whole result.
                    ObjRecs[j].EquipmentCode = r[5].ToString();
                    // ObjTypeName comes from the joined object_type row, so all entries joined to
                    // the same object_type row share this name.
                    ObjRecs[j].ObjTypeName = r[6].ToString();
                    // ObjSubTypeID is the raw object_subtype_id column as text, or the literal 0
                    // in branch 1. It is stored before the next line because the subtype name
                    // lookup reads it back from the entry.
                    ObjRecs[j].ObjSubTypeID = r[10].ToString();
                    // getObjectSubTypeName is called once per row with the id just stored. The
                    // entry receives whatever that method returns for the id, including for the 0
                    // from branch 1 and for a NULL id, which arrives as the text form of DBNull.
                    ObjRecs[j].ObjSubTypeName = getObjectSubTypeName(ObjRecs[j].ObjSubTypeID);
                    // The block fields start with fixed values, not database data. BlockedOld is 0
                    // while Blocked is set to -1 on the next line, so the two start unequal for
                    // every entry.
                    ObjRecs[j].BlockedOld = 0;
                    // Blocked starts at -1 for each entry, whatever the row's type or DIS value.
                    ObjRecs[j].Blocked = -1;
                    // BlockedNm starts as the same fixed placeholder string for every entry, not
                    // as a value from the query.
                    ObjRecs[j].BlockedNm = " -- ";
                    // OldCurrStatusTypeCode starts at 0 for every entry, independent of the status
                    // computed on the next line.
                    ObjRecs[j].OldCurrStatusTypeCode = 0;
                    // The starting status is derived only from ObjTypeNumCode through
                    // getStatusDisabled, so ObjTypeNumCode must be set before this line. Two rows
                    // with the same type numcode start with the same status code, whatever their
                    // DIS value.
                    ObjRecs[j].CurrStatusTypeCode = getStatusDisabled(ObjRecs[j].ObjTypeNumCode);
                    // CurrStFlag is derived from the status code just computed, so this call must
                    // follow the previous line. Moved earlier, it would receive the default value
                    // of the freshly allocated entry instead.
                    ObjRecs[j].CurrStFlag = getStatusStFlag(ObjRecs[j].CurrStatusTypeCode);
                    // j advances only after every field of the entry is set. If any call above
                    // throws, the entry at j and all later slots stay as allocated, and control
                    // goes to the outer catch.
                    j++;
                }
                // Set here after every row is copied, and the catch sets it as well. After any
                // call that passes the connection check the flag is therefore true, and the return
                // value is what tells success from failure.
                ObjRecsFilled = true;
                // Writes the ObjRecsOk resource message to the log. The second argument is a tag
                // string that differs from the one the catch passes with its error message.
                ToLog(Resources.ObjRecsOk, "wi");
                // Reached only when both passes finished without an exception, including the case
                // of an empty result.
                result = true;
            }
            catch (Exception ex)
            {
                // Control arrives here from any exception raised while building the command, by
                // either ExecuteReader call, by reading, by converting the type code, or by the
                // per-row helper calls. No further rows are copied after it.
                ObjRecsFilled = true;
                // The log line is the ObjRecsError resource text, a colon, and the exception's own
                // message, so the provider's or converter's wording is kept.
                ToLog(Resources.ObjRecsError + ": " + ex.Message, "E");
                // Makes the failure explicit even though result already starts false. This keeps
                // the return value independent of whatever happened earlier in the try block.
                result = false;
            }
            finally
            {
                // Closes whichever reader r holds at the end: the second one after a normal run,
                // or the first one if an exception came before it was closed by hand. The
                // null-conditional call skips this step when the exception came before any reader
                // existed.
                r?.Close();
                // Dispose follows Close on the same reader. ADO.NET readers accept Dispose after
                // they have been closed.
                r?.Dispose();
                // Disposes the command but leaves fbcon open. The connection belongs to the form,
                // was open before the call, and is not managed by this method.
                com?.Dispose();
            }
            // Single exit for the connected path. The early return after the connection check is
            // the only other way out of the method.
            return result;

        }
        #endregion
    }
}
