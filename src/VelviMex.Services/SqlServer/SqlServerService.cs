/*
 * Finds SQL Server instances and, inside a chosen instance, the databases whose data files match
 * an accountant file-naming pattern, each paired with a company name read from that database.
 * Instances come either from a network enumeration that skips this machine's rows, or from the
 * local registry list of installed instances. GetDatabases builds a Windows-authenticated
 * connection string to master through GenerateConnectionString and lists the matching databases.
 * It then reconnects to each one by putting its name in place of "master" and queries dbcompany.
 * Errors during instance discovery and during each company lookup are caught and ignored, so
 * callers get partial or empty results instead of exceptions.
 */
using Microsoft.Data.SqlClient;
using System.Data;
using Microsoft.Data.Sql;
using Microsoft.Win32;

namespace VelviMex.Services.SqlServer
{
    public class SqlServerService: ISqlServerService
    {

        public List<string> GetAllInstances(bool searchInNetwork)
        {
            List<string> serverList = new List<string>();
            try
            {
                if (searchInNetwork)
                {
                    //Get current  machine name
                    string serverName = Environment.MachineName;

                    //Get a instance of SqlDataSourceEnumerator
                    SqlDataSourceEnumerator instance = SqlDataSourceEnumerator.Instance;

                    System.Data.DataTable dataTable = instance.GetDataSources();

                    for (int i = 0; i < dataTable.Rows.Count; i++)
                    {
                        // Rows whose ServerName equals this machine's name are left out of the
                        // network results altogether.
                        if (serverName != dataTable.Rows[i]["ServerName"].ToString())
                        {
                            // A default instance has no instance name, and that cell is not a
                            // string, so only the server name is added. A named instance becomes
                            // Server\Instance, for example HOST\SQLEXPRESS.
                            if (dataTable.Rows[i]["InstanceName"] is string)
                                serverList.Add(dataTable.Rows[i]["ServerName"]?.ToString() + @"\" + dataTable.Rows[i]["InstanceName"]?.ToString());
                            else
                                serverList.Add(dataTable.Rows[i]["ServerName"].ToString());
                        }

                    }
                }
                else
                {
                    using var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server");
                    string?[]? instances = (string[])key.GetValue("InstalledInstances");

                    if (instances.Length > 0)
                    {
                        foreach (string element in instances)
                        {
                            string sqlname = "";
                            // The default instance MSSQLSERVER is reached by the machine name
                            // alone. Any other instance becomes MachineName\Instance.
                            if (element == "MSSQLSERVER")
                                sqlname = System.Environment.MachineName;
                            else
                                sqlname = System.Environment.MachineName + @"\" + element;
                            serverList.Add(sqlname);
                        }
                    }
                }

            }
            catch (System.Exception)
            {
            }
            return serverList;


        }


     

        public Dictionary<string, string> GetDatabases(string instance)
        {


            Dictionary<string, string> dbs = new Dictionary<string, string>();
            string connectionString = GenerateConnectionString(instance, "master");
            // Matches physical file names ending in accountant.mdf, with zero to four digits
            // allowed before the extension. The join returns one row per matching file.
            string query = @"
                SELECT sd.name
                FROM master.sys.databases sd
                inner join master.sys.master_files mf
                on sd.database_id = mf.database_id
                WHERE mf.physical_name like N'%accountant.mdf'
                    or mf.physical_name like N'%accountant[0-9].mdf'
                    or mf.physical_name like N'%accountant[0-9][0-9].mdf'
                    or mf.physical_name like N'%accountant[0-9][0-9][0-9].mdf'
                    or mf.physical_name like N'%accountant[0-9][0-9][0-9][0-9].mdf'";
            DataTable databases = ExecuteQuery(connectionString, query);

            if (databases != null && databases.Rows.Count > 0)
            {
                foreach (DataRow db in databases.Rows)
                {
                    DataTable data = null;
                    try
                    {
                        // String.Replace swaps every "master" in the connection string for the
                        // database name, so the query runs in that database. A failure here leaves
                        // data null and the default label is used.
                        data = ExecuteQuery(connectionString.Replace("master", db[0].ToString()), "select top(1) companyname from dbcompany ");
                    }
                    catch (System.Exception)
                    {
                    }
                    // Default label, kept when no company row can be read.
                    string companyName = "نا مشخص";
                    if (data != null && data.Rows.Count > 0)
                    {
                        companyName = data.Rows[0][0].ToString();
                    }
                    // The key is the database name and the value is the first companyname row, or
                    // the default label.
                    dbs.Add(db[0].ToString(), companyName);
                }

            }

            return dbs;
        }
        public string GenerateConnectionString(string instance, string database)
        {
            // Instance and database are inserted exactly as given into the placeholders of a
            // template that uses integrated Windows authentication.
            string connectionString = "Server=[Server];Database=[Database];Integrated Security=True;TrustServerCertificate=True;";
            return connectionString.Replace("[Server]", instance).Replace("[Database]", database);
        }


        /// <summary>
        /// Opens a connection, fills a DataSet and returns its first table, or null when the query
        /// returns no result set. Connection and query errors reach the caller.
        /// </summary>
        private DataTable ExecuteQuery(string connectionString, string query)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                SqlDataAdapter adapter = new SqlDataAdapter(new SqlCommand(query, conn) { CommandType = CommandType.Text });

                DataSet ds = new DataSet();
                adapter.Fill(ds);
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }

            }
            return null;
        }

    }
}
