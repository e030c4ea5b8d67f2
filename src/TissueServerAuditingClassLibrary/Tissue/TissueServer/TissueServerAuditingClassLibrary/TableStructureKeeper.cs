/*
 * Runs a query and returns each result row as an ExpandoObject keyed by column name, with DBNull
 * turned into null. The caller adds parameters through the callback before the connection opens.
 * If anything throws, the rows read so far are returned, possibly none.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic; 
using System.Dynamic;

namespace PelleNia.Tissue.TissueServer.TissueServerAuditingClassLibrary
{
    public class TableStructureKeeper
    {
        public IReadOnlyList<ExpandoObject> QueryAsExpando(
      string connectionString,
      string sql,
      Action<SqlParameterCollection> addParams)
        {
            var list = new List<ExpandoObject>();
            try
            {
                using var conn = new SqlConnection(connectionString);
                using var cmd = new SqlCommand(sql, conn);
                addParams(cmd.Parameters);
                conn.Open();

                using var rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    var exps = new ExpandoObject() as IDictionary<string, object>;
                    for (int i = 0; i < rdr.FieldCount; i++)
                        exps[rdr.GetName(i)] = rdr.IsDBNull(i) ? null! : rdr.GetValue(i);

                    list.Add((ExpandoObject)exps!);
                }
            }
            catch (Exception)
            {
            }
            return list;
        }
    }
}
