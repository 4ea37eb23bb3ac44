-- БД шлюза СМЭВ СУР (MariaDB): загружается в базу web.config SURDatabase
create table sur_settings (
  gate_connection_string varchar(500) not null default '',
  step1_answer_template text not null,
  step3_answer_template text not null,
  step4_answer_template text not null,
  step6_answer_template text not null
);

insert into sur_settings values ('CharacterSet=utf8mb4',
  '<RPNSUR:PutFTSVEDInformationResponse xmlns:RPNSUR="urn:rpnsur"><RPNSUR:MessageID>[INSERT_MESSAGE_ID]</RPNSUR:MessageID>[INSERT_CONTENT]</RPNSUR:PutFTSVEDInformationResponse>',
  '<RPNSUR:PutFTSFactInformationResponse xmlns:RPNSUR="urn:rpnsur"><RPNSUR:MessageID>[INSERT_MESSAGE_ID]</RPNSUR:MessageID>[INSERT_CONTENT]</RPNSUR:PutFTSFactInformationResponse>',
  '<RPNSUR:PutRPNSanitaryControlResponse xmlns:RPNSUR="urn:rpnsur"><RPNSUR:MessageID>[INSERT_MESSAGE_ID]</RPNSUR:MessageID>[INSERT_CONTENT]</RPNSUR:PutRPNSanitaryControlResponse>',
  '<RPNSUR:PutFTSFinalDecisionResponse xmlns:RPNSUR="urn:rpnsur"><RPNSUR:MessageID>[INSERT_MESSAGE_ID]</RPNSUR:MessageID>[INSERT_CONTENT]</RPNSUR:PutFTSFinalDecisionResponse>');

-- шлюз: запрос (base64) и ответ для отправки (resp_type Response или Reject)
create table smev_skk_xchange_gate (
  link serial,
  req_message_id varchar(100) not null unique,
  req_function varchar(100) not null,
  req_base64_xml longtext not null,
  req_date datetime not null default current_timestamp,
  resp_message_id varchar(100),
  resp_type varchar(20),
  resp_xml longtext,
  resp_link int,
  resp_date datetime
);

-- содержимое запросов функций
create table sur_ved_information (
  link serial, gate_message_id varchar(100), message_id varchar(100) not null, request_xml longtext not null,
  reg_number varchar(50), tnved_code varchar(10), country_code varchar(3), declarant varchar(500)
);

create table sur_fact_information (
  link serial, gate_message_id varchar(100), message_id varchar(100) not null, request_xml longtext not null,
  reg_number varchar(50), checkpoint_code varchar(20), arrival_date date
);

create table sur_sanitary_control (
  link serial, gate_message_id varchar(100), message_id varchar(100) not null, request_xml longtext not null,
  reg_number varchar(50), control_result varchar(500), control_date date
);

create table sur_final_decision (
  link serial, gate_message_id varchar(100), message_id varchar(100) not null, request_xml longtext not null,
  reg_number varchar(50), decision_code varchar(20), decision_date date
);
