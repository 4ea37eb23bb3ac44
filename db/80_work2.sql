-- Рабочий стол: новости, журнал событий, отчеты на проверку, календарь бухгалтера (status 0 - не выполнена)
create table ws_events_log (link serial primary key, event_date timestamp default now(), login text default current_user, event text not null);
create table ws_report_checks (link_saved_form int references saved_forms, link_user int references users, send_date timestamp default now());
create table ws_planning_tasks (link serial primary key, name text not null, link_user int references users, due_date timestamp not null, status int not null default 0);
