/* Schema of the suite's main database (the programs' dbPath). */

/* 012_UDB: the version that the update scripts raise. */
create table db_updates (
  db_updates_ver integer not null
);
insert into db_updates (db_updates_ver) values (2000);

/* 013_ELDEVO: control panels (VPIU) with their lamps, system lamps, lamp states by object status and buttons. */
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
alter table el_object add vpiu_ind_id bigint;
alter table zone add vpiu_ind_id bigint;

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
    insert into vpiu_sys_ind (vpiu_sys_ind_id, vpiu_id, vpiu_sys_ind_nm, vpiu_sys_ind_num, ind) values (gen_id(new_pkey, 1), :out_id, 'Системный индикатор ' || :i, :i, 0);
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
