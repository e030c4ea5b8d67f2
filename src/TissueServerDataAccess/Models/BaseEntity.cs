/*
 * Each new derived entity starts with a fresh Guid, Status 1 and a UTC AddedDate.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models
{
    public abstract class BaseEntity
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public int Status { get; set; } = 1;
        public DateTime AddedDate { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// With no initializer, this stays DateTime.MinValue until set.
        /// </summary>
        public DateTime UpdateDate { get; set; }
    }
}
