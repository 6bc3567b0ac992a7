INSERT INTO Users VALUES ('u1', 'Ann', 'Lee', 'ann@example.org', 2, 3, 25.5), ('u2', 'Bo', 'Ng', 'bo@example.org', 0, 0, 0);
INSERT INTO Rulesets VALUES
 (7, 'u1', '2026-01-02 03:04:05', 'US', 0, 'SBC', 'Austin', 'TX', '512', 555, 0, 1, 'Rule7', 1, 1, 0, 1, 1, 0, 0, 0, '9', '', '', '', '', 'ann@example.org'),
 (8, 'u1', '2026-02-03 04:05:06', 'GB', 1, 'Gateway', 'London', 'LND', '20', 0, 0, 0, '', 0, 0, 0, 0, 0, 0, 0, 0, '', '', '', '', '', ''),
 (9, 'u2', '2026-03-04 05:06:07', 'GB', 1, 'SBC', 'Leeds', '', '113', 0, 0, 0, '', 0, 0, 0, 0, 0, 0, 0, 0, '', '', '', '', '', '');
INSERT INTO DialRules VALUES ('US', '1', 'United States', 1, '1', '10', '0', 'en', 1), ('GB', '44', 'United Kingdom', 0, '0', '9', '00', 'en', 1), ('FR', '33', 'France', 0, '0', '9', '00', 'fr', 0);
INSERT INTO Languages VALUES ('en'), ('fr');
INSERT INTO AreaCodes VALUES (1, 'GB', '20', 'London'), (2, 'GB', '113', 'Leeds'), (3, 'GB', '114', 'Sheffield &amp; Rotherham');
INSERT INTO NANPA_Prefix VALUES ('512555', 'Austin', 'TX');
INSERT INTO PremiumNumbers VALUES ('GB', '09', '0999'), ('GB', '118', '1189');
INSERT INTO Extensions VALUES (7, 'Sales', '5125550100', 0, '51255501', 100, 199, 3, 0), (7, 'Lobby & Hall', '5125550200', 1, '', 200, 200, 3, 1);
