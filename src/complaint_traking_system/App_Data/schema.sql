-- Schema of the complaint tracking database: one table per entity of CTSEntities4.
CREATE TABLE Admin (admin_id INTEGER PRIMARY KEY AUTOINCREMENT, passowrd TEXT, name TEXT, email TEXT, secondary_email TEXT, phone TEXT, photo TEXT, houseNo TEXT, street TEXT, city TEXT);
CREATE TABLE Dep (d_id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, Count INTEGER, SolvedCom INTEGER);
CREATE TABLE Category (cat_id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, dep_id INTEGER);
CREATE TABLE Department (dep_id INTEGER PRIMARY KEY AUTOINCREMENT, password TEXT, name TEXT, email TEXT, secondary_email TEXT, phone TEXT, photo TEXT, place TEXT, city TEXT);
CREATE TABLE User (user_id INTEGER PRIMARY KEY AUTOINCREMENT, password TEXT, name TEXT, email TEXT, secondary_email TEXT, phone_ TEXT, photo TEXT, confirmPass TEXT);
CREATE TABLE Mobile_User (u_id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, email TEXT, password TEXT, phone TEXT);
CREATE TABLE Complaint (complaint_id INTEGER PRIMARY KEY AUTOINCREMENT, subject TEXT, detail TEXT, status TEXT, date TEXT, time TEXT, u_id INTEGER, d_id INTEGER, cat_id INTEGER, lat DECIMAL NOT NULL DEFAULT 0, longitude DECIMAL NOT NULL DEFAULT 0);
CREATE TABLE Map (map_id INTEGER PRIMARY KEY AUTOINCREMENT, map1 TEXT, complaint_id INTEGER);
CREATE TABLE Comment (comment_id INTEGER PRIMARY KEY AUTOINCREMENT, text TEXT, date TEXT, time TEXT, complaint_id INTEGER, user_id INTEGER, admin_id INTEGER, dep_id INTEGER);
CREATE TABLE Notification (noti_id INTEGER PRIMARY KEY AUTOINCREMENT, type TEXT, time TEXT, date TEXT, complaint_id INTEGER, user_id INTEGER, admin_id INTEGER, dep_id INTEGER, text TEXT);
CREATE TABLE Request (request_id INTEGER PRIMARY KEY AUTOINCREMENT, type TEXT, dep_id INTEGER, name TEXT, email TEXT, secondary_email TEXT, phone TEXT, place TEXT, city TEXT, photo TEXT, status TEXT, date TEXT, time TEXT);
