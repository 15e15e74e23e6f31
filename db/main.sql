/* Schema of the suite's main database (the programs' dbPath). */

/* UDB: the version that the update scripts raise. */
create table db_updates (
  db_updates_ver integer not null
);
insert into db_updates (db_updates_ver) values (2000);

/* GalvaTec: core tables of the main database (elements, zones, types, statuses, journal, users)
   and the journal and status procedures that the service and the other parts call.
   Ids are partitioned by filial: filial * 10^12 + number. */
create table object_type (
  object_type_id bigint not null primary key,
  object_type_numcode integer,
  object_type_name varchar(100),
  object_type_isobj smallint,
  object_type_ref varchar(50)
);

create table object_subtype (
  object_subtype_id bigint not null primary key,
  object_subtype_numcode integer,
  object_subtype_name varchar(100)
);

create table obj_status_type (
  obj_status_type_id bigint not null primary key,
  object_type_id bigint,
  obj_status_type_nm varchar(100),
  obj_status_type_stflag integer,
  obj_status_type_code varchar(20)
);

create table el_object (
  el_object_id bigint not null primary key,
  el_object_name varchar(100),
  el_object_tcp_code varchar(20),
  equipment_code varchar(16),
  object_type_id bigint,
  object_subtype_id bigint,
  el_object_parent_id bigint,
  el_object_del_fl smallint,
  el_object_disabled smallint,
  el_object_apb_fl smallint,
  el_object_cam_server_name varchar(100),
  el_object_cam_url_name varchar(100),
  el_object_cam_addr varchar(100),
  el_object_cam_thread varchar(100),
  el_object_cam_video_source varchar(100),
  el_object_cam_ip varchar(50),
  el_object_cam_port varchar(10),
  el_object_cam_ch varchar(20),
  el_object_cam_user varchar(50),
  el_object_cam_pwd varchar(50),
  el_object_con_ip_b1 smallint,
  el_object_con_ip_b2 smallint,
  el_object_con_ip_b3 smallint,
  el_object_con_ip_b4 smallint,
  el_object_con_port integer,
  el_object_con_type smallint,
  obj_status_type_id bigint,
  el_object_bloked smallint,
  vpiu_ind_id bigint
);

create table zone (
  zone_id bigint not null primary key,
  zone_name varchar(100),
  zone_tcp_code varchar(20),
  equipment_code varchar(16),
  object_type_id bigint,
  object_subtype_id bigint,
  zone_del_fl smallint,
  obj_status_type_id bigint,
  vpiu_ind_id bigint,
  repl_last_update_time timestamp
);

/* children of a virtual element (object type 1000000000043): elements or zones */
create table vrt_el_object (
  el_object_parent_id bigint,
  el_object_child_id bigint,
  zone_child_id bigint
);

create table elog_type (
  elog_type_id bigint not null primary key,
  elog_type_name varchar(100),
  elog_type_numcode integer,
  elog_type_do varchar(10),
  elog_type_parent_do varchar(10),
  elog_type_color integer,
  elog_type_alarm smallint,
  elog_type_alarm_fl smallint
);

create table system_users (
  system_users_id bigint,
  system_users_nm varchar(50),
  system_users_pass varchar(50),
  system_users_type integer
);

create table object (
  object_id bigint not null primary key,
  object_name varchar(100)
);

create table sector (
  sector_id bigint not null primary key,
  sector_name varchar(100)
);

create table person (
  person_id bigint not null primary key,
  person_surname varchar(50),
  person_fname varchar(50),
  person_sname varchar(50)
);

create table visitors (
  visitor_id bigint not null primary key
);

/* keys (cards) by BID */
create table keys (
  keys_id bigint not null primary key,
  keys_bid varchar(20),
  keys_ispin smallint,
  keys_key_num integer,
  el_object_id bigint,
  keys_nm varchar(100),
  keys_password varchar(50),
  keys_code_version integer,
  keys_code_family integer,
  keys_del_fl smallint
);

/* event journal */
create table local_elog (
  local_elog_id bigint not null primary key,
  local_elog_num bigint,
  object_id bigint,
  sector_id bigint,
  zone_id bigint,
  el_object_id bigint,
  elog_type_id bigint,
  elog_insert_time timestamp,
  elog_send_time timestamp,
  elog_secv_time timestamp,
  elog_oper_time timestamp,
  elog_work_time timestamp,
  elog_do_time1 timestamp,
  elog_do_time2 timestamp,
  elog_do_time3 timestamp,
  elog_do_time4 timestamp,
  elog_do_time5 timestamp,
  elog_note varchar(1024),
  elog_oper_check smallint,
  elog_bid varchar(20),
  elog_image blob sub_type 0,
  elog_alarm_video_path varchar(255),
  person_id bigint,
  visitor_id bigint,
  keys_id bigint
);

/* this database's branch code (FILIAL_CODE, the first digits of its journal ids) and RPM's replication switches */
create table sys_config (
  sys_config_name varchar(60) not null primary key,
  sys_config_txt_value varchar(250)
);

insert into sys_config values ('FILIAL_CODE', '1');
insert into sys_config values ('USE_REPL', '0');
insert into sys_config values ('USE_REPL_FILIALS', '_0000000000000000000000000000000000000000');

create generator gen_local_elog;

set term ^ ;

/* device address: the number in the last non-zero part of the equipment code
   (byte 4 of 8 for a device, byte 8 for an element under it) */
create procedure get_address_from_equcode (in_equ_code varchar(16))
returns (out_address integer)
as
declare variable p integer;
begin
  out_address = 0;
  if (char_length(in_equ_code) = 16) then
  begin
    p = 15;
    if (substring(in_equ_code from 9 for 8) = '00000000') then p = 7;
    out_address = (position(upper(substring(in_equ_code from p for 1)) in '0123456789ABCDEF') - 1) * 16
                + position(upper(substring(in_equ_code from p + 1 for 1)) in '0123456789ABCDEF') - 1;
  end
  suspend;
end^

/* journal row for an element or zone of the driver in_tcp_code */
create procedure add_elogjournal (in_send_time timestamp, in_insert_time timestamp, in_elog_type_numcode integer,
  in_note varchar(1024), in_tcp_code varchar(20), in_equ_code varchar(16), in_parent_equ_code varchar(16), in_filial integer)
as
declare variable v_num bigint;
begin
  v_num = gen_id(gen_local_elog, 1);
  insert into local_elog (local_elog_id, local_elog_num, elog_insert_time, elog_send_time, elog_type_id, el_object_id, zone_id, elog_note)
  values (:in_filial * 1000000000000 + :v_num, :v_num, :in_insert_time, :in_send_time,
    (select first 1 elog_type_id from elog_type where elog_type_numcode = :in_elog_type_numcode),
    coalesce((select first 1 el_object_id from el_object where equipment_code = :in_equ_code and el_object_tcp_code = :in_tcp_code and el_object_del_fl is null),
             (select first 1 el_object_id from el_object where equipment_code = :in_parent_equ_code and el_object_tcp_code = :in_tcp_code and el_object_del_fl is null)),
    (select first 1 zone_id from zone where equipment_code = :in_equ_code and zone_tcp_code = :in_tcp_code and zone_del_fl is null),
    :in_note);
end^

/* journal row for a key (BID) event */
create procedure add_elogjournal_bid (in_send_time timestamp, in_insert_time timestamp, in_elog_type_numcode integer,
  in_bid varchar(20), in_tcp_code varchar(20), in_equ_code varchar(16), in_filial integer)
as
declare variable v_num bigint;
begin
  v_num = gen_id(gen_local_elog, 1);
  insert into local_elog (local_elog_id, local_elog_num, elog_insert_time, elog_send_time, elog_type_id, el_object_id, elog_bid, keys_id)
  values (:in_filial * 1000000000000 + :v_num, :v_num, :in_insert_time, :in_send_time,
    (select first 1 elog_type_id from elog_type where elog_type_numcode = :in_elog_type_numcode),
    (select first 1 el_object_id from el_object where equipment_code = :in_equ_code and el_object_tcp_code = :in_tcp_code and el_object_del_fl is null),
    :in_bid,
    (select first 1 keys_id from keys where keys_bid = :in_bid and keys_del_fl is null));
end^

/* message journal row of a program (GalvaTec passes type and text; VALNOTRA also the node id) */
create procedure add_elogjournal_valnotra (inelog_type_numcode integer, in_message varchar(1024), in_node_id varchar(100) = null)
as
declare variable v_num bigint;
begin
  v_num = gen_id(gen_local_elog, 1);
  insert into local_elog (local_elog_id, local_elog_num, elog_insert_time, elog_send_time, elog_type_id, elog_note)
  values ((select cast(sys_config_txt_value as bigint) from sys_config where sys_config_name = 'FILIAL_CODE') * 1000000000000 + :v_num,
    :v_num, current_timestamp, current_timestamp,
    (select first 1 elog_type_id from elog_type where elog_type_numcode = :inelog_type_numcode),
    iif(:in_node_id > '', :in_node_id || ': ', '') || :in_message);
end^

/* status of one device (flag in_st of obj_status_type for its object type) */
create procedure set_status_device (in_equ_code varchar(16), in_tcp_code varchar(20), in_st integer)
as
begin
  update el_object set obj_status_type_id = (select first 1 obj_status_type_id from obj_status_type
      where obj_status_type.object_type_id = el_object.object_type_id and obj_status_type_stflag = :in_st)
   where equipment_code = :in_equ_code and el_object_tcp_code = :in_tcp_code;
end^

/* status of everything a driver serves */
create procedure set_status_driver (in_tcp_code varchar(20), in_st integer)
as
begin
  update el_object set obj_status_type_id = (select first 1 obj_status_type_id from obj_status_type
      where obj_status_type.object_type_id = el_object.object_type_id and obj_status_type_stflag = :in_st)
   where el_object_tcp_code = :in_tcp_code;
  update zone set obj_status_type_id = (select first 1 obj_status_type_id from obj_status_type
      where obj_status_type.object_type_id = zone.object_type_id and obj_status_type_stflag = :in_st)
   where zone_tcp_code = :in_tcp_code;
end^

/* a live key with this BID */
create procedure get_keys_old (in_bid varchar(20), in_equ_code varchar(16), in_tcp_code varchar(20))
returns (out_keys_id bigint)
as
begin
  for select keys_id from keys where keys_bid = :in_bid and keys_del_fl is null into :out_keys_id do
    suspend;
end^

set term ; ^

