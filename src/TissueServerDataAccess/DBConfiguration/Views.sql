-- Views of the main database, in SQLite's dialect (SQL Server stand-in), each in the plainest
-- form that yields the columns the model maps. Run once, after the tables are created.

CREATE VIEW CurrentForms AS
SELECT fd.FormVersionId, fd.FormVersionGuid, fd.FormInstanceGuid, fd.Record, fd.FormType, fd.Version, fd.FormOrder,
    fd.DateCreated, fd.CreatedBy, fd.DateLastModified, fd.ModifiedBy, fd.FormStatus, fd.FormData, fd.FormDataJson,
    fd.SignaturesRequired, fd.SignaturesPresent, fd.FormOrderSubIndex, fd.FormLabel
FROM FormData fd
WHERE fd.Version = (SELECT MAX(f2.Version) FROM FormData f2 WHERE f2.FormInstanceGuid = fd.FormInstanceGuid);

CREATE VIEW FormSelectionListsUnified AS
SELECT Id, FormSelectionListGuid, FormSelectionListName FROM FormSelectionLists;

CREATE VIEW FormSelectionListItemsUnified AS
SELECT Id, FormSelectionListItemGuid, FormSelectionListId, FormSelectionListItemValue, FormSelectionListItemText,
    CAST(FormSelectionListItemActive AS INTEGER) AS FormSelectionListItemActive
FROM FormSelectionListItems;

