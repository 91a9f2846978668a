-- Seed rows: the administrator, departments with their figures, categories, one department account,
-- one mobile user and a few complaints.
INSERT INTO Admin (passowrd, name, email, secondary_email, phone, photo, houseNo, street, city) VALUES ('admin123', 'Site Admin', 'admin@cts.example', 'admin.backup@cts.example', '0300-0000000', NULL, '1', 'Main Street', 'Lahore');
INSERT INTO Dep (name, Count, SolvedCom) VALUES ('Water', 12, 7), ('Electricity', 9, 4), ('Roads', 5, 5);
INSERT INTO Category (name, dep_id) VALUES ('Water leakage', 1), ('Power outage', 2), ('Potholes', 3);
INSERT INTO Department (password, name, email, secondary_email, phone, photo, place, city) VALUES ('12345', 'Water', 'water@cts.example', 'water.backup@cts.example', '0300-1111111', NULL, 'Mall Road', 'Lahore');
INSERT INTO Mobile_User (name, email, password, phone) VALUES ('Ali Raza', 'ali@cts.example', 'secret12', '0300-2222222');
INSERT INTO Complaint (subject, detail, status, date, time, u_id, d_id, cat_id, lat, longitude) VALUES
 ('Burst water pipe', 'Water running down Canal Road since morning', 'Pending', '01.12.2026', '9:00:00 AM', 1, 1, 1, 31.5204, 74.3587),
 ('Street lights off', 'No power on the lights of Jail Road at night', 'Pending', '02.12.2026', '8:30:00 PM', 1, 2, 2, 31.5497, 74.3436),
 ('Deep pothole', 'A deep pothole near the Liberty roundabout', 'Solved', '03.12.2026', '11:15:00 AM', 1, 3, 3, 31.5102, 74.3441);