/* ELDEVO: control panels (VPIU) with their lamps, system lamps, lamp states by object status and buttons. */
create generator new_pkey;
create table vpiu (
  vpiu_id bigint not null primary key,
  vpiu_nm varchar(100),
  vpiu_num smallint,
  vpiu_equ_code varchar(16),
  vpiu_tcp_code varchar(20),
  vpiu_adv_count smallint,
  vpiu_drv_tcp_code varchar(20)
);
create table vpiu_ind (
  vpiu_ind_id bigint not null primary key,
  vpiu_id bigint,
  vpiu_ind_nm varchar(100),
  vpiu_ind_num smallint
);
create table vpiu_sys_ind (
  vpiu_sys_ind_id bigint not null primary key,
  vpiu_id bigint,
  vpiu_sys_ind_nm varchar(100),
  vpiu_sys_ind_num smallint,
  ind smallint,
  stat bigint
);
/* A lamp shows IND (0 off, 1 on, 2 blinking) in COLOR (1 green, 2 red, 3 yellow) while an object or zone of it has status STAT. */
create table vpiu_stat (
  vpiu_stat_id bigint not null primary key,
  vpiu_id bigint,
  stat bigint,
  ind smallint,
  color smallint
);
create table vpiu_keys (
  vpiu_keys_id bigint not null primary key,
  vpiu_id bigint,
  vpiu_keys_num smallint,
  vpiu_keys_sec smallint,
  vpiu_keys_scr_code smallint,
  vpiu_keys_scr_drv_code varchar(4)
);

set term ^ ;
/* OUT_RES: 0 added with its 224 lamps and 10 system lamps; -1 a panel has this address (equipment code on the driver); -2 a device has it. */
create procedure add_vpiu (in_vpiu_nm varchar(100), in_vpiu_num smallint, in_vpiu_equ_code varchar(16),
  in_vpiu_drv_tcp_code varchar(20), in_vpiu_tcp_code varchar(20), in_vpiu_adv_count smallint)
returns (out_res integer, out_id bigint)
as
declare variable i integer;
begin
  out_id = 0;
  out_res = -1;
  if (exists(select vpiu_id from vpiu where vpiu_equ_code = :in_vpiu_equ_code and vpiu_drv_tcp_code = :in_vpiu_drv_tcp_code)) then exit;
  out_res = -2;
  if (exists(select el_object_id from el_object where equipment_code = :in_vpiu_equ_code
      and el_object_tcp_code = :in_vpiu_drv_tcp_code and el_object_del_fl is null)) then exit;
  out_id = gen_id(new_pkey, 1);
  insert into vpiu (vpiu_id, vpiu_nm, vpiu_num, vpiu_equ_code, vpiu_tcp_code, vpiu_adv_count, vpiu_drv_tcp_code)
    values (:out_id, :in_vpiu_nm, :in_vpiu_num, :in_vpiu_equ_code, :in_vpiu_tcp_code, :in_vpiu_adv_count, :in_vpiu_drv_tcp_code);
  i = 1;
  while (i <= 224) do
  begin
    insert into vpiu_ind (vpiu_ind_id, vpiu_id, vpiu_ind_nm, vpiu_ind_num) values (gen_id(new_pkey, 1), :out_id, 'Индикатор ' || :i, :i);
    i = i + 1;
  end
  i = 1;
  while (i <= 10) do
  begin
    insert into vpiu_sys_ind (vpiu_sys_ind_id, vpiu_id, vpiu_sys_ind_nm, vpiu_sys_ind_num, ind) values (gen_id(new_pkey, 1), :out_id, 'Системный ' || :i, :i, 0);
    i = i + 1;
  end
  out_res = 0;
end^

/* OUT_RES as in ADD_VPIU, the panel itself aside. */
create procedure upd_vpiu (in_vpiu_id bigint, in_vpiu_nm varchar(100), in_vpiu_num smallint, in_vpiu_equ_code varchar(16),
  in_vpiu_drv_tcp_code varchar(20), in_vpiu_tcp_code varchar(20), in_vpiu_adv_count smallint)
returns (out_res integer)
as
begin
  out_res = -1;
  if (exists(select vpiu_id from vpiu where vpiu_equ_code = :in_vpiu_equ_code and vpiu_drv_tcp_code = :in_vpiu_drv_tcp_code
      and vpiu_id <> :in_vpiu_id)) then exit;
  out_res = -2;
  if (exists(select el_object_id from el_object where equipment_code = :in_vpiu_equ_code
      and el_object_tcp_code = :in_vpiu_drv_tcp_code and el_object_del_fl is null)) then exit;
  update vpiu set vpiu_nm = :in_vpiu_nm, vpiu_num = :in_vpiu_num, vpiu_equ_code = :in_vpiu_equ_code,
    vpiu_drv_tcp_code = :in_vpiu_drv_tcp_code, vpiu_tcp_code = :in_vpiu_tcp_code, vpiu_adv_count = :in_vpiu_adv_count
    where vpiu_id = :in_vpiu_id;
  out_res = 0;
end^
set term ; ^

/* VALNOTRA: what the script editor and runner read beyond the core tables (the address columns of
   objects, sectors and zones, zone membership, journal type groups, the device name), and the journal
   types of its script events (EV_SCRIPT_* numcodes 901-906). */
alter table el_object add object_id bigint, add sector_id bigint;
alter table zone add sector_id bigint;
alter table object add object_tcp_code varchar(20), add equipment_code varchar(16), add object_del_fl smallint, add object_type_id bigint;
alter table sector add object_id bigint, add sector_tcp_code varchar(20), add equipment_code varchar(16), add sector_del_fl smallint,
  add object_type_id bigint, add object_subtype_id bigint;

create table zone_el_object (
  zone_el_object_id bigint,
  zone_id bigint,
  el_object_id bigint
);

create table elog_type_gr (
  elog_type_gr_id bigint not null primary key,
  elog_type_gr_name varchar(100),
  elog_type_gr_numcode integer
);

insert into elog_type (elog_type_id, elog_type_name, elog_type_numcode) values (901, 'Сценарий запущен', 901);
insert into elog_type (elog_type_id, elog_type_name, elog_type_numcode) values (902, 'Сценарий остановлен', 902);
insert into elog_type (elog_type_id, elog_type_name, elog_type_numcode) values (903, 'Событие сценария', 903);
insert into elog_type (elog_type_id, elog_type_name, elog_type_numcode) values (904, 'Команда сценария выполнена', 904);
insert into elog_type (elog_type_id, elog_type_name, elog_type_numcode) values (905, 'Ошибка выполнения команды сценария', 905);
insert into elog_type (elog_type_id, elog_type_name, elog_type_numcode) values (906, 'Ошибка сценария', 906);

set term ^ ;

/* name of the device that an element or zone belongs to: the element of the same driver whose
   equipment code is the device part (first 4 bytes) followed by zeros */
create procedure get_device_name2 (in_equ_code varchar(16), in_tcp_code varchar(20))
returns (out_device_name varchar(100))
as
begin
  out_device_name = (select first 1 el_object_name from el_object
    where equipment_code = substring(:in_equ_code from 1 for 8) || '00000000'
      and el_object_tcp_code = :in_tcp_code and el_object_del_fl is null);
  suspend;
end^

set term ; ^

/* RPM: the replication between the local (master) main database and its branch databases.
   RPM reads the queues rpl_iu (event log), rpl_iu_person, rpl_iu_sch (staff and schedules) and rpl_del
   (deletes) here, filled by the triggers below, and writes each branch (a database of the same schema)
   through its repl_set_* procedures. The tables it copies that other parts hold get the columns
   RPM needs that they lack. Ids carry the branch code: <code>000000000000 < id < <code+1>000000000000. */

create table rpl_iu (
  rpl_iu_id bigint not null,
  rpl_iu_table integer not null,
  rpl_iu_f1 smallint default 0 not null,
  rpl_iu_f2 smallint default 0 not null,
  rpl_iu_f3 smallint default 0 not null,
  rpl_iu_f4 smallint default 0 not null,
  rpl_iu_f5 smallint default 0 not null,
  rpl_iu_f6 smallint default 0 not null,
  rpl_iu_f7 smallint default 0 not null,
  rpl_iu_f8 smallint default 0 not null,
  rpl_iu_f9 smallint default 0 not null,
  rpl_iu_f10 smallint default 0 not null,
  rpl_iu_f11 smallint default 0 not null,
  rpl_iu_f12 smallint default 0 not null,
  rpl_iu_f13 smallint default 0 not null,
  rpl_iu_f14 smallint default 0 not null,
  rpl_iu_f15 smallint default 0 not null,
  rpl_iu_f16 smallint default 0 not null,
  rpl_iu_f17 smallint default 0 not null,
  rpl_iu_f18 smallint default 0 not null,
  rpl_iu_f19 smallint default 0 not null,
  rpl_iu_f20 smallint default 0 not null,
  rpl_iu_f21 smallint default 0 not null,
  rpl_iu_f22 smallint default 0 not null,
  rpl_iu_f23 smallint default 0 not null,
  rpl_iu_f24 smallint default 0 not null,
  rpl_iu_f25 smallint default 0 not null,
  rpl_iu_f26 smallint default 0 not null,
  rpl_iu_f27 smallint default 0 not null,
  rpl_iu_f28 smallint default 0 not null,
  rpl_iu_f29 smallint default 0 not null,
  rpl_iu_f30 smallint default 0 not null,
  rpl_iu_f31 smallint default 0 not null,
  rpl_iu_f32 smallint default 0 not null,
  rpl_iu_f33 smallint default 0 not null,
  rpl_iu_f34 smallint default 0 not null,
  rpl_iu_f35 smallint default 0 not null,
  rpl_iu_f36 smallint default 0 not null,
  rpl_iu_f37 smallint default 0 not null,
  rpl_iu_f38 smallint default 0 not null,
  rpl_iu_f39 smallint default 0 not null,
  rpl_iu_f40 smallint default 0 not null,
  primary key (rpl_iu_id)
);

