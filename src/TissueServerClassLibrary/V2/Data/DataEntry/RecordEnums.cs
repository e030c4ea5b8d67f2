namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    /// <summary>
    /// Form statuses: 0 new, 1 and 2 saved (SignatureManager), 3 signed; locked and invalidated
    /// forms open read-only.
    /// </summary>
    public enum EnrollmentStatus
    {
        New = 0,
        Saved = 1,
        Lock = 4,
        Invalidated = 5
    }

    /// <summary>
    /// The records page's modes: 1 list, 2 new record, 3 opened record.
    /// </summary>
    public enum PageStatusEnum
    {
        list = 1,
        newRecord = 2,
        initial = 3
    }

    /// <summary>
    /// Audit event numbers of the record page. They sit beside the page's hard-coded 980/981 (own
    /// types) and 20032/20033 (foreign and LU types).
    /// </summary>
    public enum ServerOrchestrationMessageType
    {
        SpenderRecordOpen = 970,
        BrutschrankRecordOpen = 971,
        SpenderRecordSelected = 972,
        BrutschrankRecordSelected = 973,
        SpeichernNeuSpenderAkte = 974,
        SpeichernNeueBrutschrankAkte = 975,
        BrutschrankRecordOpenFremd = 20020,
        BrutschrankRecordOpenLU = 20021,
        BrutschrankRecordSelectedFremd = 20022,
        BrutschrankRecordSelectedLU = 20023,
        SpeichernNeueBrutschrankAkteFremd = 20024,
        SpeichernNeueBrutschrankAkteLU = 20025
    }
}
