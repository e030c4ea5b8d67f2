/*
 * Entity Framework Core context for the audit database, exposing the audit log and import file
 * history tables. OnConfiguring runs for either constructor and always calls UseSqlServer with the
 * CorneaDB01_Audit connection string read from appsettings.json. It does not check whether options
 * were already supplied. OnModelCreating maps both entity classes to their tables and declares
 * server-side defaults for GUID and timestamp columns, so inserts can leave those values unset.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.AuditModels;

public partial class CorneaDb01AuditContext : DbContext
{
    public CorneaDb01AuditContext()
    {
    }

    public CorneaDb01AuditContext(DbContextOptions<CorneaDb01AuditContext> options)
        : base(options)
    {
    }

    public virtual DbSet<AuditLog> AuditLogs { get; set; }

    public virtual DbSet<ImportFileHistory> ImportFileHistories { get; set; }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {

        // Configuration is rebuilt each time a context is configured. AddJsonFile is not marked
        // optional here, so Build throws if appsettings.json is missing from the base directory.
        IConfigurationRoot configuration = new ConfigurationBuilder().SetBasePath(AppDomain.CurrentDomain.BaseDirectory).AddJsonFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appsettings.json")).Build();

        optionsBuilder.UseSqlServer(configuration.GetConnectionString("CorneaDB01_Audit"));
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<AuditLog>(entity =>
        {
            entity.HasKey(e => e.Id).HasName("PK_AuditLog_102025");

            entity.ToTable("AuditLog");

            // EF leaves a null Guid out of the INSERT, so SQL Server fills the column through
            // newid().
            entity.Property(e => e.AuditLogEntryGuid).HasDefaultValueSql("(newid())");
            entity.Property(e => e.ClientIpAdress).HasMaxLength(45);
            entity.Property(e => e.DataChangeRecord).IsUnicode(false);
            entity.Property(e => e.LoggedOnUserName).HasMaxLength(250);
            // A null Severity is omitted on insert, and the database stores 0 instead.
            entity.Property(e => e.Severity).HasDefaultValue(0);
            // Stored as datetime and defaulted from getdate(), which uses the database server's
            // local clock.
            entity.Property(e => e.Timestamp)
                .HasDefaultValueSql("(getdate())")
                .HasColumnType("datetime");

          
        });

        modelBuilder.Entity<ImportFileHistory>(entity =>
        {
            // A keyless entity is never change-tracked, so this table can be queried through EF
            // but not inserted into or updated through SaveChanges.
            entity.HasNoKey();

            entity.ToTable("ImportFileHistory");

            // FileId is generated by the database on add rather than supplied by the caller.
            entity.Property(e => e.FileId).ValueGeneratedOnAdd();

            entity.Property(e => e.FileUniqueIdentifier)
                .HasDefaultValueSql("(newid())");
            entity.Property(e => e.ImportDateTime)
                .HasDefaultValueSql("(getdate())")
                .HasColumnType("datetime");
            entity.Property(e => e.OriginalFileName).HasMaxLength(128);
            entity.Property(e => e.OriginalFileSource).HasMaxLength(255);
        });
    }
}
