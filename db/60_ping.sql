-- Проверки сеанса (пинг): новости, расписания, принудительный выход, тайминги отчетов, отчеты на проверку, календарь.

-- Новости: link_user null - всем; оперативные открываются сами
create table news (link serial primary key, title text not null, body text, link_user int references users on delete cascade,
    is_operative boolean not null default false, create_date timestamp not null default now());
create table news_read (link_news int references news on delete cascade, link_user int references users on delete cascade,
    primary key (link_news, link_user));

-- Расписание работы: вне всех интервалов сеанс завершается
create table user_schedules (link_user int not null references users on delete cascade, time_begin time not null, time_end time not null);

-- Принудительный выход, назначенный оператором
create table forced_logouts (login text primary key, reason text not null);

-- Атрибуты отчетов, примечания отчетов
create table attributes (link serial primary key, code text not null unique, name text not null, default_value text);
create table saved_form_attributes (link_saved_form int references saved_forms on delete cascade, link_attribute int references attributes,
    value text, primary key (link_saved_form, link_attribute));
create table saved_form_notes (link serial primary key, link_saved_form int not null references saved_forms on delete cascade,
    note_type int not null, note text, link_user int references users on delete set null, create_date timestamp not null default now());

-- Группы автозаполнения: значения ячеек форм
create table autofill_groups (link serial primary key, name text not null);
create table autofill_rules (link_group int not null references autofill_groups on delete cascade, link_form int not null references forms,
    row_code text not null, column_code text not null, value text);

-- Тайминги: плановые отчеты исполнителя, создаваемые с даты date_begin
create table timings (link serial primary key, name text not null, link_user int not null references users on delete cascade,
    create_saved_forms boolean not null default false, link_group int references autofill_groups);
create table timing_forms (link serial primary key, link_timing int not null references timings on delete cascade,
    link_form int not null references forms, link_organization int not null references organizations, link_budget int not null references budgets,
    period_type smallint not null, period_number int not null, year int not null, date_begin date not null default current_date);
create table timing_form_attributes (link_timing_form int not null references timing_forms on delete cascade,
    link_attribute int not null references attributes, value text);

-- Отчеты, направленные пользователю на проверку
create table reports_for_check (link_saved_form int references saved_forms on delete cascade, link_user int references users on delete cascade,
    primary key (link_saved_form, link_user));

-- Задачи календаря бухгалтера: link_user null - всем; status 0 - не выполнена, 1 - выполнена
create table planning_tasks (link serial primary key, name text not null, link_user int references users on delete cascade,
    date date not null, status int not null default 0);
