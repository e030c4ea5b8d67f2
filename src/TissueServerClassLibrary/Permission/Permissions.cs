/*
 * Holds permission names as strings of the form "Permissions.<group>.<action>", built in two
 * independent ways. PermissionModules generates the four Create/View/Edit/Delete names for a
 * module name and lists its two module names, Users and Roles. Permissions keeps fixed names as
 * constants in public nested static classes, each tagged with DisplayName and Description
 * attributes, and GetRegisteredPermissions collects every such constant by reflection. Nothing
 * here cross-checks the two sources: the generated "Permissions.Roles.*" names have no nested
 * class, and nested constants such as Users.ManageRoles are never generated.
 */
using System.ComponentModel;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Permission;

public static class PermissionModules
{
    /// <summary>
    /// Module name passed to GeneratePermissionsForModule; it becomes the middle segment of each
    /// generated name.
    /// </summary>
    public const string Users = "Users";
    public const string Roles = "Roles";

    /// <summary>
    /// Inserts the module text unchanged into four names, always in the order Create, View, Edit,
    /// Delete, and returns a new list on each call. For example "Users" yields
    /// "Permissions.Users.Create", "Permissions.Users.View", "Permissions.Users.Edit" and
    /// "Permissions.Users.Delete". No check is made, so an empty or null module gives
    /// "Permissions..Create" and so on.
    /// </summary>
    public static List<string> GeneratePermissionsForModule(string module)
    {
        return
        [
            $"Permissions.{module}.Create",
            $"Permissions.{module}.View",
            $"Permissions.{module}.Edit",
            $"Permissions.{module}.Delete"
        ];
    }

    /// <summary>
    /// Returns a new list holding exactly the two module constants, Users then Roles.
    /// </summary>
    public static List<string> GetAllPermissionsModules()
    {
        return [PermissionModules.Users,  PermissionModules.Roles ];
        
    }
}

public static class Permissions
{
    /// <summary>
    /// Collects the value of every public static field of every public nested class, so adding a
    /// nested class with const strings registers its names with no other change. Const fields are
    /// static literal fields, so GetValue(null) returns the string without an instance. Reflection
    /// does not promise field order, duplicates are not removed, and a public static field of a
    /// non-string type would make the cast throw InvalidCastException.
    /// </summary>
    public static List<string> GetRegisteredPermissions()
    {
        var permissions = new List<string>();
        foreach (var prop in typeof(Permissions).GetNestedTypes().SelectMany(c => c.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy)))
        {
            object? propertyValue = prop.GetValue(null);
            // Null values are skipped rather than added to the list.
            if (propertyValue is not null)
                permissions.Add((string)propertyValue);
        }

