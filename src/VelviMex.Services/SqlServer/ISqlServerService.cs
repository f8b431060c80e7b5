/*
 * Contract for listing SQL Server instances, optionally searching the network, reading an
 * instance's databases, and building a connection string.
 */
using System;
using System.Collections.Generic;

namespace VelviMex.Services.SqlServer
{
    public interface ISqlServerService
    {
        List<String> GetAllInstances(bool searchInNetwork);
        Dictionary<String, String> GetDatabases(String instance);
        String GenerateConnectionString(String instance, String database);
    }
}
