/*
 * Checks the EF Core model against the fresh database: defaults that the database fills on insert,
 * and the waiting-list view that joins a surgery to its recipient. NewRecord reuses the first
 * record type and status value, or creates them when the tables are empty, and saves after each
 * step so their generated ids are set before the record refers to them.
 */
using Microsoft.EntityFrameworkCore;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Record = PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.Record;

namespace TissueServer.Tests;

[Collection("db")]
public class DataAccessTests
{
    private static Record NewRecord(CorneaBankDb1Context db, Guid? associated = null)
    {
        // On an empty table a new type is added; when one already exists, the following
        // SaveChanges has nothing to write.
        var type = db.RecordTypes.FirstOrDefault() ?? db.RecordTypes.Add(new RecordType { RecordTypeShortName = "T" }).Entity;
        db.SaveChanges();
        var status = db.RecordStatusValues.FirstOrDefault() ?? db.RecordStatusValues.Add(new RecordStatusValue { RecordType = type.RecordTypeId, RecordStatusText = "open" }).Entity;
        db.SaveChanges();
        // associated fills AssociatedRecordGuid, which is the link the waiting-list test uses
        // between a surgery and its recipient.
        var record = new Record { RecordType = type.RecordTypeId, RecordStatus = status.RecordStatusValueId, CreatedBy = 2, LastModifiedBy = 2, DateLastModified = DateTime.Now, AssociatedRecordGuid = associated };
        db.Records.Add(record);
        db.SaveChanges();
        return record;
    }

    [Fact]
    public void RecordAndFormReadBackWithDatabaseDefaults()
    {
        long number;
        using (var db = new CorneaBankDb1Context())
        {
            var record = NewRecord(db);
            number = record.RecordNumber;
            var formType = db.FormTypes.Add(new FormType { FormTypeDisplayname = "Registration" }).Entity;
            db.SaveChanges();
            // FormOrder and FormInstanceGuid are left unset here so the test sees the values the
            // database supplies.
            db.FormData.Add(new FormDatum { Record = number, FormType = formType.FormTypeId, CreatedBy = 2, ModifiedBy = 2, FormDataJson = "{}" });
            db.SaveChanges();
        }

        using var read = new CorneaBankDb1Context();
        var stored = read.Records.Single(r => r.RecordNumber == number);
        Assert.NotEqual(Guid.Empty, stored.RecordUniqueIdentifier);
        // Duration makes the one-minute tolerance hold whether the stored time is a little before
        // or a little after now.
        Assert.True((DateTime.Now - stored.DateCreated).Duration() < TimeSpan.FromMinutes(1));
        Assert.Null(stored.RecordLabelText1);
        var form = read.FormData.Single(f => f.Record == number);
        // A form saved without an order must read back with FormOrder 10.
        Assert.Equal(10, form.FormOrder);
        Assert.NotEqual(Guid.Empty, form.FormInstanceGuid);
    }

    [Fact]
    public void WaitingListViewJoinsSurgeryToItsRecipient()
    {
        using var db = new CorneaBankDb1Context();
        var recipient = NewRecord(db);
        recipient.RecordLabel = "Recipient";
        recipient.RecordType = RecordType.BrutschrankType; // a donor's records are grafts, not surgeries
        // The recipient's RecordUniqueIdentifier is taken after NewRecord saved it, and becomes
        // the surgery's AssociatedRecordGuid; this save also writes the recipient's new label and
        // type.
        var surgery = NewRecord(db, recipient.RecordUniqueIdentifier);
        db.SaveChanges();

        var row = db.WarteListeKompletts.Single(w => w.OpRecordNumber == surgery.RecordNumber);
        Assert.Equal(recipient.RecordNumber, row.EmpfRecordNumber);
        Assert.Equal("Recipient", row.EmpfRecordLabel);
        // Both records were created moments ago, so the view must report a WaitingTime of 0.
        Assert.Equal(0, row.WaitingTime);
    }
}