        return permissions;
    }

    /// <summary>
    /// GetRegisteredPermissions returns only the field values; these attributes are not read by any
    /// code here.
    /// </summary>
    [DisplayName("AuditLogs")]
    [Description("AuditLogs Permissions")]
    public static class AuditLogs
    {
        public const string View = "Permissions.AuditLogs.View";
        public const string Export = "Permissions.AuditLogs.Export";
        /// <summary>
        /// Names are matched by string value, so this entry is Permissions.Logs.Purge even though
        /// it sits in the AuditLogs class; a lookup by the prefix "Permissions.AuditLogs." would
        /// not find it.
        /// </summary>
        public const string Purge = "Permissions.Logs.Purge";
    }
        
    [DisplayName("Comments")]
    [Description("Comments Permissions")]
    public static class Comments
    {
        public const string Delete = "Permissions.Comments.Delete";
        public const string Edit = "Permissions.Comments.Edit";
        public const string View = "Permissions.Comments.View";
        public const string Restore = "Permissions.Comments.Restore";
    }
        
    [DisplayName("Dashboards")]
    [Description("Dashboards Permissions")]
    public static class Dashboards
    {
        public const string View = "Permissions.Dashboards.View";
        /// <summary>
        /// The constant names here differ from the string tails, e.g. DonorCandidates maps to
        /// ViewDonorCandidate and WaitingList to ViewWaitingList.
        /// </summary>
        public const string DonorCandidates = "Permissions.Dashboards.ViewDonorCandidate";
        public const string WaitingList = "Permissions.Dashboards.ViewWaitingList";
        public const string ViewTask = "Permissions.Dashboards.ViewTask";
        public const string ViewTransplantsAtRisk = "Permissions.Dashboards.ViewTransplantsAtRisk";
    }
        
    [DisplayName("EditChecks")]
    [Description("EditChecks Permissions")]
    public static class EditChecks
    {
        public const string View = "Permissions.EditChecks.View";
        public const string Create = "Permissions.EditChecks.Create";
        public const string Edit = "Permissions.EditChecks.Edit";
        public const string Delete = "Permissions.EditChecks.Delete";
    }
        
    [DisplayName("FormSelectionLists")]
    [Description("FormSelectionLists Permissions")]
    public static class FormSelectionLists
    {
        public const string View = "Permissions.FormSelectionLists.View";
        public const string Create = "Permissions.FormSelectionLists.Create";
        public const string Edit = "Permissions.FormSelectionLists.Edit";
        public const string Delete = "Permissions.FormSelectionLists.Delete";
    }

    [DisplayName("FormTypes")]
    [Description("FormTypes Permissions")]
    public static class FormTypes
    {
        public const string View = "Permissions.FormTypes.View";
        public const string Create = "Permissions.FormTypes.Create";
        public const string Edit = "Permissions.FormTypes.Edit";
        public const string Delete = "Permissions.FormTypes.Delete";
    }
        
    /// <summary>
    /// The only constant here uses the segment "Signature", not "Forms", so the registered name
    /// does not carry the class name.
    /// </summary>
    [DisplayName("Forms")]
    [Description("Signature Removal Permission")]
    public static class Forms
    {
        public const string SignatureRemoval = "Permissions.Signature.SignatureRemoval";

    }
        
    [DisplayName("Program Modules")]
    [Description("Program Modules Permissions")]
    public static class ProgramModules
    {
        public const string View = "Permissions.ProgramModules.View";
        public const string Create = "Permissions.ProgramModules.Create";
        public const string Edit = "Permissions.ProgramModules.Edit";
        public const string Delete = "Permissions.ProgramModules.Delete";
    }
    [DisplayName("RecordTypes")]
    [Description("RecordTypes Permissions")]
    public static class RecordTypes
    {
        public const string View = "Permissions.RecordTypes.View";
        public const string Create = "Permissions.RecordTypes.Create";
        public const string Edit = "Permissions.RecordTypes.Edit";
        public const string Delete = "Permissions.RecordTypes.Delete";
    }
    [DisplayName("Records")]
    [Description("Records Permissions")]
    public static class Records
    {
        public const string View = "Permissions.Records.View";
        public const string Create = "Permissions.Records.Create";
        public const string Edit = "Permissions.Records.Edit";
        public const string Delete = "Permissions.Records.Delete";
    }

    [DisplayName("Role Claims")]
    [Description("Role Claims Permissions")]
    public static class RoleClaims
    {
        public const string View = "Permissions.RoleClaims.View";
        public const string Create = "Permissions.RoleClaims.Create";
        public const string Edit = "Permissions.RoleClaims.Edit";
        public const string Delete = "Permissions.RoleClaims.Delete";
    }
        
    [DisplayName("SettingsImportExport")]
    [Description("Settings Import ExportPermissions")]
    public static class SettingsImportExport
    {
        /// <summary>
        /// This group has three actions: View, Export and Import.
        /// </summary>
        public const string View = "Permissions.SettingsImportExport.View";
        public const string Export = "Permissions.SettingsImportExport.Export";
        public const string Import = "Permissions.SettingsImportExport.Import";
    }
        
    [DisplayName("Settings System")]
    [Description("Settings Systems Permissions")]
    public static class SettingsSystems
    {
        public const string View = "Permissions.SettingsSystems.View";
        public const string Create = "Permissions.SettingsSystems.Create";
        public const string Edit = "Permissions.SettingsSystems.Edit";
        public const string Delete = "Permissions.SettingsSystems.Delete";
    }
    [DisplayName("Statistics")]
    [Description("Statistics Permissions")]
    public static class Statistics
    {
        public const string View = "Permissions.Statistics.View";
        public const string Create = "Permissions.Statistics.Create";
        public const string Edit = "Permissions.Statistics.Edit";
        /// <summary>
        /// This group has Download where most groups have Delete.
        /// </summary>
        public const string Download = "Permissions.Statistics.Download";
    }
    [DisplayName("Supplies")]
    [Description("Supplies Permissions")]
    public static class Supplies
    {
        public const string View = "Permissions.Supplies.View";
        public const string Create = "Permissions.Supplies.Create";
        public const string Edit = "Permissions.Supplies.Edit";
        public const string Delete = "Permissions.Supplies.Delete";
    }
        
    [DisplayName("UserPermissions")]
    [Description("UserPermissions Permissions")]
    public static class UserPermissions
    {
        public const string View = "Permissions.UserPermissions.View";
        public const string Create = "Permissions.UserPermissions.Create";
        public const string Edit = "Permissions.UserPermissions.Edit";
        public const string Delete = "Permissions.UserPermissions.Delete";
    }
        
    [DisplayName("UserProfiles")]
    [Description("User Profiles Permissions")]
    public static class UserProfiles
    {
        public const string View = "Permissions.UserProfiles.View";
        public const string Create = "Permissions.UserProfiles.Create";
        public const string Edit = "Permissions.UserProfiles.Edit";
        public const string Delete = "Permissions.UserProfiles.Delete";
    }

    [DisplayName("UserRoles")]
    [Description("User Roles Permissions")]
    public static class UserRoles
    {
        public const string View = "Permissions.UserRoles.View";
        public const string Create = "Permissions.UserRoles.Create";
        public const string Edit = "Permissions.UserRoles.Edit";
        public const string Delete = "Permissions.UserRoles.Delete";
        /// <summary>
        /// The constant is ManagePermissions but the string ends in ".Permissions".
        /// </summary>
        public const string ManagePermissions = "Permissions.UserRoles.Permissions";

    }
    [DisplayName("UserTypes")]
    [Description("UserTypes Permissions")]
    public static class UserTypes
    {
        public const string View = "Permissions.UserTypes.View";
        public const string Create = "Permissions.UserTypes.Create";
        public const string Edit = "Permissions.UserTypes.Edit";
        public const string Delete = "Permissions.UserTypes.Delete";
    }
        
    [DisplayName("Users")]
    [Description("Users Permissions")]
    public static class Users
    {
        public const string View = "Permissions.Users.View";
        public const string Create = "Permissions.Users.Create";
        public const string Edit = "Permissions.Users.Edit";
        public const string Delete = "Permissions.Users.Delete";
        /// <summary>
        /// ManageRoles is an extra action beyond the four names GeneratePermissionsForModule
        /// produces for "Users".
        /// </summary>
        public const string ManageRoles = "Permissions.Users.ManageRoles";
    }
    
}