create table rpl_iu_person (
  rpl_iu_id bigint not null,
  rpl_iu_table integer not null,
  rpl_iu_f1 smallint default 0 not null,
  rpl_iu_f2 smallint default 0 not null,
  rpl_iu_f3 smallint default 0 not null,
  rpl_iu_f4 smallint default 0 not null,
  rpl_iu_f5 smallint default 0 not null,
  rpl_iu_f6 smallint default 0 not null,
  rpl_iu_f7 smallint default 0 not null,
  rpl_iu_f8 smallint default 0 not null,
  rpl_iu_f9 smallint default 0 not null,
  rpl_iu_f10 smallint default 0 not null,
  rpl_iu_f11 smallint default 0 not null,
  rpl_iu_f12 smallint default 0 not null,
  rpl_iu_f13 smallint default 0 not null,
  rpl_iu_f14 smallint default 0 not null,
  rpl_iu_f15 smallint default 0 not null,
  rpl_iu_f16 smallint default 0 not null,
  rpl_iu_f17 smallint default 0 not null,
  rpl_iu_f18 smallint default 0 not null,
  rpl_iu_f19 smallint default 0 not null,
  rpl_iu_f20 smallint default 0 not null,
  rpl_iu_f21 smallint default 0 not null,
  rpl_iu_f22 smallint default 0 not null,
  rpl_iu_f23 smallint default 0 not null,
  rpl_iu_f24 smallint default 0 not null,
  rpl_iu_f25 smallint default 0 not null,
  rpl_iu_f26 smallint default 0 not null,
  rpl_iu_f27 smallint default 0 not null,
  rpl_iu_f28 smallint default 0 not null,
  rpl_iu_f29 smallint default 0 not null,
  rpl_iu_f30 smallint default 0 not null,
  rpl_iu_f31 smallint default 0 not null,
  rpl_iu_f32 smallint default 0 not null,
  rpl_iu_f33 smallint default 0 not null,
  rpl_iu_f34 smallint default 0 not null,
  rpl_iu_f35 smallint default 0 not null,
  rpl_iu_f36 smallint default 0 not null,
  rpl_iu_f37 smallint default 0 not null,
  rpl_iu_f38 smallint default 0 not null,
  rpl_iu_f39 smallint default 0 not null,
  rpl_iu_f40 smallint default 0 not null,
  primary key (rpl_iu_id, rpl_iu_table)
);

create table rpl_iu_sch (
  rpl_iu_id bigint not null,
  rpl_iu_table integer not null,
  rpl_iu_f1 smallint default 0 not null,
  rpl_iu_f2 smallint default 0 not null,
  rpl_iu_f3 smallint default 0 not null,
  rpl_iu_f4 smallint default 0 not null,
  rpl_iu_f5 smallint default 0 not null,
  rpl_iu_f6 smallint default 0 not null,
  rpl_iu_f7 smallint default 0 not null,
  rpl_iu_f8 smallint default 0 not null,
  rpl_iu_f9 smallint default 0 not null,
  rpl_iu_f10 smallint default 0 not null,
  rpl_iu_f11 smallint default 0 not null,
  rpl_iu_f12 smallint default 0 not null,
  rpl_iu_f13 smallint default 0 not null,
  rpl_iu_f14 smallint default 0 not null,
  rpl_iu_f15 smallint default 0 not null,
  rpl_iu_f16 smallint default 0 not null,
  rpl_iu_f17 smallint default 0 not null,
  rpl_iu_f18 smallint default 0 not null,
  rpl_iu_f19 smallint default 0 not null,
  rpl_iu_f20 smallint default 0 not null,
  rpl_iu_f21 smallint default 0 not null,
  rpl_iu_f22 smallint default 0 not null,
  rpl_iu_f23 smallint default 0 not null,
  rpl_iu_f24 smallint default 0 not null,
  rpl_iu_f25 smallint default 0 not null,
  rpl_iu_f26 smallint default 0 not null,
  rpl_iu_f27 smallint default 0 not null,
  rpl_iu_f28 smallint default 0 not null,
  rpl_iu_f29 smallint default 0 not null,
  rpl_iu_f30 smallint default 0 not null,
  rpl_iu_f31 smallint default 0 not null,
  rpl_iu_f32 smallint default 0 not null,
  rpl_iu_f33 smallint default 0 not null,
  rpl_iu_f34 smallint default 0 not null,
  rpl_iu_f35 smallint default 0 not null,
  rpl_iu_f36 smallint default 0 not null,
  rpl_iu_f37 smallint default 0 not null,
  rpl_iu_f38 smallint default 0 not null,
  rpl_iu_f39 smallint default 0 not null,
  rpl_iu_f40 smallint default 0 not null,
  primary key (rpl_iu_id, rpl_iu_table)
);

create table rpl_del (
  rpl_del_num bigint not null primary key,
  rpl_del_id bigint not null,
  rpl_del_date timestamp default current_timestamp,
  rpl_del_table_name varchar(31),
  rpl_del_field_name varchar(31),
  rpl_iu_f1 smallint default 0 not null,
  rpl_iu_f2 smallint default 0 not null,
  rpl_iu_f3 smallint default 0 not null,
  rpl_iu_f4 smallint default 0 not null,
  rpl_iu_f5 smallint default 0 not null,
  rpl_iu_f6 smallint default 0 not null,
  rpl_iu_f7 smallint default 0 not null,
  rpl_iu_f8 smallint default 0 not null,
  rpl_iu_f9 smallint default 0 not null,
  rpl_iu_f10 smallint default 0 not null,
  rpl_iu_f11 smallint default 0 not null,
  rpl_iu_f12 smallint default 0 not null,
  rpl_iu_f13 smallint default 0 not null,
  rpl_iu_f14 smallint default 0 not null,
  rpl_iu_f15 smallint default 0 not null,
  rpl_iu_f16 smallint default 0 not null,
  rpl_iu_f17 smallint default 0 not null,
  rpl_iu_f18 smallint default 0 not null,
  rpl_iu_f19 smallint default 0 not null,
  rpl_iu_f20 smallint default 0 not null,
  rpl_iu_f21 smallint default 0 not null,
  rpl_iu_f22 smallint default 0 not null,
  rpl_iu_f23 smallint default 0 not null,
  rpl_iu_f24 smallint default 0 not null,
  rpl_iu_f25 smallint default 0 not null,
  rpl_iu_f26 smallint default 0 not null,
  rpl_iu_f27 smallint default 0 not null,
  rpl_iu_f28 smallint default 0 not null,
  rpl_iu_f29 smallint default 0 not null,
  rpl_iu_f30 smallint default 0 not null,
  rpl_iu_f31 smallint default 0 not null,
  rpl_iu_f32 smallint default 0 not null,
  rpl_iu_f33 smallint default 0 not null,
  rpl_iu_f34 smallint default 0 not null,
  rpl_iu_f35 smallint default 0 not null,
  rpl_iu_f36 smallint default 0 not null,
  rpl_iu_f37 smallint default 0 not null,
  rpl_iu_f38 smallint default 0 not null,
  rpl_iu_f39 smallint default 0 not null,
  rpl_iu_f40 smallint default 0 not null
);

create sequence gen_rpl_del_num;

create table rpl_chk (
  rpl_chk_name varchar(31) not null primary key,
  rpl_iu_f1 smallint default 0 not null,
  rpl_iu_f2 smallint default 0 not null,
  rpl_iu_f3 smallint default 0 not null,
  rpl_iu_f4 smallint default 0 not null,
  rpl_iu_f5 smallint default 0 not null,
  rpl_iu_f6 smallint default 0 not null,
  rpl_iu_f7 smallint default 0 not null,
  rpl_iu_f8 smallint default 0 not null,
  rpl_iu_f9 smallint default 0 not null,
  rpl_iu_f10 smallint default 0 not null,
  rpl_iu_f11 smallint default 0 not null,
  rpl_iu_f12 smallint default 0 not null,
  rpl_iu_f13 smallint default 0 not null,
  rpl_iu_f14 smallint default 0 not null,
  rpl_iu_f15 smallint default 0 not null,
  rpl_iu_f16 smallint default 0 not null,
  rpl_iu_f17 smallint default 0 not null,
  rpl_iu_f18 smallint default 0 not null,
  rpl_iu_f19 smallint default 0 not null,
  rpl_iu_f20 smallint default 0 not null,
  rpl_iu_f21 smallint default 0 not null,
  rpl_iu_f22 smallint default 0 not null,
  rpl_iu_f23 smallint default 0 not null,
  rpl_iu_f24 smallint default 0 not null,
  rpl_iu_f25 smallint default 0 not null,
  rpl_iu_f26 smallint default 0 not null,
  rpl_iu_f27 smallint default 0 not null,
  rpl_iu_f28 smallint default 0 not null,
  rpl_iu_f29 smallint default 0 not null,
  rpl_iu_f30 smallint default 0 not null,
  rpl_iu_f31 smallint default 0 not null,
  rpl_iu_f32 smallint default 0 not null,
  rpl_iu_f33 smallint default 0 not null,
  rpl_iu_f34 smallint default 0 not null,
  rpl_iu_f35 smallint default 0 not null,
  rpl_iu_f36 smallint default 0 not null,
  rpl_iu_f37 smallint default 0 not null,
  rpl_iu_f38 smallint default 0 not null,
  rpl_iu_f39 smallint default 0 not null,
  rpl_iu_f40 smallint default 0 not null
);

insert into rpl_chk (rpl_chk_name) values ('PERSON_KEYS');

create table equipment (
  equipment_id bigint,
  equipment_type_id bigint,
  equipment_name varchar(250),
  equipment_family integer,
  equipment_revision integer,
  equipment_sernum varchar(250),
  equipment_binary blob sub_type 0,
  equipment_descr varchar(250)
);

alter table object add object_name_rcp varchar(250), add xmlfile blob sub_type 0;

alter table sector add sector_name_rcp varchar(250);

alter table zone add zone_name_rcp varchar(250), add zone_note varchar(250), add reg_num integer, add zone_tvp integer;

alter table el_object add equipment_id bigint, add el_object_name_rcp varchar(250), add el_object_status_time timestamp, add el_object_status_timper timestamp, add el_object_note varchar(250), add reg_num integer, add zone_id bigint, add in_zone_id bigint, add out_zone_id bigint, add num_card_alesya varchar(250), add el_object_sample1 blob sub_type 0, add el_object_cam_model varchar(250), add el_object_rec_type integer, add el_object_rec_time_before integer, add el_object_rec_time_after integer, add repl_last_update_time timestamp;

create table firm (
  firm_id bigint,
  firm_name varchar(250),
  firm_note varchar(250),
  repl_for_update timestamp
);

create table division (
  division_id bigint,
  firm_id bigint,
  division_name varchar(250),
  division_note varchar(250)
);

create table dept (
  dept_id bigint,
  firm_id bigint,
  dept_name varchar(250),
  dept_note varchar(250),
  division_id bigint
);

create table post (
  post_id bigint,
  dept_id bigint,
  post_name varchar(250),
  post_note varchar(250)
);

alter table person add post_id bigint, add dept_id bigint, add firm_id bigint, add person_sex integer, add person_tabnum varchar(250), add person_date_add timestamp, add person_date_edit timestamp, add person_doc_descr varchar(250), add person_doc_num integer, add person_doc_date timestamp, add person_doc_by varchar(250), add person_doc_note varchar(250), add person_addr_city varchar(250), add person_addr_street varchar(250), add person_addr_house varchar(250), add person_addr_flat varchar(250), add person_addr_note varchar(250), add person_wphone varchar(250), add person_hphone varchar(250), add person_cphone varchar(250), add person_birth timestamp, add person_addr_country integer, add person_addr_state varchar(250), add person_note varchar(250), add person_del_flag integer, add person_photo blob sub_type 0, add division_id bigint, add person_real_photo blob sub_type 0;

