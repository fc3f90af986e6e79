-- The welvonex database of the admin web application: the tables the 004 controllers and
-- welvonexContext read and write, and the stored procedures they call. Safe to run again.

CREATE TABLE IF NOT EXISTS country (
    CountryId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    CountryName VARCHAR(100) NOT NULL,
    IsActive TINYINT(1) NOT NULL DEFAULT 1,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS user (
    UserId BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    UserName VARCHAR(200) NULL,
    InsertedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UpdatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    IsActive TINYINT(1) NOT NULL DEFAULT 1,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS category (
    CategoryId BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    UserId BIGINT NULL,
    CategoryName VARCHAR(200) NULL,
    CategoryIconUrl VARCHAR(500) NULL,
    CategoryCountry VARCHAR(1000) NULL,
    InsertedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UpdatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    IsActive TINYINT(1) NOT NULL DEFAULT 1,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS subcategory (
    SubCategoryId BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    UserId BIGINT NOT NULL DEFAULT 0,
    CategoryId BIGINT NOT NULL DEFAULT 0,
    SubCategoryName VARCHAR(200) NULL,
    SubCategoryIconUrl VARCHAR(500) NULL,
    SubCategoryUrl VARCHAR(500) NULL,
    Type BIGINT NULL,
    InsertedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UpdatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    IsActive TINYINT(1) NOT NULL DEFAULT 1,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS subsubcategory (
    SubSubCategoryId BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    UserId BIGINT NOT NULL DEFAULT 0,
    SubCategoryId BIGINT NULL,
    SubSubCategoryName VARCHAR(200) NULL,
    SubSubCategoryIconUrl VARCHAR(500) NULL,
    SubSubCategoryUrl VARCHAR(500) NULL,
    Type BIGINT NULL,
    InsertedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UpdatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    IsActive TINYINT(1) NOT NULL DEFAULT 1,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS utilities (
    UtilityId BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FileName VARCHAR(500) NULL,
    IconUrl VARCHAR(500) NULL,
    CategoryType VARCHAR(200) NULL,
    UserId BIGINT NULL,
    InsertedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UpdatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    IsActive TINYINT(1) NOT NULL DEFAULT 1,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0
);
-- A database made before the UserId column gets it here.
ALTER TABLE utilities ADD COLUMN IF NOT EXISTS UserId BIGINT NULL AFTER CategoryType;

CREATE TABLE IF NOT EXISTS post (
    PostId BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    UserId BIGINT NOT NULL,
    CategoryId BIGINT NOT NULL DEFAULT 0,
    SubCategoryId BIGINT NOT NULL DEFAULT 0,
    SubSubCategoryId BIGINT NOT NULL DEFAULT 0,
    PostTypeId BIGINT NOT NULL DEFAULT 0,
    DiscountCodeId BIGINT NOT NULL DEFAULT 0,
    PaidPostDetailId BIGINT NOT NULL DEFAULT 0,
    PostTitle VARCHAR(500) NULL,
    PostIntroductionText TEXT NULL,
    PostContent LONGTEXT NULL,
    PostBannerImageUrl VARCHAR(500) NULL,
    PostThumbnailImageUrl VARCHAR(500) NULL,
    PostStatus VARCHAR(50) NULL,
    IsPostHasImages TINYINT(1) NOT NULL DEFAULT 0,
    PostCountryId INT NOT NULL DEFAULT 0,
    PostStateId INT NOT NULL DEFAULT 0,
    PostIpaddress VARCHAR(50) NULL,
    InsertedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UpdatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    IsActive TINYINT(1) NOT NULL DEFAULT 1,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0
);

-- The countries the CreateCategory page offers, and the admin user the forms post as UserId 1.
INSERT IGNORE INTO country (CountryId, CountryName) VALUES (1, 'India'), (2, 'United States'), (3, 'United Kingdom');
INSERT IGNORE INTO user (UserId, UserName) VALUES (1, 'admin');

-- Each procedure inserts a row when its id parameter is NULL, else updates that row; on update a
-- NULL parameter leaves the stored value (the icon among them) as it is.
DROP PROCEDURE IF EXISTS Usp_AddUpdateCategory;
DROP PROCEDURE IF EXISTS Usp_AddUpdateSubCategory;
DROP PROCEDURE IF EXISTS Usp_AddUpdateSubSubCategory;
DROP PROCEDURE IF EXISTS Usp_AddUpdateUploadUtilities;
DROP PROCEDURE IF EXISTS Usp_GetAllUserPostDetails;

DELIMITER //

CREATE PROCEDURE Usp_AddUpdateCategory(IN _CategoryId BIGINT, IN _CategoryName VARCHAR(200), IN _UserId BIGINT,
    IN _CategoryIconUrl VARCHAR(500), IN _CategoryCountry VARCHAR(1000), IN IsActive TINYINT, IN Isdeleted TINYINT)
BEGIN
    IF _CategoryId IS NULL THEN
        INSERT INTO category (CategoryName, UserId, CategoryIconUrl, CategoryCountry, IsActive, IsDeleted)
        VALUES (_CategoryName, _UserId, _CategoryIconUrl, _CategoryCountry, IsActive, Isdeleted);
    ELSE
        UPDATE category c SET c.CategoryName = COALESCE(_CategoryName, c.CategoryName),
            c.UserId = COALESCE(_UserId, c.UserId),
            c.CategoryIconUrl = COALESCE(_CategoryIconUrl, c.CategoryIconUrl),
            c.CategoryCountry = COALESCE(_CategoryCountry, c.CategoryCountry),
            c.IsActive = COALESCE(IsActive, c.IsActive), c.IsDeleted = COALESCE(Isdeleted, c.IsDeleted)
        WHERE c.CategoryId = _CategoryId;
    END IF;
END //

CREATE PROCEDURE Usp_AddUpdateSubCategory(IN _SubCategoryId BIGINT, IN _SubCategoryName VARCHAR(200), IN _CategoryId BIGINT,
    IN _UserId BIGINT, IN _SubCategoryIconUrl VARCHAR(500), IN IsActive TINYINT, IN Isdeleted TINYINT)
BEGIN
    IF _SubCategoryId IS NULL THEN
        INSERT INTO subcategory (SubCategoryName, CategoryId, UserId, SubCategoryIconUrl, IsActive, IsDeleted)
        VALUES (_SubCategoryName, _CategoryId, _UserId, _SubCategoryIconUrl, IsActive, Isdeleted);
    ELSE
        UPDATE subcategory s SET s.SubCategoryName = COALESCE(_SubCategoryName, s.SubCategoryName),
            s.CategoryId = COALESCE(_CategoryId, s.CategoryId), s.UserId = COALESCE(_UserId, s.UserId),
            s.SubCategoryIconUrl = COALESCE(_SubCategoryIconUrl, s.SubCategoryIconUrl),
            s.IsActive = COALESCE(IsActive, s.IsActive), s.IsDeleted = COALESCE(Isdeleted, s.IsDeleted)
        WHERE s.SubCategoryId = _SubCategoryId;
    END IF;
END //

CREATE PROCEDURE Usp_AddUpdateSubSubCategory(IN _SubSubCategoryId BIGINT, IN _SubSubCategoryName VARCHAR(200),
    IN _SubCategoryId BIGINT, IN _UserId BIGINT, IN _SubSubCategoryIconUrl VARCHAR(500), IN _Type BIGINT,
    IN IsActive TINYINT, IN Isdeleted TINYINT)
BEGIN
    IF _SubSubCategoryId IS NULL THEN
        INSERT INTO subsubcategory (SubSubCategoryName, SubCategoryId, UserId, SubSubCategoryIconUrl, Type, IsActive, IsDeleted)
        VALUES (_SubSubCategoryName, _SubCategoryId, _UserId, _SubSubCategoryIconUrl, _Type, IsActive, Isdeleted);
    ELSE
        UPDATE subsubcategory s SET s.SubSubCategoryName = COALESCE(_SubSubCategoryName, s.SubSubCategoryName),
            s.SubCategoryId = COALESCE(_SubCategoryId, s.SubCategoryId), s.UserId = COALESCE(_UserId, s.UserId),
            s.SubSubCategoryIconUrl = COALESCE(_SubSubCategoryIconUrl, s.SubSubCategoryIconUrl),
            s.Type = COALESCE(_Type, s.Type),
            s.IsActive = COALESCE(IsActive, s.IsActive), s.IsDeleted = COALESCE(Isdeleted, s.IsDeleted)
        WHERE s.SubSubCategoryId = _SubSubCategoryId;
    END IF;
END //

CREATE PROCEDURE Usp_AddUpdateUploadUtilities(IN _UtilityId BIGINT, IN `_FileName` VARCHAR(500), IN _UtilityType VARCHAR(200),
    IN _IconUrl VARCHAR(500), IN _UserId BIGINT, IN IsActive TINYINT, IN Isdeleted TINYINT)
BEGIN
    IF _UtilityId IS NULL THEN
        INSERT INTO utilities (FileName, CategoryType, IconUrl, UserId, IsActive, IsDeleted)
        VALUES (`_FileName`, _UtilityType, _IconUrl, _UserId, IsActive, Isdeleted);
    ELSE
        UPDATE utilities u SET u.FileName = COALESCE(`_FileName`, u.FileName),
            u.CategoryType = COALESCE(_UtilityType, u.CategoryType), u.IconUrl = COALESCE(_IconUrl, u.IconUrl),
            u.IsActive = COALESCE(IsActive, u.IsActive), u.IsDeleted = COALESCE(Isdeleted, u.IsDeleted)
        WHERE u.UtilityId = _UtilityId;
    END IF;
END //

CREATE PROCEDURE Usp_GetAllUserPostDetails(IN _PostId BIGINT)
BEGIN
    SELECT p.*, u.UserName
    FROM post p
    LEFT JOIN user u ON u.UserId = p.UserId
    WHERE p.PostId = _PostId AND p.IsDeleted = 0;
END //

DELIMITER ;
