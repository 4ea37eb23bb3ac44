-- Выгрузка и ВИП.Бюджет. Дополнительные БД комплекса (SvodDataSourcesMap: под тем же логином)
create table data_sources (link serial primary key, server text not null, database_name text not null);

-- Пользователь: логин в группе svod_users и строка users (вызывает служебный логин с CREATEROLE)
create function svod_user_create(p_login text, p_password text, p_note text, p_name text, p_post text, p_email text, p_phone text)
returns void language plpgsql as $$
begin
    execute format('create role %I login password %L in role svod_users', p_login, p_password);
    insert into users (login, note, name, post, email, phone) values (p_login, p_note, p_name, p_post, p_email, p_phone);
end $$;

create function svod_user_delete(p_login text) returns void language plpgsql as $$
begin
    delete from users where login = p_login;
    if not found then
        raise exception 'Пользователь % не найден', p_login;
    end if;
    execute format('drop role %I', p_login);
end $$;