create table shablon (
  shablon_id bigint,
  shablon_nm varchar(250),
  shablon_note varchar(250),
  subsystem_id bigint,
  keys_user_type_id bigint,
  keys_category_id bigint,
  keys_sys_type_id bigint,
  shablon_date_beg timestamp,
  shablon_date_end timestamp,
  shablon_reason varchar(250),
  shablon_hand_input integer,
  shablon_visible integer
);

create table person_keys (
  person_keys_id bigint,
  person_id bigint,
  keys_id bigint,
  shablon_id bigint,
  keys_sys_type_id bigint,
  keys_user_type_id bigint,
  keys_category_id bigint,
  person_keys_beg timestamp,
  person_keys_end timestamp,
  person_keys_reason varchar(250),
  person_keys_note varchar(250),
  person_keys_date_add timestamp,
  person_keys_date_edit timestamp,
  person_keys_holiday_fl integer,
  person_keys_alarm_fl integer,
  person_keys_mark_fl integer,
  person_keys_mask_fl integer
);

create table access_level (
  access_level_id bigint,
  access_level_nm varchar(250),
  access_level_note varchar(250)
);

create table access_level_zone (
  access_level_zone_id bigint,
  access_level_id bigint,
  access_type_id bigint,
  zone_id bigint,
  el_object_id bigint
);

create table schedule (
  schedule_id bigint,
  schedule_num integer,
  schedule_name varchar(250),
  shedule_note varchar(250),
  schedule_body_begin timestamp,
  schedule_body_months integer,
  schedule_cycle integer,
  schedule_cycle_begin timestamp,
  schedule_cycle_days integer,
  schedule_cycle_beginweek integer
);

create table vt_schedule_intervals (
  schedule_intervals_id bigint,
  schedule_int_1 integer,
  schedule_int_2 integer,
  schedule_int_3 integer,
  schedule_int_4 integer,
  schedule_int_5 integer,
  schedule_int_6 integer,
  schedule_int_7 integer,
  schedule_int_8 integer,
  schedule_int_9 integer,
  schedule_int_10 integer,
  schedule_int_11 integer,
  schedule_int_12 integer
);

create table vt_schedule_body (
  schedule_body_id bigint,
  schedule_id bigint,
  schedule_body_date timestamp,
  schedule_body_holiday integer,
  schedule_intervals_id bigint
);

create table vt_schedule_cycle (
  schedule_cycle_id bigint,
  schedule_id bigint,
  schedule_cycle_day integer,
  schedule_intervals_id bigint
);

create table shablon_zone (
  shablon_zone_id bigint,
  shablon_id bigint,
  zone_id bigint,
  schedule_id bigint,
  shablon_zone_from varchar(250),
  shablon_zone_to varchar(250),
  shablon_zone_days integer,
  access_condition_id bigint,
  access_level_id bigint,
  number_key integer
);

commit;

set term ^ ;

/* A changed row goes (again) into its queue with no branch delivered; staff and schedule changes
   also raise the PERSON_KEYS check flag of every branch. */
create procedure rpl_queue (queue varchar(31), id bigint, tbl integer)
as
begin
  execute statement ('delete from ' || queue || ' where rpl_iu_id = :id and rpl_iu_table = :tbl') (id := :id, tbl := :tbl);
  execute statement ('insert into ' || queue || ' (rpl_iu_id, rpl_iu_table) values (:id, :tbl)') (id := :id, tbl := :tbl);
  if (queue <> 'RPL_IU') then
    update rpl_chk set rpl_iu_f1 = 1, rpl_iu_f2 = 1, rpl_iu_f3 = 1, rpl_iu_f4 = 1, rpl_iu_f5 = 1, rpl_iu_f6 = 1, rpl_iu_f7 = 1, rpl_iu_f8 = 1, rpl_iu_f9 = 1, rpl_iu_f10 = 1, rpl_iu_f11 = 1, rpl_iu_f12 = 1, rpl_iu_f13 = 1, rpl_iu_f14 = 1, rpl_iu_f15 = 1, rpl_iu_f16 = 1, rpl_iu_f17 = 1, rpl_iu_f18 = 1, rpl_iu_f19 = 1, rpl_iu_f20 = 1, rpl_iu_f21 = 1, rpl_iu_f22 = 1, rpl_iu_f23 = 1, rpl_iu_f24 = 1, rpl_iu_f25 = 1, rpl_iu_f26 = 1, rpl_iu_f27 = 1, rpl_iu_f28 = 1, rpl_iu_f29 = 1, rpl_iu_f30 = 1, rpl_iu_f31 = 1, rpl_iu_f32 = 1, rpl_iu_f33 = 1, rpl_iu_f34 = 1, rpl_iu_f35 = 1, rpl_iu_f36 = 1, rpl_iu_f37 = 1, rpl_iu_f38 = 1, rpl_iu_f39 = 1, rpl_iu_f40 = 1 where rpl_chk_name = 'PERSON_KEYS';
end^

/* A deleted row leaves its queue and goes to rpl_del for every branch. */
create procedure rpl_queue_del (queue varchar(31), id bigint, tbl integer, table_name varchar(31), field_name varchar(31))
as
begin
  execute statement ('delete from ' || queue || ' where rpl_iu_id = :id and rpl_iu_table = :tbl') (id := :id, tbl := :tbl);
  insert into rpl_del (rpl_del_num, rpl_del_id, rpl_del_table_name, rpl_del_field_name)
    values (next value for gen_rpl_del_num, :id, :table_name, :field_name);
end^

/* The delivery marks RPM sets on the master: flag rpl_iu_f<branch> = action (1 = delivered). */

create procedure set_repl_ins_upd (in_id bigint, in_table_name varchar(31), in_field_name varchar(31), in_filial_num integer, in_action integer, in_elog_type_id bigint)
as
begin
  execute statement ('update rpl_iu set rpl_iu_f' || in_filial_num || ' = :a where rpl_iu_id = :id') (a := :in_action, id := :in_id);
end^

create procedure set_repl_ins_upd_person (in_id bigint, in_table_name varchar(31), in_field_name varchar(31), in_filial_num integer, in_action integer)
as
begin
  execute statement ('update rpl_iu_person set rpl_iu_f' || in_filial_num || ' = :a where rpl_iu_id = :id and rpl_iu_table = :t') (a := :in_action, id := :in_id, t := decode(upper(:in_table_name), 'FIRM', 2, 'DIVISION', 3, 'DEPT', 4, 'POST', 5, 'PERSON', 6, 'KEYS', 7));
end^

create procedure set_repl_ins_upd_sch (in_id bigint, in_table_name varchar(31), in_field_name varchar(31), in_filial_num integer, in_action integer)
as
begin
  execute statement ('update rpl_iu_sch set rpl_iu_f' || in_filial_num || ' = :a where rpl_iu_id = :id and rpl_iu_table = :t') (a := :in_action, id := :in_id, t := decode(upper(:in_table_name), 'SHABLON', 8, 'PERSON_KEYS', 9, 'ACCESS_LEVEL', 10, 'ACCESS_LEVEL_ZONE', 11, 'SCHEDULE', 12, 'VT_SCHEDULE_INTERVALS', 13, 'VT_SCHEDULE_BODY', 14, 'VT_SCHEDULE_CYCLE', 15, 'SHABLON_ZONE', 16));
end^

create procedure set_repl_del (in_id bigint, in_table_name varchar(31), in_field_name varchar(31), in_filial_num integer, in_action integer)
as
begin
  execute statement ('update rpl_del set rpl_iu_f' || in_filial_num || ' = :a where rpl_del_id = :id and rpl_del_table_name = :t') (a := :in_action, id := :in_id, t := :in_table_name);
end^

/* A resend from RPM's statistics (a branch's flag set back to 0 in rpl_iu_person or rpl_iu_sch) raises that
   branch's PERSON_KEYS check flag, so its worker reads the queue again on its next pass. */
create procedure rpl_chk_resend (reset varchar(40))
as
declare variable n integer = 1;
begin
  while (n <= 40) do
  begin
    if (substring(reset from n for 1) = '1') then
      execute statement 'update rpl_chk set rpl_iu_f' || n || ' = 1 where rpl_chk_name = ''PERSON_KEYS''';
    n = n + 1;
  end
end^

create trigger rpl_iu_person_resend for rpl_iu_person after update as
declare variable reset varchar(40);
begin
  reset = iif(new.rpl_iu_f1 < old.rpl_iu_f1, '1', '0') || iif(new.rpl_iu_f2 < old.rpl_iu_f2, '1', '0') || iif(new.rpl_iu_f3 < old.rpl_iu_f3, '1', '0') || iif(new.rpl_iu_f4 < old.rpl_iu_f4, '1', '0') || iif(new.rpl_iu_f5 < old.rpl_iu_f5, '1', '0') || iif(new.rpl_iu_f6 < old.rpl_iu_f6, '1', '0') || iif(new.rpl_iu_f7 < old.rpl_iu_f7, '1', '0') || iif(new.rpl_iu_f8 < old.rpl_iu_f8, '1', '0') || iif(new.rpl_iu_f9 < old.rpl_iu_f9, '1', '0') || iif(new.rpl_iu_f10 < old.rpl_iu_f10, '1', '0') || iif(new.rpl_iu_f11 < old.rpl_iu_f11, '1', '0') || iif(new.rpl_iu_f12 < old.rpl_iu_f12, '1', '0') || iif(new.rpl_iu_f13 < old.rpl_iu_f13, '1', '0') || iif(new.rpl_iu_f14 < old.rpl_iu_f14, '1', '0') || iif(new.rpl_iu_f15 < old.rpl_iu_f15, '1', '0') || iif(new.rpl_iu_f16 < old.rpl_iu_f16, '1', '0') || iif(new.rpl_iu_f17 < old.rpl_iu_f17, '1', '0') || iif(new.rpl_iu_f18 < old.rpl_iu_f18, '1', '0') || iif(new.rpl_iu_f19 < old.rpl_iu_f19, '1', '0') || iif(new.rpl_iu_f20 < old.rpl_iu_f20, '1', '0') || iif(new.rpl_iu_f21 < old.rpl_iu_f21, '1', '0') || iif(new.rpl_iu_f22 < old.rpl_iu_f22, '1', '0') || iif(new.rpl_iu_f23 < old.rpl_iu_f23, '1', '0') || iif(new.rpl_iu_f24 < old.rpl_iu_f24, '1', '0') || iif(new.rpl_iu_f25 < old.rpl_iu_f25, '1', '0') || iif(new.rpl_iu_f26 < old.rpl_iu_f26, '1', '0') || iif(new.rpl_iu_f27 < old.rpl_iu_f27, '1', '0') || iif(new.rpl_iu_f28 < old.rpl_iu_f28, '1', '0') || iif(new.rpl_iu_f29 < old.rpl_iu_f29, '1', '0') || iif(new.rpl_iu_f30 < old.rpl_iu_f30, '1', '0') || iif(new.rpl_iu_f31 < old.rpl_iu_f31, '1', '0') || iif(new.rpl_iu_f32 < old.rpl_iu_f32, '1', '0') || iif(new.rpl_iu_f33 < old.rpl_iu_f33, '1', '0') || iif(new.rpl_iu_f34 < old.rpl_iu_f34, '1', '0') || iif(new.rpl_iu_f35 < old.rpl_iu_f35, '1', '0') || iif(new.rpl_iu_f36 < old.rpl_iu_f36, '1', '0') || iif(new.rpl_iu_f37 < old.rpl_iu_f37, '1', '0') || iif(new.rpl_iu_f38 < old.rpl_iu_f38, '1', '0') || iif(new.rpl_iu_f39 < old.rpl_iu_f39, '1', '0') || iif(new.rpl_iu_f40 < old.rpl_iu_f40, '1', '0');
  if (reset containing '1') then execute procedure rpl_chk_resend(reset);
