-- The feed procedures DatabaseContext calls (its "EXEC name args" is sent as "CALL name(args)" by
-- stubs/ExecToCallInterceptor.cs) and the view viewappfeedcards that ViewAppFeedCards reads.
-- A feed card is a valid news feed (Type 1), an accepted active case (Type 2) or a published
-- notification (Type 3, Status 1); Type holds the values of Bookmark.Type.
-- The view reads tables that the program's EnsureCreated makes after this file is loaded, so the
-- program makes it at start with CALL CreateViewAppFeedCards(). The procedures read the view.
-- Search text NULL means no filter; page N of size S skips (N-1)*S cards; newest cards first.

DELIMITER //

DROP PROCEDURE IF EXISTS CreateViewAppFeedCards//
CREATE PROCEDURE CreateViewAppFeedCards()
BEGIN
    -- EnsureCreated made a table of this name before ViewAppFeedCards was mapped to the view.
    DROP TABLE IF EXISTS viewappfeedcards;
    CREATE OR REPLACE VIEW viewappfeedcards AS
        SELECT NewsFeedId AS FeedId, 1 AS Type, Title, Url, ModifiedDate AS Date
        FROM newsfeeds WHERE IsValid = 1
        UNION ALL
        SELECT CaseID, 2, Title, Url, ModifiedAt
        FROM casesmanagement WHERE IsActive = 1 AND CaseStatus = 1
        UNION ALL
        SELECT NotificationID, 3, Title, Url, ModifiedAt
        FROM notification WHERE IsValid = 1 AND Status = 1;
END//

DROP PROCEDURE IF EXISTS GetAllFeeds//
CREATE PROCEDURE GetAllFeeds(IN pRegistrationId BIGINT, IN pPageNumber INT, IN pPageSize INT, IN pSearchText TEXT)
BEGIN
    DECLARE vSkip INT DEFAULT (pPageNumber - 1) * pPageSize;
    SELECT FeedId, Type, Title, Url, Date FROM viewappfeedcards
    WHERE pSearchText IS NULL OR INSTR(Title, pSearchText) > 0
    ORDER BY Date DESC
    LIMIT vSkip, pPageSize;
END//

DROP PROCEDURE IF EXISTS GetMyFeeds//
CREATE PROCEDURE GetMyFeeds(IN pRegistrationId BIGINT, IN pPageNumber INT, IN pPageSize INT, IN pSearchText TEXT)
BEGIN
    DECLARE vSkip INT DEFAULT (pPageNumber - 1) * pPageSize;
    -- The news feeds tagged with a tag the registration is interested in.
    SELECT FeedId, Type, Title, Url, Date FROM viewappfeedcards
    WHERE Type = 1
      AND FeedId IN (SELECT m.NewsFeedId FROM newstagsmapping m
                     JOIN userinterests u ON u.NewsFeedTagId = m.NewsFeedTagId
                     WHERE u.RegistrationId = pRegistrationId)
      AND (pSearchText IS NULL OR INSTR(Title, pSearchText) > 0)
    ORDER BY Date DESC
    LIMIT vSkip, pPageSize;
END//

DROP PROCEDURE IF EXISTS GetAllFeedsByIndustryId//
CREATE PROCEDURE GetAllFeedsByIndustryId(IN pRegistrationId BIGINT, IN pIndustryId BIGINT, IN pPageNumber INT, IN pPageSize INT, IN pSearchText TEXT)
BEGIN
    DECLARE vSkip INT DEFAULT (pPageNumber - 1) * pPageSize;
    -- Only cases carry an industry.
    SELECT c.FeedId, c.Type, c.Title, c.Url, c.Date FROM viewappfeedcards c
    JOIN casesmanagement m ON c.Type = 2 AND m.CaseID = c.FeedId
    WHERE m.IndustryId = pIndustryId
      AND (pSearchText IS NULL OR INSTR(c.Title, pSearchText) > 0)
    ORDER BY c.Date DESC
    LIMIT vSkip, pPageSize;
END//

DROP PROCEDURE IF EXISTS Get_Feed_withBookmark//
CREATE PROCEDURE Get_Feed_withBookmark(IN pRegistrationId BIGINT)
BEGIN
    SELECT c.FeedId, c.Type, c.Title, c.Url, c.Date FROM bookmark b
    JOIN viewappfeedcards c ON c.FeedId = b.FeedId AND c.Type = b.Type
    WHERE b.RegistrationID = pRegistrationId AND b.IsValid = 1
    ORDER BY c.Date DESC;
END//

DELIMITER ;
