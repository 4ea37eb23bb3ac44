-- Клиентский обмен: лист Excel, статистика, прием данных HEAT.

-- Отчет формы организации за период (последняя версия), создается при отсутствии
create function client_saved_form(p_form int, p_org int, p_type int, p_number int, p_year int) returns int language plpgsql as $$
declare r int;
begin
    select link into r from saved_forms where link_form = p_form and link_organization = p_org
        and period_type = p_type and period_number = p_number and year = p_year order by version desc limit 1;
    if r is null then
        insert into saved_forms (link_form, link_organization, period_type, period_number, year, link_user, src_description)
        values (p_form, p_org, p_type, p_number, p_year, (select link from users where login = current_user), 'Клиент Excel')
        returning link into r;
    end if;
    return r;
end $$;

-- Статистика клиентов (сервис Update)
create table client_statistics (
    link serial primary key,
    login text not null default current_user,
    create_date timestamp not null default now(),
    data text
);

-- Процедуры приема данных HEAT: имя - функция БД (text -> text)
create table heat_procedures (
    name text primary key,
    function_name text not null
);

create table heat_data (
    link serial primary key,
    login text not null default current_user,
    create_date timestamp not null default now(),
    parameters text
);

create function heat_save_data(p text) returns text language sql as $$
    insert into heat_data (parameters) values (p) returning 'Данные приняты: ' || link;
$$;

insert into heat_procedures values ('SaveData', 'heat_save_data');