end^

create trigger rpl_iu_sch_resend for rpl_iu_sch after update as
declare variable reset varchar(40);
begin
  reset = iif(new.rpl_iu_f1 < old.rpl_iu_f1, '1', '0') || iif(new.rpl_iu_f2 < old.rpl_iu_f2, '1', '0') || iif(new.rpl_iu_f3 < old.rpl_iu_f3, '1', '0') || iif(new.rpl_iu_f4 < old.rpl_iu_f4, '1', '0') || iif(new.rpl_iu_f5 < old.rpl_iu_f5, '1', '0') || iif(new.rpl_iu_f6 < old.rpl_iu_f6, '1', '0') || iif(new.rpl_iu_f7 < old.rpl_iu_f7, '1', '0') || iif(new.rpl_iu_f8 < old.rpl_iu_f8, '1', '0') || iif(new.rpl_iu_f9 < old.rpl_iu_f9, '1', '0') || iif(new.rpl_iu_f10 < old.rpl_iu_f10, '1', '0') || iif(new.rpl_iu_f11 < old.rpl_iu_f11, '1', '0') || iif(new.rpl_iu_f12 < old.rpl_iu_f12, '1', '0') || iif(new.rpl_iu_f13 < old.rpl_iu_f13, '1', '0') || iif(new.rpl_iu_f14 < old.rpl_iu_f14, '1', '0') || iif(new.rpl_iu_f15 < old.rpl_iu_f15, '1', '0') || iif(new.rpl_iu_f16 < old.rpl_iu_f16, '1', '0') || iif(new.rpl_iu_f17 < old.rpl_iu_f17, '1', '0') || iif(new.rpl_iu_f18 < old.rpl_iu_f18, '1', '0') || iif(new.rpl_iu_f19 < old.rpl_iu_f19, '1', '0') || iif(new.rpl_iu_f20 < old.rpl_iu_f20, '1', '0') || iif(new.rpl_iu_f21 < old.rpl_iu_f21, '1', '0') || iif(new.rpl_iu_f22 < old.rpl_iu_f22, '1', '0') || iif(new.rpl_iu_f23 < old.rpl_iu_f23, '1', '0') || iif(new.rpl_iu_f24 < old.rpl_iu_f24, '1', '0') || iif(new.rpl_iu_f25 < old.rpl_iu_f25, '1', '0') || iif(new.rpl_iu_f26 < old.rpl_iu_f26, '1', '0') || iif(new.rpl_iu_f27 < old.rpl_iu_f27, '1', '0') || iif(new.rpl_iu_f28 < old.rpl_iu_f28, '1', '0') || iif(new.rpl_iu_f29 < old.rpl_iu_f29, '1', '0') || iif(new.rpl_iu_f30 < old.rpl_iu_f30, '1', '0') || iif(new.rpl_iu_f31 < old.rpl_iu_f31, '1', '0') || iif(new.rpl_iu_f32 < old.rpl_iu_f32, '1', '0') || iif(new.rpl_iu_f33 < old.rpl_iu_f33, '1', '0') || iif(new.rpl_iu_f34 < old.rpl_iu_f34, '1', '0') || iif(new.rpl_iu_f35 < old.rpl_iu_f35, '1', '0') || iif(new.rpl_iu_f36 < old.rpl_iu_f36, '1', '0') || iif(new.rpl_iu_f37 < old.rpl_iu_f37, '1', '0') || iif(new.rpl_iu_f38 < old.rpl_iu_f38, '1', '0') || iif(new.rpl_iu_f39 < old.rpl_iu_f39, '1', '0') || iif(new.rpl_iu_f40 < old.rpl_iu_f40, '1', '0');
  if (reset containing '1') then execute procedure rpl_chk_resend(reset);
end^

/* The queue triggers of the master. */

create trigger rpm_firm_iu for firm after insert or update as
begin
  execute procedure rpl_queue('RPL_IU_PERSON', new.firm_id, 2);
end^

create trigger rpm_firm_d for firm after delete as
begin
  execute procedure rpl_queue_del('RPL_IU_PERSON', old.firm_id, 2, 'FIRM', 'FIRM_ID');
end^

create trigger rpm_division_iu for division after insert or update as
begin
  execute procedure rpl_queue('RPL_IU_PERSON', new.division_id, 3);
end^

create trigger rpm_division_d for division after delete as
begin
  execute procedure rpl_queue_del('RPL_IU_PERSON', old.division_id, 3, 'DIVISION', 'DIVISION_ID');
end^

create trigger rpm_dept_iu for dept after insert or update as
begin
  execute procedure rpl_queue('RPL_IU_PERSON', new.dept_id, 4);
end^

create trigger rpm_dept_d for dept after delete as
begin
  execute procedure rpl_queue_del('RPL_IU_PERSON', old.dept_id, 4, 'DEPT', 'DEPT_ID');
end^

create trigger rpm_post_iu for post after insert or update as
begin
  execute procedure rpl_queue('RPL_IU_PERSON', new.post_id, 5);
end^

create trigger rpm_post_d for post after delete as
begin
  execute procedure rpl_queue_del('RPL_IU_PERSON', old.post_id, 5, 'POST', 'POST_ID');
end^

create trigger rpm_person_iu for person after insert or update as
begin
  execute procedure rpl_queue('RPL_IU_PERSON', new.person_id, 6);
end^

create trigger rpm_person_d for person after delete as
begin
  execute procedure rpl_queue_del('RPL_IU_PERSON', old.person_id, 6, 'PERSON', 'PERSON_ID');
end^

create trigger rpm_keys_iu for keys after insert or update as
begin
  execute procedure rpl_queue('RPL_IU_PERSON', new.keys_id, 7);
end^

create trigger rpm_keys_d for keys after delete as
begin
  execute procedure rpl_queue_del('RPL_IU_PERSON', old.keys_id, 7, 'KEYS', 'KEYS_ID');
end^

create trigger rpm_shablon_iu for shablon after insert or update as
begin
  execute procedure rpl_queue('RPL_IU_SCH', new.shablon_id, 8);
end^

create trigger rpm_shablon_d for shablon after delete as
begin
  execute procedure rpl_queue_del('RPL_IU_SCH', old.shablon_id, 8, 'SHABLON', 'SHABLON_ID');
end^

create trigger rpm_person_keys_iu for person_keys after insert or update as
begin
  execute procedure rpl_queue('RPL_IU_SCH', new.person_keys_id, 9);
end^

create trigger rpm_person_keys_d for person_keys after delete as
begin
  execute procedure rpl_queue_del('RPL_IU_SCH', old.person_keys_id, 9, 'PERSON_KEYS', 'PERSON_KEYS_ID');
end^

create trigger rpm_access_level_iu for access_level after insert or update as
begin
  execute procedure rpl_queue('RPL_IU_SCH', new.access_level_id, 10);
end^

create trigger rpm_access_level_d for access_level after delete as
begin
  execute procedure rpl_queue_del('RPL_IU_SCH', old.access_level_id, 10, 'ACCESS_LEVEL', 'ACCESS_LEVEL_ID');
end^

create trigger rpm_access_level_zone_iu for access_level_zone after insert or update as
begin
  execute procedure rpl_queue('RPL_IU_SCH', new.access_level_zone_id, 11);
end^

create trigger rpm_access_level_zone_d for access_level_zone after delete as
begin
  execute procedure rpl_queue_del('RPL_IU_SCH', old.access_level_zone_id, 11, 'ACCESS_LEVEL_ZONE', 'ACCESS_LEVEL_ZONE_ID');
end^

create trigger rpm_schedule_iu for schedule after insert or update as
begin
  execute procedure rpl_queue('RPL_IU_SCH', new.schedule_id, 12);
end^

create trigger rpm_schedule_d for schedule after delete as
begin
  execute procedure rpl_queue_del('RPL_IU_SCH', old.schedule_id, 12, 'SCHEDULE', 'SCHEDULE_ID');
end^

create trigger rpm_vt_schedule_intervals_iu for vt_schedule_intervals after insert or update as
begin
  execute procedure rpl_queue('RPL_IU_SCH', new.schedule_intervals_id, 13);
end^

create trigger rpm_vt_schedule_intervals_d for vt_schedule_intervals after delete as
begin
  execute procedure rpl_queue_del('RPL_IU_SCH', old.schedule_intervals_id, 13, 'VT_SCHEDULE_INTERVALS', 'SCHEDULE_INTERVALS_ID');
end^

create trigger rpm_vt_schedule_body_iu for vt_schedule_body after insert or update as
begin
  execute procedure rpl_queue('RPL_IU_SCH', new.schedule_body_id, 14);
end^

create trigger rpm_vt_schedule_body_d for vt_schedule_body after delete as
begin
  execute procedure rpl_queue_del('RPL_IU_SCH', old.schedule_body_id, 14, 'VT_SCHEDULE_BODY', 'SCHEDULE_BODY_ID');
end^

create trigger rpm_vt_schedule_cycle_iu for vt_schedule_cycle after insert or update as
begin
  execute procedure rpl_queue('RPL_IU_SCH', new.schedule_cycle_id, 15);
end^

create trigger rpm_vt_schedule_cycle_d for vt_schedule_cycle after delete as
begin
  execute procedure rpl_queue_del('RPL_IU_SCH', old.schedule_cycle_id, 15, 'VT_SCHEDULE_CYCLE', 'SCHEDULE_CYCLE_ID');
end^

create trigger rpm_shablon_zone_iu for shablon_zone after insert or update as
begin
  execute procedure rpl_queue('RPL_IU_SCH', new.shablon_zone_id, 16);