-- Op is the surgery record, Empf the recipient it belongs to, Tr the graft.
CREATE VIEW MatchingsWithDetails AS
SELECT m.MatchingId, m.OPRecordId, m.TransplantatRecordId, m.ShortCutCreatedAt, m.ShortcutCreatedBy, m.SpenderRecordId,
    op.RecordNumber AS OpRecordNumber,
    op.RecordUniqueIdentifier AS OpRecordUniqueIdentifier,
    op.DateCreated AS OpDateCreated,
    op.RecordType AS OpRecordType,
    op.CreatedBy AS OpCreatedBy,
    op.DateLastModified AS OpDateLastModified,
    op.LastModifiedBy AS OpLastModifiedBy,
    op.RecordLabel AS OpRecordLabel,
    op.RecordStatus AS OpRecordStatus,
    op.RecordLabelText1 AS OpRecordLabelText1,
    op.RecordLabelText2 AS OpRecordLabelText2,
    op.RecordLabelText3 AS OpRecordLabelText3,
    op.RecordLabelText4 AS OpRecordLabelText4,
    op.RecordLabelText5 AS OpRecordLabelText5,
    op.RecordLabelText6 AS OpRecordLabelText6,
    op.RecordLabelText7 AS OpRecordLabelText7,
    op.RecordLabelText8 AS OpRecordLabelText8,
    op.CalculatedColumn5 AS OpCalculatedColumn5,
    op.RecordLabelDate1 AS OpRecordLabelDate1,
    op.RecordLabelDate2 AS OpRecordLabelDate2,
    op.CalculatedColumn1 AS OpCalculatedColumn1,
    op.CalculatedColumn2 AS OpCalculatedColumn2,
    op.CalculatedColumn3 AS OpCalculatedColumn3,
    op.CalculatedColumn4 AS OpCalculatedColumn4,
    op.AssociatedRecordGuid AS OpAssociatedRecordGuid,
    op.TypeRecordId AS OpTypeRecordId,
    empf.RecordNumber AS EmpfRecordNumber,
    empf.RecordUniqueIdentifier AS EmpfRecordUniqueIdentifier,
    empf.DateCreated AS EmpfDateCreated,
    empf.RecordType AS EmpfRecordType,
    empf.CreatedBy AS EmpfCreatedBy,
    empf.DateLastModified AS EmpfDateLastModified,
    empf.LastModifiedBy AS EmpfLastModifiedBy,
    empf.RecordLabel AS EmpfRecordLabel,
    empf.RecordStatus AS EmpfRecordStatus,
    empf.RecordLabelText1 AS EmpfRecordLabelText1,
    empf.RecordLabelText2 AS EmpfRecordLabelText2,
    empf.RecordLabelText3 AS EmpfRecordLabelText3,
    empf.RecordLabelText4 AS EmpfRecordLabelText4,
    empf.RecordLabelText5 AS EmpfRecordLabelText5,
    empf.RecordLabelText6 AS EmpfRecordLabelText6,
    empf.RecordLabelText7 AS EmpfRecordLabelText7,
    empf.RecordLabelText8 AS EmpfRecordLabelText8,
    empf.CalculatedColumn5 AS EmpfCalculatedColumn5,
    empf.RecordLabelDate1 AS EmpfRecordLabelDate1,
    empf.RecordLabelDate2 AS EmpfRecordLabelDate2,
    empf.CalculatedColumn1 AS EmpfCalculatedColumn1,
    empf.CalculatedColumn2 AS EmpfCalculatedColumn2,
    empf.CalculatedColumn3 AS EmpfCalculatedColumn3,
    empf.CalculatedColumn4 AS EmpfCalculatedColumn4,
    empf.AssociatedRecordGuid AS EmpfAssociatedRecordGuid,
    empf.TypeRecordId AS EmpfTypeRecordId,
    tr.RecordNumber AS TrRecordNumber,
    tr.RecordUniqueIdentifier AS TrRecordUniqueIdentifier,
    tr.DateCreated AS TrDateCreated,
    tr.RecordType AS TrRecordType,
    tr.CreatedBy AS TrCreatedBy,
    tr.DateLastModified AS TrDateLastModified,
    tr.LastModifiedBy AS TrLastModifiedBy,
    tr.RecordLabel AS TrRecordLabel,
    tr.RecordStatus AS TrRecordStatus,
    tr.RecordLabelText1 AS TrRecordLabelText1,
    tr.RecordLabelText2 AS TrRecordLabelText2,
    tr.RecordLabelText3 AS TrRecordLabelText3,
    tr.RecordLabelText4 AS TrRecordLabelText4,
    tr.RecordLabelText5 AS TrRecordLabelText5,
    tr.RecordLabelText6 AS TrRecordLabelText6,
    tr.RecordLabelText7 AS TrRecordLabelText7,
    tr.RecordLabelText8 AS TrRecordLabelText8,
    tr.CalculatedColumn5 AS TrCalculatedColumn5,
    tr.RecordLabelDate1 AS TrRecordLabelDate1,
    tr.RecordLabelDate2 AS TrRecordLabelDate2,
    tr.CalculatedColumn1 AS TrCalculatedColumn1,
    tr.CalculatedColumn2 AS TrCalculatedColumn2,
    tr.CalculatedColumn3 AS TrCalculatedColumn3,
    tr.CalculatedColumn4 AS TrCalculatedColumn4,
    tr.AssociatedRecordGuid AS TrAssociatedRecordGuid,
    tr.TypeRecordId AS TrTypeRecordId
FROM Matching m
LEFT JOIN Records op ON op.RecordNumber = m.OPRecordId
LEFT JOIN Records empf ON empf.RecordUniqueIdentifier = op.AssociatedRecordGuid
LEFT JOIN Records tr ON tr.RecordNumber = m.TransplantatRecordId;

