-- Основная БД комплекса Свод (PostgreSQL): пользователи, настройки, формы, организации, бюджеты, отчеты.
-- Пользователи комплекса - логины PostgreSQL в группе svod_users; таблица users связывает логин с его LINK.
alter default privileges in schema public grant all on tables to svod_users;
alter default privileges in schema public grant all on sequences to svod_users;

create table users (
    link serial primary key,
    login text not null unique,
    name text,
    note text,
    post text,
    email text,
    phone text,
    is_admin boolean not null default false,
    database_type smallint not null default 0,      -- 1 - распределенная БД
    database_name text,                             -- БД пользователя при DistributedDB
    create_date timestamp not null default now()
);

-- Настройки: link_user null - общее значение, иначе значение пользователя
create table options (
    name text not null,
    link_user int references users on delete cascade,
    value text
);
create unique index options_name_user on options (name, coalesce(link_user, 0));

create table forms (
    link serial primary key,
    code text not null unique,
    name text not null,
    version int not null default 1,
    period_type smallint not null default 3         -- 1 год, 2 полугодие, 3 квартал, 4 месяц
);

create table organizations (
    link serial primary key,
    code text unique,
    name text not null,
    inn text,
    oktmo text
);

create table budgets (
    link serial primary key,
    code text unique,
    name text not null
);

create table saved_form_statuses (
    link int primary key,
    name text not null
);
insert into saved_form_statuses values (1, 'Черновик'), (2, 'На проверке'), (3, 'Принят');

-- Отчеты (сохраненные формы) и их ячейки
create table saved_forms (
    link serial primary key,
    link_form int not null references forms,
    link_organization int not null references organizations,
    link_budget int references budgets,
    period_type smallint not null,
    period_number int not null,
    year int not null,
    status int not null default 1 references saved_form_statuses,
    version int not null default 1,
    exchange_guid uuid,
    link_user int references users on delete set null,
    create_date timestamp not null default now(),
    src_description text,
    signatures text
);

create table saved_form_cells (
    link_saved_form int not null references saved_forms on delete cascade,
    row_code text not null,
    column_code text not null,
    value text,
    primary key (link_saved_form, row_code, column_code)
);

-- Справочники для первых отчетов (примеры README)
insert into forms (code, name, version, period_type) values ('F001', 'Баланс учреждения', 1, 3);
insert into organizations (code, name, inn, oktmo) values ('ORG1', 'ГБУ "Пример"', '7701000001', '45000000');
insert into budgets (code, name) values ('B1', 'Бюджет субъекта');
