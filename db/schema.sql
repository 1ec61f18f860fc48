-- OnlineCarRental admin site: database, user, tables and one admin account.
-- Load with: mysql -u root < db/schema.sql (drops and recreates everything).
DROP DATABASE IF EXISTS onlinecarrental;
CREATE DATABASE onlinecarrental CHARACTER SET utf8mb4;
DROP USER IF EXISTS 'carrental'@'localhost';
DROP USER IF EXISTS 'carrental'@'127.0.0.1';
CREATE USER 'carrental'@'localhost' IDENTIFIED BY 'carrental';
CREATE USER 'carrental'@'127.0.0.1' IDENTIFIED BY 'carrental';
GRANT ALL PRIVILEGES ON onlinecarrental.* TO 'carrental'@'localhost';
GRANT ALL PRIVILEGES ON onlinecarrental.* TO 'carrental'@'127.0.0.1';
USE onlinecarrental;

CREATE TABLE tblAdmin (
  pkAdminId INT AUTO_INCREMENT PRIMARY KEY,
  FName VARCHAR(50) NOT NULL,
  LName VARCHAR(50) NOT NULL,
  EmailId VARCHAR(100) NOT NULL,
  Password VARCHAR(50) NOT NULL,
  MobileNo VARCHAR(20) NOT NULL,
  IsDeleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE tblState (
  pkStateId INT AUTO_INCREMENT PRIMARY KEY,
  StateName VARCHAR(100) NOT NULL,
  IsDeleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE tblCity (
  pkCityId INT AUTO_INCREMENT PRIMARY KEY,
  CityName VARCHAR(100) NOT NULL,
  fkStateId INT NOT NULL REFERENCES tblState (pkStateId),
  IsDeleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE tblFeature (
  pkFeatureId INT AUTO_INCREMENT PRIMARY KEY,
  Feature VARCHAR(100) NOT NULL,
  IsDeleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE tblCarModel (
  pkModelId INT AUTO_INCREMENT PRIMARY KEY,
  ModelName VARCHAR(100) NOT NULL,
  IsDeleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE tblCarType (
  pkCarTypeId INT AUTO_INCREMENT PRIMARY KEY,
  CarType VARCHAR(100) NOT NULL,
  IsDeleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE tblCar (
  pkCarId INT AUTO_INCREMENT PRIMARY KEY,
  PlateNumber VARCHAR(20) NOT NULL,
  FuelType VARCHAR(20) NOT NULL,
  Color VARCHAR(30) NOT NULL,
  Rent INT NOT NULL,
  KilometerDone VARCHAR(20) NOT NULL,
  MileageCity VARCHAR(20) NOT NULL,
  MileageHighway VARCHAR(20) NOT NULL,
  FuelTankCapacity VARCHAR(20) NOT NULL,
  ImageUrl VARCHAR(255) NOT NULL,
  fkCityId INT NOT NULL REFERENCES tblCity (pkCityId),
  fkModelId INT NOT NULL REFERENCES tblCarModel (pkModelId),
  fkCarTypeId INT NOT NULL REFERENCES tblCarType (pkCarTypeId),
  IsDeleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE tblCarFeatureDetail (
  pkCarFeatureDetailId INT AUTO_INCREMENT PRIMARY KEY,
  fkCarId INT NOT NULL REFERENCES tblCar (pkCarId),
  fkFeatureId INT NOT NULL REFERENCES tblFeature (pkFeatureId)
);

-- Customers, bookings and transactions are made by the customer site.
CREATE TABLE tblCustomer (
  pkCustomerId INT AUTO_INCREMENT PRIMARY KEY,
  FName VARCHAR(50) NOT NULL,
  LName VARCHAR(50) NOT NULL,
  EmailId VARCHAR(100) NOT NULL,
  Address VARCHAR(255) NOT NULL,
  MobileNo VARCHAR(20) NOT NULL,
  fkCityId INT NOT NULL REFERENCES tblCity (pkCityId)
);

-- Dates are text dd-MM-yyyy. Status: 1 Booked, 2 Canceled, 3 Picked, 4 Returned.
CREATE TABLE tblBooking (
  pkBookingId INT AUTO_INCREMENT PRIMARY KEY,
  fkCustomerId INT NOT NULL REFERENCES tblCustomer (pkCustomerId),
  fkCarId INT NOT NULL REFERENCES tblCar (pkCarId),
  BookingDate VARCHAR(10) NOT NULL,
  PickupDate VARCHAR(10) NOT NULL,
  DropDate VARCHAR(10) NOT NULL,
  PickupTime VARCHAR(10) NOT NULL,
  DropoffTime VARCHAR(10) NOT NULL,
  fkPickUpCityId INT NOT NULL REFERENCES tblCity (pkCityId),
  fkDropCityId INT NOT NULL REFERENCES tblCity (pkCityId),
  Status TINYINT NOT NULL DEFAULT 1,
  TotalRent DECIMAL(10,2) NOT NULL
);

CREATE TABLE tblTransaction (
  pkTransactionId INT AUTO_INCREMENT PRIMARY KEY,
  fkBookingId INT NOT NULL REFERENCES tblBooking (pkBookingId),
  TotalINR DECIMAL(10,2) NOT NULL,
  TransactionStatus VARCHAR(20) NOT NULL
);

INSERT INTO tblAdmin (FName, LName, EmailId, Password, MobileNo)
VALUES ('Site', 'Admin', 'admin@onlinecarrental.local', 'admin123', '9876543210');
