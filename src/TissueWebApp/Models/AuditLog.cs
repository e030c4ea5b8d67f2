using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class AuditLog
{
    /// <summary>
    /// Id
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Eindeutige Id für eine Ereignis Log Eintrag
    /// </summary>
    public Guid? AuditLogEntryGuid { get; set; }

    /// <summary>
    /// Zeitstempel des Ereignises
    /// </summary>
    public DateTime Timestamp { get; set; }

    /// <summary>
    /// Modul aus dem die Ereignisse kommen
    /// </summary>
    public int ModuleId { get; set; }

    /// <summary>
    /// Event Id aus dem Source Programm
    /// </summary>
    public int? EventId { get; set; }

    /// <summary>
    /// Ereignis Relevanz (nicht relevant, informell, wichtig, kritisch)
    /// </summary>
    public int? Severity { get; set; }

    /// <summary>
    /// Ereignis Beschreibung/Fehler
    /// </summary>
    public string? EventData { get; set; }

    /// <summary>
    /// Ereignis Änderung Beschreibung
    /// </summary>
    public string? DataChangeRecord { get; set; }

    /// <summary>
    /// Benutzer Id, bei dem das Ereignis vorgekommen ist
    /// </summary>
    public int LoggedOnUserId { get; set; }

    /// <summary>
    /// null! only silences the nullable warning; the value stays null until the navigation is set
    /// or loaded, so read LoggedOnUserId when only the id is needed.
    /// </summary>
    public virtual UserAccount LoggedOnUser { get; set; } = null!;

    /// <summary>
    /// Like LoggedOnUser, this stays null until loaded; ModuleId holds the key.
    /// </summary>
    public virtual ProgramModule Module { get; set; } = null!;
}
