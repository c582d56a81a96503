-- A data update whose second statement fails.
INSERT INTO mapRegions (regionID, regionName) VALUES (10000001, 'First')
THIS IS NOT SQL
INSERT INTO mapRegions (regionID, regionName) VALUES (10000002, 'Second')
