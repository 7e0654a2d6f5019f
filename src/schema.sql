CREATE TABLE [bad] (id INTEGER PRIMARY KEY AUTOINCREMENT, phone TEXT);
CREATE TABLE [phone] (id INTEGER PRIMARY KEY AUTOINCREMENT, t TEXT, phone TEXT, name TEXT, add_time TEXT, user_id INTEGER, phone_time INTEGER, msg TEXT);
CREATE TABLE [sms] (id INTEGER PRIMARY KEY AUTOINCREMENT, phone TEXT, msg TEXT, add_time TEXT, result TEXT);
CREATE TABLE [sms_tpl] (id INTEGER PRIMARY KEY AUTOINCREMENT, msg TEXT, is_used INTEGER DEFAULT 1);
CREATE TABLE [user] (id INTEGER PRIMARY KEY AUTOINCREMENT, username TEXT, phone TEXT, phone2 TEXT, phone3 TEXT, phone4 TEXT, phone5 TEXT, companyname TEXT, qq TEXT, email TEXT, bz TEXT, group_id INTEGER, add_time TEXT, is_delete INTEGER DEFAULT 0);
CREATE TABLE [user_group] (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, is_delete INTEGER DEFAULT 0);
CREATE TABLE [sys] (name TEXT, value TEXT);
INSERT INTO [sys] (name, value) VALUES ('sms_p', '7');