-- Surgery records that no graft is allocated to yet, with their recipient; WaitingTime counts the
-- days since the recipient was entered. A record of a donor (type 1) is a graft, not a surgery.
CREATE VIEW WarteListeKomplett AS
SELECT CAST(julianday('now', 'localtime') - julianday(empf.DateCreated) AS INTEGER) AS WaitingTime,
    op.RecordNumber AS OP_RecordNumber,
    op.RecordUniqueIdentifier AS OP_RecordUniqueIdentifier,
    op.DateCreated AS OP_DateCreated,
    op.RecordType AS OP_RecordType,
    op.CreatedBy AS OP_CreatedBy,
    op.DateLastModified AS OP_DateLastModified,
    op.LastModifiedBy AS OP_LastModifiedBy,
    op.RecordLabel AS OP_RecordLabel,
    op.RecordStatus AS OP_RecordStatus,
    op.RecordLabelText1 AS OP_RecordLabelText1,
    op.RecordLabelText2 AS OP_RecordLabelText2,
    op.RecordLabelText3 AS OP_RecordLabelText3,
    op.RecordLabelText4 AS OP_RecordLabelText4,
    op.RecordLabelText5 AS OP_RecordLabelText5,
    op.RecordLabelText6 AS OP_RecordLabelText6,
    op.RecordLabelText7 AS OP_RecordLabelText7,
    op.RecordLabelText8 AS OP_RecordLabelText8,
    op.CalculatedColumn5 AS OP_CalculatedColumn5,
    op.RecordLabelDate1 AS OP_RecordLabelDate1,
    op.RecordLabelDate2 AS OP_RecordLabelDate2,
    op.CalculatedColumn1 AS OP_CalculatedColumn1,
    op.CalculatedColumn2 AS OP_CalculatedColumn2,
    op.CalculatedColumn3 AS OP_CalculatedColumn3,
    op.CalculatedColumn4 AS OP_CalculatedColumn4,
    op.AssociatedRecordGuid AS OP_AssociatedRecordGuid,
    op.RecordLabelDate3 AS OP_RecordLabelDate3,
    op.RecordLabelDate4 AS OP_RecordLabelDate4,
    empf.RecordNumber AS empf_RecordNumber,
    empf.RecordUniqueIdentifier AS empf_RecordUniqueIdentifier,
    empf.DateCreated AS empf_DateCreated,
    empf.RecordType AS empf_RecordType,
    empf.CreatedBy AS empf_CreatedBy,
    empf.DateLastModified AS empf_DateLastModified,
    empf.LastModifiedBy AS empf_LastModifiedBy,
    empf.RecordLabel AS empf_RecordLabel,
    empf.RecordStatus AS empf_RecordStatus,
    empf.RecordLabelText1 AS empf_RecordLabelText1,
    empf.RecordLabelText2 AS empf_RecordLabelText2,
    empf.RecordLabelText3 AS empf_RecordLabelText3,
    empf.RecordLabelText4 AS empf_RecordLabelText4,
    empf.RecordLabelText5 AS empf_RecordLabelText5,
    empf.RecordLabelText6 AS empf_RecordLabelText6,
    empf.RecordLabelText7 AS empf_RecordLabelText7,
    empf.RecordLabelText8 AS empf_RecordLabelText8,
    empf.CalculatedColumn5 AS empf_CalculatedColumn5,
    empf.RecordLabelDate1 AS empf_RecordLabelDate1,
    empf.RecordLabelDate2 AS empf_RecordLabelDate2,
    empf.CalculatedColumn1 AS empf_CalculatedColumn1,
    empf.CalculatedColumn2 AS empf_CalculatedColumn2,
    empf.CalculatedColumn3 AS empf_CalculatedColumn3,
    empf.CalculatedColumn4 AS empf_CalculatedColumn4,
    empf.AssociatedRecordGuid AS empf_AssociatedRecordGuid
FROM Records op
JOIN Records empf ON empf.RecordUniqueIdentifier = op.AssociatedRecordGuid
WHERE empf.RecordType <> 1 AND NOT EXISTS (SELECT 1 FROM Matching m WHERE m.OPRecordId = op.RecordNumber);

-- Patients are records that belong to no other record; their surgeries are the records that belong
-- to them, open while no graft is allocated.
CREATE VIEW PatientsWaitingWithScheduledSurgery AS
SELECT p.RecordNumber, p.RecordUniqueIdentifier, p.DateCreated, p.RecordType, p.CreatedBy, p.DateLastModified, p.LastModifiedBy, p.RecordLabel, p.RecordStatus, p.RecordLabelText1, p.RecordLabelText2, p.RecordLabelText3, p.RecordLabelText4, p.RecordLabelText5, p.RecordLabelText6, p.RecordLabelText7, p.RecordLabelText8, p.CalculatedColumn5, p.RecordLabelDate1, p.RecordLabelDate2, p.CalculatedColumn1, p.CalculatedColumn2, p.CalculatedColumn3, p.CalculatedColumn4, p.AssociatedRecordGuid, p.TypeRecordId
FROM Records p
WHERE p.AssociatedRecordGuid IS NULL AND EXISTS (SELECT 1 FROM Records op WHERE op.AssociatedRecordGuid = p.RecordUniqueIdentifier AND NOT EXISTS (SELECT 1 FROM Matching m WHERE m.OPRecordId = op.RecordNumber));

