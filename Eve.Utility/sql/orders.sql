-- Market order table that OrderList.Save fills through the caller's data adapter.
CREATE TABLE marketOrders (OrderID INT PRIMARY KEY, duration INT, issued VARCHAR(32), minVolume INT, price DECIMAL(20,2), `range` INT, regionID INT, volEntered INT, volRemaining DECIMAL(20,2), bid VARCHAR(8), solarSystemID INT, stationID INT, typeID INT)