end^

create trigger rpm_shablon_zone_d for shablon_zone after delete as
begin
  execute procedure rpl_queue_del('RPL_IU_SCH', old.shablon_zone_id, 16, 'SHABLON_ZONE', 'SHABLON_ZONE_ID');
end^

create trigger rpm_local_elog_iu for local_elog after insert as
begin
  execute procedure rpl_queue('RPL_IU', new.local_elog_id, 1);
end^

/* The procedures RPM calls on a branch: each writes one row as the master sends it. */

create procedure repl_set_equipment (
  in_equipment_id type of column equipment.equipment_id,
  in_equipment_type_id type of column equipment.equipment_type_id,
  in_equipment_name type of column equipment.equipment_name,
  in_equipment_family type of column equipment.equipment_family,
  in_equipment_revision type of column equipment.equipment_revision,
  in_equipment_sernum type of column equipment.equipment_sernum,
  in_equipment_binary type of column equipment.equipment_binary,
  in_equipment_descr type of column equipment.equipment_descr)
as
begin
  update or insert into equipment (equipment_id, equipment_type_id, equipment_name, equipment_family, equipment_revision, equipment_sernum, equipment_binary, equipment_descr)
    values (:in_equipment_id, :in_equipment_type_id, :in_equipment_name, :in_equipment_family, :in_equipment_revision, :in_equipment_sernum, :in_equipment_binary, :in_equipment_descr)
    matching (equipment_id);
end^

create procedure repl_set_object (
  in_object_id type of column object.object_id,
  in_object_type_id type of column object.object_type_id,
  in_object_name type of column object.object_name,
  in_object_name_rcp type of column object.object_name_rcp,
  in_object_tcp_code type of column object.object_tcp_code,
  in_equipment_code type of column object.equipment_code,
  in_object_del_fl type of column object.object_del_fl,
  in_xmlfile type of column object.xmlfile)
as
begin
  update or insert into object (object_id, object_type_id, object_name, object_name_rcp, object_tcp_code, equipment_code, object_del_fl, xmlfile)
    values (:in_object_id, :in_object_type_id, :in_object_name, :in_object_name_rcp, :in_object_tcp_code, :in_equipment_code, :in_object_del_fl, :in_xmlfile)
    matching (object_id);
end^

create procedure repl_set_sector (
  in_sector_id type of column sector.sector_id,
  in_object_id type of column sector.object_id,
  in_object_type_id type of column sector.object_type_id,
  in_sector_name type of column sector.sector_name,
  in_sector_name_rcp type of column sector.sector_name_rcp,
  in_sector_tcp_code type of column sector.sector_tcp_code,
  in_equipment_code type of column sector.equipment_code,
  in_sector_del_fl type of column sector.sector_del_fl,
  in_object_subtype_id type of column sector.object_subtype_id)
as
begin
  update or insert into sector (sector_id, object_id, object_type_id, sector_name, sector_name_rcp, sector_tcp_code, equipment_code, sector_del_fl, object_subtype_id)
    values (:in_sector_id, :in_object_id, :in_object_type_id, :in_sector_name, :in_sector_name_rcp, :in_sector_tcp_code, :in_equipment_code, :in_sector_del_fl, :in_object_subtype_id)
    matching (sector_id);
end^

create procedure repl_set_vpiu (
  in_vpiu_id type of column vpiu.vpiu_id,
  in_vpiu_nm type of column vpiu.vpiu_nm,
  in_vpiu_num type of column vpiu.vpiu_num,
  in_vpiu_equ_code type of column vpiu.vpiu_equ_code,
  in_vpiu_tcp_code type of column vpiu.vpiu_tcp_code,
  in_vpiu_adv_count type of column vpiu.vpiu_adv_count,
  in_vpiu_drv_tcp_code type of column vpiu.vpiu_drv_tcp_code)
as
begin
  update or insert into vpiu (vpiu_id, vpiu_nm, vpiu_num, vpiu_equ_code, vpiu_tcp_code, vpiu_adv_count, vpiu_drv_tcp_code)
    values (:in_vpiu_id, :in_vpiu_nm, :in_vpiu_num, :in_vpiu_equ_code, :in_vpiu_tcp_code, :in_vpiu_adv_count, :in_vpiu_drv_tcp_code)
    matching (vpiu_id);
end^

create procedure repl_set_vpiu_ind (
  in_vpiu_ind_id type of column vpiu_ind.vpiu_ind_id,
  in_vpiu_id type of column vpiu_ind.vpiu_id,
  in_vpiu_ind_nm type of column vpiu_ind.vpiu_ind_nm,
  in_vpiu_ind_num type of column vpiu_ind.vpiu_ind_num)
as
begin
  update or insert into vpiu_ind (vpiu_ind_id, vpiu_id, vpiu_ind_nm, vpiu_ind_num)
    values (:in_vpiu_ind_id, :in_vpiu_id, :in_vpiu_ind_nm, :in_vpiu_ind_num)
    matching (vpiu_ind_id);
end^

create procedure repl_set_vpiu_sys_ind (
  in_vpiu_sys_ind_id type of column vpiu_sys_ind.vpiu_sys_ind_id,
  in_vpiu_id type of column vpiu_sys_ind.vpiu_id,
  in_vpiu_sys_ind_nm type of column vpiu_sys_ind.vpiu_sys_ind_nm,
  in_vpiu_sys_ind_num type of column vpiu_sys_ind.vpiu_sys_ind_num,
  in_ind type of column vpiu_sys_ind.ind,
  in_stat type of column vpiu_sys_ind.stat)
as
begin
  update or insert into vpiu_sys_ind (vpiu_sys_ind_id, vpiu_id, vpiu_sys_ind_nm, vpiu_sys_ind_num, ind, stat)
    values (:in_vpiu_sys_ind_id, :in_vpiu_id, :in_vpiu_sys_ind_nm, :in_vpiu_sys_ind_num, :in_ind, :in_stat)
    matching (vpiu_sys_ind_id);
end^

create procedure repl_set_vpiu_stat (
  in_vpiu_stat_id type of column vpiu_stat.vpiu_stat_id,
  in_vpiu_id type of column vpiu_stat.vpiu_id,
  in_stat type of column vpiu_stat.stat,
  in_ind type of column vpiu_stat.ind,
  in_color type of column vpiu_stat.color)
as
begin
  update or insert into vpiu_stat (vpiu_stat_id, vpiu_id, stat, ind, color)
    values (:in_vpiu_stat_id, :in_vpiu_id, :in_stat, :in_ind, :in_color)
    matching (vpiu_stat_id);
end^

create procedure repl_set_zone (
  in_zone_id type of column zone.zone_id,
  in_sector_id type of column zone.sector_id,
  in_object_type_id type of column zone.object_type_id,
  in_zone_name type of column zone.zone_name,
  in_zone_name_rcp type of column zone.zone_name_rcp,
  in_zone_tcp_code type of column zone.zone_tcp_code,
  in_obj_status_type_id type of column zone.obj_status_type_id,
  in_equipment_code type of column zone.equipment_code,
  in_object_subtype_id type of column zone.object_subtype_id,
  in_zone_del_fl type of column zone.zone_del_fl,
  in_zone_note type of column zone.zone_note,
  in_vpiu_ind_id type of column zone.vpiu_ind_id,
  in_reg_num type of column zone.reg_num,
  in_zone_tvp type of column zone.zone_tvp)
as
begin
  update or insert into zone (zone_id, sector_id, object_type_id, zone_name, zone_name_rcp, zone_tcp_code, obj_status_type_id, equipment_code, object_subtype_id, zone_del_fl, zone_note, vpiu_ind_id, reg_num, zone_tvp)
    values (:in_zone_id, :in_sector_id, :in_object_type_id, :in_zone_name, :in_zone_name_rcp, :in_zone_tcp_code, :in_obj_status_type_id, :in_equipment_code, :in_object_subtype_id, :in_zone_del_fl, :in_zone_note, :in_vpiu_ind_id, :in_reg_num, :in_zone_tvp)
    matching (zone_id);
end^

create procedure repl_set_el_object (
  in_el_object_id type of column el_object.el_object_id,
  in_object_type_id type of column el_object.object_type_id,
  in_equipment_id type of column el_object.equipment_id,
  in_el_object_name type of column el_object.el_object_name,
  in_el_object_name_rcp type of column el_object.el_object_name_rcp,
  in_el_object_tcp_code type of column el_object.el_object_tcp_code,
  in_object_id type of column el_object.object_id,
  in_sector_id type of column el_object.sector_id,
  in_obj_status_type_id type of column el_object.obj_status_type_id,
  in_el_object_status_time type of column el_object.el_object_status_time,
  in_el_object_status_timper type of column el_object.el_object_status_timper,
  in_equipment_code type of column el_object.equipment_code,
  in_object_subtype_id type of column el_object.object_subtype_id,
  in_el_object_del_fl type of column el_object.el_object_del_fl,
  in_el_object_note type of column el_object.el_object_note,
  in_vpiu_ind_id type of column el_object.vpiu_ind_id,
  in_reg_num type of column el_object.reg_num,
  in_zone_id type of column el_object.zone_id,
  in_in_zone_id type of column el_object.in_zone_id,
  in_out_zone_id type of column el_object.out_zone_id,
  in_el_object_disabled type of column el_object.el_object_disabled,
  in_num_card_alesya type of column el_object.num_card_alesya,
  in_el_object_sample1 type of column el_object.el_object_sample1,
  in_el_object_parent_id type of column el_object.el_object_parent_id,
  in_el_object_cam_ip type of column el_object.el_object_cam_ip,
  in_el_object_cam_port type of column el_object.el_object_cam_port,
  in_el_object_cam_ch type of column el_object.el_object_cam_ch,
  in_el_object_cam_user type of column el_object.el_object_cam_user,
  in_el_object_cam_pwd type of column el_object.el_object_cam_pwd,
  in_el_object_con_ip_b1 type of column el_object.el_object_con_ip_b1,
  in_el_object_con_ip_b2 type of column el_object.el_object_con_ip_b2,
  in_el_object_con_ip_b3 type of column el_object.el_object_con_ip_b3,
  in_el_object_con_ip_b4 type of column el_object.el_object_con_ip_b4,
  in_el_object_con_port type of column el_object.el_object_con_port,
  in_el_object_con_type type of column el_object.el_object_con_type,
  in_el_object_cam_model type of column el_object.el_object_cam_model,
  in_el_object_rec_type type of column el_object.el_object_rec_type,
  in_el_object_rec_time_before type of column el_object.el_object_rec_time_before,
  in_el_object_rec_time_after type of column el_object.el_object_rec_time_after)
