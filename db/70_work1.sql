-- Исключения веб-клиента, шаблоны пользователей, справочники-сущности (запрос списка).
create table exceptions (
    link serial primary key,
    subject text,
    description text,
    create_date timestamp not null default now()
);

create table user_templates (
    link serial primary key,
    link_user int not null references users on delete cascade,
    name text not null
);

create table entities (name text primary key, query text not null);
insert into entities values
('ID_DICTIONARY_POOL_USERS', 'select link, login, name, post from users order by link'),
('SVOD_USER_TEMPLATE_LIST', 'select t.link, t.name from user_templates t join users u on u.link = t.link_user where u.login = current_user order by t.link');
