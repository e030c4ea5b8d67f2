/*
 * Holds one system configuration entry: a required key and type name, an optional string value,
 * optional group, category and description, and a nullable server-only flag.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public class SettingsSystem
{
    public Guid SystemConfigId { get; set; }

    /// <summary>
    /// The null! initializer only silences the nullable warning, so ConfigKey is still null on a
    /// new instance until it is set.
    /// </summary>
    public string ConfigKey { get; set; } = null!;

    public string? ConfigValue { get; set; }

    public string ConfigType { get; set; } = null!;

    public string? SettingsGroup { get; set; }

    public string? SettingsCategory { get; set; }

    public string? Description { get; set; }

    public bool? ServerOnlySetting { get; set; }
}