as
begin
  update or insert into el_object (el_object_id, object_type_id, equipment_id, el_object_name, el_object_name_rcp, el_object_tcp_code, object_id, sector_id, obj_status_type_id, el_object_status_time, el_object_status_timper, equipment_code, object_subtype_id, el_object_del_fl, el_object_note, vpiu_ind_id, reg_num, zone_id, in_zone_id, out_zone_id, el_object_disabled, num_card_alesya, el_object_sample1, el_object_parent_id, el_object_cam_ip, el_object_cam_port, el_object_cam_ch, el_object_cam_user, el_object_cam_pwd, el_object_con_ip_b1, el_object_con_ip_b2, el_object_con_ip_b3, el_object_con_ip_b4, el_object_con_port, el_object_con_type, el_object_cam_model, el_object_rec_type, el_object_rec_time_before, el_object_rec_time_after)
    values (:in_el_object_id, :in_object_type_id, :in_equipment_id, :in_el_object_name, :in_el_object_name_rcp, :in_el_object_tcp_code, :in_object_id, :in_sector_id, :in_obj_status_type_id, :in_el_object_status_time, :in_el_object_status_timper, :in_equipment_code, :in_object_subtype_id, :in_el_object_del_fl, :in_el_object_note, :in_vpiu_ind_id, :in_reg_num, :in_zone_id, :in_in_zone_id, :in_out_zone_id, :in_el_object_disabled, :in_num_card_alesya, :in_el_object_sample1, :in_el_object_parent_id, :in_el_object_cam_ip, :in_el_object_cam_port, :in_el_object_cam_ch, :in_el_object_cam_user, :in_el_object_cam_pwd, :in_el_object_con_ip_b1, :in_el_object_con_ip_b2, :in_el_object_con_ip_b3, :in_el_object_con_ip_b4, :in_el_object_con_port, :in_el_object_con_type, :in_el_object_cam_model, :in_el_object_rec_type, :in_el_object_rec_time_before, :in_el_object_rec_time_after)
    matching (el_object_id);
end^

create procedure repl_set_zone_el_object (
  in_zone_el_object_id type of column zone_el_object.zone_el_object_id,
  in_zone_id type of column zone_el_object.zone_id,
  in_el_object_id type of column zone_el_object.el_object_id)
as
begin
  update or insert into zone_el_object (zone_el_object_id, zone_id, el_object_id)
    values (:in_zone_el_object_id, :in_zone_id, :in_el_object_id)
    matching (zone_el_object_id);
end^

create procedure repl_set_firm (
  in_firm_id type of column firm.firm_id,
  in_firm_name type of column firm.firm_name,
  in_firm_note type of column firm.firm_note,
  in_repl_for_update type of column firm.repl_for_update)
as
begin
  update or insert into firm (firm_id, firm_name, firm_note, repl_for_update)
    values (:in_firm_id, :in_firm_name, :in_firm_note, :in_repl_for_update)
    matching (firm_id);
end^

create procedure repl_set_division (
  in_division_id type of column division.division_id,
  in_firm_id type of column division.firm_id,
  in_division_name type of column division.division_name,
  in_division_note type of column division.division_note)
as
begin
  update or insert into division (division_id, firm_id, division_name, division_note)
    values (:in_division_id, :in_firm_id, :in_division_name, :in_division_note)
    matching (division_id);
end^

create procedure repl_set_dept (
  in_dept_id type of column dept.dept_id,
  in_firm_id type of column dept.firm_id,
  in_dept_name type of column dept.dept_name,
  in_dept_note type of column dept.dept_note,
  in_division_id type of column dept.division_id)
as
begin
  update or insert into dept (dept_id, firm_id, dept_name, dept_note, division_id)
    values (:in_dept_id, :in_firm_id, :in_dept_name, :in_dept_note, :in_division_id)
    matching (dept_id);
end^

create procedure repl_set_post (
  in_post_id type of column post.post_id,
  in_dept_id type of column post.dept_id,
  in_post_name type of column post.post_name,
  in_post_note type of column post.post_note)
as
begin
  update or insert into post (post_id, dept_id, post_name, post_note)
    values (:in_post_id, :in_dept_id, :in_post_name, :in_post_note)
    matching (post_id);
end^

create procedure repl_set_person (
  in_person_id type of column person.person_id,
  in_post_id type of column person.post_id,
  in_dept_id type of column person.dept_id,
  in_firm_id type of column person.firm_id,
  in_person_fname type of column person.person_fname,
  in_person_sname type of column person.person_sname,
  in_person_surname type of column person.person_surname,
  in_person_sex type of column person.person_sex,
  in_person_tabnum type of column person.person_tabnum,
  in_person_date_add type of column person.person_date_add,
  in_person_date_edit type of column person.person_date_edit,
  in_person_doc_descr type of column person.person_doc_descr,
  in_person_doc_num type of column person.person_doc_num,
  in_person_doc_date type of column person.person_doc_date,
  in_person_doc_by type of column person.person_doc_by,
  in_person_doc_note type of column person.person_doc_note,
  in_person_addr_city type of column person.person_addr_city,
  in_person_addr_street type of column person.person_addr_street,
  in_person_addr_house type of column person.person_addr_house,
  in_person_addr_flat type of column person.person_addr_flat,
  in_person_addr_note type of column person.person_addr_note,
  in_person_wphone type of column person.person_wphone,
  in_person_hphone type of column person.person_hphone,
  in_person_cphone type of column person.person_cphone,
  in_person_birth type of column person.person_birth,
  in_person_addr_country type of column person.person_addr_country,
  in_person_addr_state type of column person.person_addr_state,
  in_person_note type of column person.person_note,
  in_person_del_flag type of column person.person_del_flag,
  in_person_photo type of column person.person_photo,
  in_division_id type of column person.division_id,
  in_person_real_photo type of column person.person_real_photo)
as
begin
  update or insert into person (person_id, post_id, dept_id, firm_id, person_fname, person_sname, person_surname, person_sex, person_tabnum, person_date_add, person_date_edit, person_doc_descr, person_doc_num, person_doc_date, person_doc_by, person_doc_note, person_addr_city, person_addr_street, person_addr_house, person_addr_flat, person_addr_note, person_wphone, person_hphone, person_cphone, person_birth, person_addr_country, person_addr_state, person_note, person_del_flag, person_photo, division_id, person_real_photo)
    values (:in_person_id, :in_post_id, :in_dept_id, :in_firm_id, :in_person_fname, :in_person_sname, :in_person_surname, :in_person_sex, :in_person_tabnum, :in_person_date_add, :in_person_date_edit, :in_person_doc_descr, :in_person_doc_num, :in_person_doc_date, :in_person_doc_by, :in_person_doc_note, :in_person_addr_city, :in_person_addr_street, :in_person_addr_house, :in_person_addr_flat, :in_person_addr_note, :in_person_wphone, :in_person_hphone, :in_person_cphone, :in_person_birth, :in_person_addr_country, :in_person_addr_state, :in_person_note, :in_person_del_flag, :in_person_photo, :in_division_id, :in_person_real_photo)
    matching (person_id);
end^

create procedure repl_set_keys (
  in_keys_id type of column keys.keys_id,
  in_keys_bid type of column keys.keys_bid,
  in_keys_ispin type of column keys.keys_ispin,
  in_keys_key_num type of column keys.keys_key_num,
  in_el_object_id type of column keys.el_object_id,
  in_keys_nm type of column keys.keys_nm,
  in_keys_password type of column keys.keys_password,
  in_keys_code_version type of column keys.keys_code_version,
  in_keys_code_family type of column keys.keys_code_family,
  in_keys_del_fl type of column keys.keys_del_fl)
as
begin
  update or insert into keys (keys_id, keys_bid, keys_ispin, keys_key_num, el_object_id, keys_nm, keys_password, keys_code_version, keys_code_family, keys_del_fl)
    values (:in_keys_id, :in_keys_bid, :in_keys_ispin, :in_keys_key_num, :in_el_object_id, :in_keys_nm, :in_keys_password, :in_keys_code_version, :in_keys_code_family, :in_keys_del_fl)
    matching (keys_id);
end^

create procedure repl_set_shablon (
  in_shablon_id type of column shablon.shablon_id,
  in_shablon_nm type of column shablon.shablon_nm,
  in_shablon_note type of column shablon.shablon_note,
  in_subsystem_id type of column shablon.subsystem_id,
  in_keys_user_type_id type of column shablon.keys_user_type_id,
  in_keys_category_id type of column shablon.keys_category_id,
  in_keys_sys_type_id type of column shablon.keys_sys_type_id,
  in_shablon_date_beg type of column shablon.shablon_date_beg,
  in_shablon_date_end type of column shablon.shablon_date_end,
  in_shablon_reason type of column shablon.shablon_reason,
  in_shablon_hand_input type of column shablon.shablon_hand_input,
  in_shablon_visible type of column shablon.shablon_visible)
as
begin
  update or insert into shablon (shablon_id, shablon_nm, shablon_note, subsystem_id, keys_user_type_id, keys_category_id, keys_sys_type_id, shablon_date_beg, shablon_date_end, shablon_reason, shablon_hand_input, shablon_visible)
    values (:in_shablon_id, :in_shablon_nm, :in_shablon_note, :in_subsystem_id, :in_keys_user_type_id, :in_keys_category_id, :in_keys_sys_type_id, :in_shablon_date_beg, :in_shablon_date_end, :in_shablon_reason, :in_shablon_hand_input, :in_shablon_visible)
    matching (shablon_id);
end^

create procedure repl_set_person_keys (
  in_person_keys_id type of column person_keys.person_keys_id,
  in_person_id type of column person_keys.person_id,
  in_keys_id type of column person_keys.keys_id,
  in_shablon_id type of column person_keys.shablon_id,
  in_keys_sys_type_id type of column person_keys.keys_sys_type_id,
  in_keys_user_type_id type of column person_keys.keys_user_type_id,
  in_keys_category_id type of column person_keys.keys_category_id,
  in_person_keys_beg type of column person_keys.person_keys_beg,
  in_person_keys_end type of column person_keys.person_keys_end,
  in_person_keys_reason type of column person_keys.person_keys_reason,
  in_person_keys_note type of column person_keys.person_keys_note,
  in_person_keys_date_add type of column person_keys.person_keys_date_add,
  in_person_keys_date_edit type of column person_keys.person_keys_date_edit,
  in_person_keys_holiday_fl type of column person_keys.person_keys_holiday_fl,
  in_person_keys_alarm_fl type of column person_keys.person_keys_alarm_fl,
  in_person_keys_mark_fl type of column person_keys.person_keys_mark_fl,
  in_person_keys_mask_fl type of column person_keys.person_keys_mask_fl)