CREATE VIEW PatientsWaitingWithNoScheduledSurgery AS
SELECT p.RecordNumber, p.RecordUniqueIdentifier, p.DateCreated, p.RecordType, p.CreatedBy, p.DateLastModified, p.LastModifiedBy, p.RecordLabel, p.RecordStatus, p.RecordLabelText1, p.RecordLabelText2, p.RecordLabelText3, p.RecordLabelText4, p.RecordLabelText5, p.RecordLabelText6, p.RecordLabelText7, p.RecordLabelText8, p.CalculatedColumn5, p.RecordLabelDate1, p.RecordLabelDate2, p.CalculatedColumn1, p.CalculatedColumn2, p.CalculatedColumn3, p.CalculatedColumn4, p.AssociatedRecordGuid, p.TypeRecordId
FROM Records p
WHERE p.AssociatedRecordGuid IS NULL AND NOT EXISTS (SELECT 1 FROM Records op WHERE op.AssociatedRecordGuid = p.RecordUniqueIdentifier);

CREATE VIEW PatientsWaitingWithAllCompletedOrCancelledSurgery AS
SELECT p.RecordNumber, p.RecordUniqueIdentifier, p.DateCreated, p.RecordType, p.CreatedBy, p.DateLastModified, p.LastModifiedBy, p.RecordLabel, p.RecordStatus, p.RecordLabelText1, p.RecordLabelText2, p.RecordLabelText3, p.RecordLabelText4, p.RecordLabelText5, p.RecordLabelText6, p.RecordLabelText7, p.RecordLabelText8, p.CalculatedColumn5, p.RecordLabelDate1, p.RecordLabelDate2, p.CalculatedColumn1, p.CalculatedColumn2, p.CalculatedColumn3, p.CalculatedColumn4, p.AssociatedRecordGuid, p.TypeRecordId
FROM Records p
WHERE p.AssociatedRecordGuid IS NULL AND EXISTS (SELECT 1 FROM Records op WHERE op.AssociatedRecordGuid = p.RecordUniqueIdentifier)
    AND NOT EXISTS (SELECT 1 FROM Records op WHERE op.AssociatedRecordGuid = p.RecordUniqueIdentifier AND NOT EXISTS (SELECT 1 FROM Matching m WHERE m.OPRecordId = op.RecordNumber));

CREATE VIEW PatientsWaitingWithScheduledorNoSurgery AS
SELECT p.RecordNumber, p.RecordUniqueIdentifier, p.DateCreated, p.RecordType, p.CreatedBy, p.DateLastModified, p.LastModifiedBy, p.RecordLabel, p.RecordStatus, p.RecordLabelText1, p.RecordLabelText2, p.RecordLabelText3, p.RecordLabelText4, p.RecordLabelText5, p.RecordLabelText6, p.RecordLabelText7, p.RecordLabelText8, p.CalculatedColumn5, p.RecordLabelDate1, p.RecordLabelDate2, p.CalculatedColumn1, p.CalculatedColumn2, p.CalculatedColumn3, p.CalculatedColumn4, p.AssociatedRecordGuid, p.TypeRecordId
FROM Records p
WHERE p.AssociatedRecordGuid IS NULL AND (EXISTS (SELECT 1 FROM Records op WHERE op.AssociatedRecordGuid = p.RecordUniqueIdentifier AND NOT EXISTS (SELECT 1 FROM Matching m WHERE m.OPRecordId = op.RecordNumber))
    OR NOT EXISTS (SELECT 1 FROM Records op WHERE op.AssociatedRecordGuid = p.RecordUniqueIdentifier));
