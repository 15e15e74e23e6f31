/* Schema of the suite's main database (the programs' dbPath). */

/* 012_UDB: the version that the update scripts raise. */
create table db_updates (
  db_updates_ver integer not null
);
insert into db_updates (db_updates_ver) values (2000);

/* 011_GalvaTec: core tables of the main database (elements, zones, types, statuses, journal, users)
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

/* message journal row of a program (011 passes type and text; 009 also the node id) */
create procedure add_elogjournal_valnotra (inelog_type_numcode integer, in_message varchar(1024), in_node_id varchar(100) = null)
as
declare variable v_num bigint;
begin
  v_num = gen_id(gen_local_elog, 1);
  insert into local_elog (local_elog_id, local_elog_num, elog_insert_time, elog_send_time, elog_type_id, elog_note)
  values (:v_num, :v_num, current_timestamp, current_timestamp,
    (select first 1 elog_type_id from elog_type where elog_type_numcode = :inelog_type_numcode),
    coalesce(:in_node_id || ': ', '') || :in_message);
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

/* 009_VALNOTRA: what the script editor and runner read beyond the core tables (the address columns of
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
