-- Контрольные соотношения форм: ячейка (row_code, column_code) равна сумме ячеек terms ("строка:графа")
create table control_ratios (
    link serial primary key,
    link_form int not null references forms on delete cascade,
    name text not null,
    row_code text not null,
    column_code text not null,
    terms text[] not null
);
insert into control_ratios (link_form, name, row_code, column_code, terms)
select link, 'Итого', '030', '1', '{010:1,020:1}' from forms where code = 'F001';