as
begin
  update or insert into person_keys (person_keys_id, person_id, keys_id, shablon_id, keys_sys_type_id, keys_user_type_id, keys_category_id, person_keys_beg, person_keys_end, person_keys_reason, person_keys_note, person_keys_date_add, person_keys_date_edit, person_keys_holiday_fl, person_keys_alarm_fl, person_keys_mark_fl, person_keys_mask_fl)
    values (:in_person_keys_id, :in_person_id, :in_keys_id, :in_shablon_id, :in_keys_sys_type_id, :in_keys_user_type_id, :in_keys_category_id, :in_person_keys_beg, :in_person_keys_end, :in_person_keys_reason, :in_person_keys_note, :in_person_keys_date_add, :in_person_keys_date_edit, :in_person_keys_holiday_fl, :in_person_keys_alarm_fl, :in_person_keys_mark_fl, :in_person_keys_mask_fl)
    matching (person_keys_id);
end^

create procedure repl_set_access_level (
  in_access_level_id type of column access_level.access_level_id,
  in_access_level_nm type of column access_level.access_level_nm,
  in_access_level_note type of column access_level.access_level_note)
as
begin
  update or insert into access_level (access_level_id, access_level_nm, access_level_note)
    values (:in_access_level_id, :in_access_level_nm, :in_access_level_note)
    matching (access_level_id);
end^

create procedure repl_set_access_level_zone (
  in_access_level_zone_id type of column access_level_zone.access_level_zone_id,
  in_access_level_id type of column access_level_zone.access_level_id,
  in_access_type_id type of column access_level_zone.access_type_id,
  in_zone_id type of column access_level_zone.zone_id,
  in_el_object_id type of column access_level_zone.el_object_id)
as
begin
  update or insert into access_level_zone (access_level_zone_id, access_level_id, access_type_id, zone_id, el_object_id)
    values (:in_access_level_zone_id, :in_access_level_id, :in_access_type_id, :in_zone_id, :in_el_object_id)
    matching (access_level_zone_id);
end^

create procedure repl_set_schedule (
  in_schedule_id type of column schedule.schedule_id,
  in_schedule_num type of column schedule.schedule_num,
  in_schedule_name type of column schedule.schedule_name,
  in_shedule_note type of column schedule.shedule_note,
  in_schedule_body_begin type of column schedule.schedule_body_begin,
  in_schedule_body_months type of column schedule.schedule_body_months,
  in_schedule_cycle type of column schedule.schedule_cycle,
  in_schedule_cycle_begin type of column schedule.schedule_cycle_begin,
  in_schedule_cycle_days type of column schedule.schedule_cycle_days,
  in_schedule_cycle_beginweek type of column schedule.schedule_cycle_beginweek)
as
begin
  update or insert into schedule (schedule_id, schedule_num, schedule_name, shedule_note, schedule_body_begin, schedule_body_months, schedule_cycle, schedule_cycle_begin, schedule_cycle_days, schedule_cycle_beginweek)
    values (:in_schedule_id, :in_schedule_num, :in_schedule_name, :in_shedule_note, :in_schedule_body_begin, :in_schedule_body_months, :in_schedule_cycle, :in_schedule_cycle_begin, :in_schedule_cycle_days, :in_schedule_cycle_beginweek)
    matching (schedule_id);
end^

create procedure repl_set_vt_schedule_intervals (
  in_schedule_intervals_id type of column vt_schedule_intervals.schedule_intervals_id,
  in_schedule_int_1 type of column vt_schedule_intervals.schedule_int_1,
  in_schedule_int_2 type of column vt_schedule_intervals.schedule_int_2,
  in_schedule_int_3 type of column vt_schedule_intervals.schedule_int_3,
  in_schedule_int_4 type of column vt_schedule_intervals.schedule_int_4,
  in_schedule_int_5 type of column vt_schedule_intervals.schedule_int_5,
  in_schedule_int_6 type of column vt_schedule_intervals.schedule_int_6,
  in_schedule_int_7 type of column vt_schedule_intervals.schedule_int_7,
  in_schedule_int_8 type of column vt_schedule_intervals.schedule_int_8,
  in_schedule_int_9 type of column vt_schedule_intervals.schedule_int_9,
  in_schedule_int_10 type of column vt_schedule_intervals.schedule_int_10,
  in_schedule_int_11 type of column vt_schedule_intervals.schedule_int_11,
  in_schedule_int_12 type of column vt_schedule_intervals.schedule_int_12)
as
begin
  update or insert into vt_schedule_intervals (schedule_intervals_id, schedule_int_1, schedule_int_2, schedule_int_3, schedule_int_4, schedule_int_5, schedule_int_6, schedule_int_7, schedule_int_8, schedule_int_9, schedule_int_10, schedule_int_11, schedule_int_12)
    values (:in_schedule_intervals_id, :in_schedule_int_1, :in_schedule_int_2, :in_schedule_int_3, :in_schedule_int_4, :in_schedule_int_5, :in_schedule_int_6, :in_schedule_int_7, :in_schedule_int_8, :in_schedule_int_9, :in_schedule_int_10, :in_schedule_int_11, :in_schedule_int_12)
    matching (schedule_intervals_id);
end^

create procedure repl_set_vt_schedule_body (
  in_schedule_body_id type of column vt_schedule_body.schedule_body_id,
  in_schedule_id type of column vt_schedule_body.schedule_id,
  in_schedule_body_date type of column vt_schedule_body.schedule_body_date,
  in_schedule_body_holiday type of column vt_schedule_body.schedule_body_holiday,
  in_schedule_intervals_id type of column vt_schedule_body.schedule_intervals_id)
as
begin
  update or insert into vt_schedule_body (schedule_body_id, schedule_id, schedule_body_date, schedule_body_holiday, schedule_intervals_id)
    values (:in_schedule_body_id, :in_schedule_id, :in_schedule_body_date, :in_schedule_body_holiday, :in_schedule_intervals_id)
    matching (schedule_body_id);
end^

create procedure repl_set_vt_schedule_cycle (
  in_schedule_cycle_id type of column vt_schedule_cycle.schedule_cycle_id,
  in_schedule_id type of column vt_schedule_cycle.schedule_id,
  in_schedule_cycle_day type of column vt_schedule_cycle.schedule_cycle_day,
  in_schedule_intervals_id type of column vt_schedule_cycle.schedule_intervals_id)
as
begin
  update or insert into vt_schedule_cycle (schedule_cycle_id, schedule_id, schedule_cycle_day, schedule_intervals_id)
    values (:in_schedule_cycle_id, :in_schedule_id, :in_schedule_cycle_day, :in_schedule_intervals_id)
    matching (schedule_cycle_id);
end^

create procedure repl_set_shablon_zone (
  in_shablon_zone_id type of column shablon_zone.shablon_zone_id,
  in_shablon_id type of column shablon_zone.shablon_id,
  in_zone_id type of column shablon_zone.zone_id,
  in_schedule_id type of column shablon_zone.schedule_id,
  in_shablon_zone_from type of column shablon_zone.shablon_zone_from,
  in_shablon_zone_to type of column shablon_zone.shablon_zone_to,
  in_shablon_zone_days type of column shablon_zone.shablon_zone_days,
  in_access_condition_id type of column shablon_zone.access_condition_id,
  in_access_level_id type of column shablon_zone.access_level_id,
  in_number_key type of column shablon_zone.number_key)
as
begin
  update or insert into shablon_zone (shablon_zone_id, shablon_id, zone_id, schedule_id, shablon_zone_from, shablon_zone_to, shablon_zone_days, access_condition_id, access_level_id, number_key)
    values (:in_shablon_zone_id, :in_shablon_id, :in_zone_id, :in_schedule_id, :in_shablon_zone_from, :in_shablon_zone_to, :in_shablon_zone_days, :in_access_condition_id, :in_access_level_id, :in_number_key)
    matching (shablon_zone_id);
end^

create procedure repl_set_local_elog (
  in_local_elog_id type of column local_elog.local_elog_id,
  in_object_id type of column local_elog.object_id,
  in_sector_id type of column local_elog.sector_id,
  in_zone_id type of column local_elog.zone_id,
  in_el_object_id type of column local_elog.el_object_id,
  in_elog_type_id type of column local_elog.elog_type_id,
  in_elog_insert_time type of column local_elog.elog_insert_time,
  in_elog_send_time type of column local_elog.elog_send_time,
  in_elog_secv_time type of column local_elog.elog_secv_time,
  in_elog_oper_time type of column local_elog.elog_oper_time,
  in_elog_work_time type of column local_elog.elog_work_time,
  in_elog_do_time1 type of column local_elog.elog_do_time1,
  in_elog_do_time2 type of column local_elog.elog_do_time2,
  in_elog_do_time3 type of column local_elog.elog_do_time3,
  in_elog_do_time4 type of column local_elog.elog_do_time4,
  in_elog_do_time5 type of column local_elog.elog_do_time5,
  in_elog_note type of column local_elog.elog_note,
  in_elog_oper_check type of column local_elog.elog_oper_check,
  in_elog_bid type of column local_elog.elog_bid,
  in_elog_image type of column local_elog.elog_image,
  in_elog_alarm_video_path type of column local_elog.elog_alarm_video_path,
  in_person_id type of column local_elog.person_id,
  in_keys_id type of column local_elog.keys_id)
as
begin
  update or insert into local_elog (local_elog_id, object_id, sector_id, zone_id, el_object_id, elog_type_id, elog_insert_time, elog_send_time, elog_secv_time, elog_oper_time, elog_work_time, elog_do_time1, elog_do_time2, elog_do_time3, elog_do_time4, elog_do_time5, elog_note, elog_oper_check, elog_bid, elog_image, elog_alarm_video_path, person_id, keys_id)
    values (:in_local_elog_id, :in_object_id, :in_sector_id, :in_zone_id, :in_el_object_id, :in_elog_type_id, :in_elog_insert_time, :in_elog_send_time, :in_elog_secv_time, :in_elog_oper_time, :in_elog_work_time, :in_elog_do_time1, :in_elog_do_time2, :in_elog_do_time3, :in_elog_do_time4, :in_elog_do_time5, :in_elog_note, :in_elog_oper_check, :in_elog_bid, :in_elog_image, :in_elog_alarm_video_path, :in_person_id, :in_keys_id)
    matching (local_elog_id);
end^

create procedure repl_upd_status_zone (in_zone_id type of column zone.zone_id, in_obj_status_type_id type of column zone.obj_status_type_id)
as
begin
  update zone set obj_status_type_id = :in_obj_status_type_id where zone_id = :in_zone_id;
end^

create procedure repl_upd_status_el_object (in_el_object_id type of column el_object.el_object_id, in_obj_status_type_id type of column el_object.obj_status_type_id)
as
begin
  update el_object set obj_status_type_id = :in_obj_status_type_id where el_object_id = :in_el_object_id;
end^

set term ; ^
