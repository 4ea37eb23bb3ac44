-- Проверки сеанса (пинг); отчеты на проверку и календарь бухгалтера - ws_report_checks, ws_planning_tasks (80_work2.sql)
create table news (link serial primary key, link_user int not null references users on delete cascade, title text not null,
    is_operative boolean not null default false, is_read boolean not null default false);
-- Расписание работы: вне всех интервалов сеанс завершается
create table user_schedules (link_user int references users on delete cascade, time_begin time not null, time_end time not null);
-- Принудительный выход по решению оператора
create table forced_logouts (login text primary key, reason text not null);
create table attributes (link serial primary key, name text not null, default_value text);
create table saved_form_attributes (link_saved_form int references saved_forms on delete cascade, link_attribute int references attributes, value text);
create table saved_form_notes (link_saved_form int references saved_forms on delete cascade, note_type int, note text, link_user int);
-- Группы автозаполнения: значения ячеек форм
create table autofill_rules (link_group int not null, link_form int references forms, row_code text, column_code text, value text);
-- Тайминги: отчеты исполнителя, создаваемые с даты date_begin; create_saved_forms 1 - создавать при входе
create table timings (link serial primary key, name text not null, link_user int references users on delete cascade,
    link_form int references forms, link_organization int references organizations, link_budget int references budgets,
    period_type int, period_number int, year int, link_group int, create_saved_forms int default 0, date_begin date not null default current_date);
create table timing_attributes (link_timing int references timings on delete cascade, link_attribute int references attributes, value text);
