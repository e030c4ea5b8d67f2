/*
 * Two classes that each hold a process-wide static connection string. Every caller shares the
 * value, and it stays null until some code assigns it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.Extensions.Configuration;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.DBConfiguration
{
    public class ContextSetting
    {
       public static string ConnectionString { get; set; }
     
    }
    public class InjectContextSetting
    {
        public static string ConnectionString { get; set; }
    }
}
