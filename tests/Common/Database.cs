using System;
using System.IO;
using Elledor.Data.Scripting;
using Elledor.DataAccess.Common;

/// <summary>
/// One fresh Incident database per test run, made from the shipped script by 006's DbScripter, and a db.config
/// naming it (the data layer caches one connection factory per model for the whole process). Besides "Incident",
/// the config holds a pool of one connection ("Pool") and a model with a factory type that does not exist ("BadType").
/// </summary>
internal static partial class Database
{
    internal static readonly string Dir = Path.Combine(Path.GetTempPath(), "elledor-test-" + Guid.NewGuid().ToString("N"));

    static Database()
    {
        Directory.CreateDirectory(Dir);
        string sdf = Path.Combine(Dir, "Incident.sdf");
        string bin = Path.GetDirectoryName(new Uri(typeof(Database).Assembly.CodeBase).LocalPath);
        using (var scripter = new DbScripter { ConnectionString = "Data Source=" + sdf })
        using (var script = File.OpenText(Path.Combine(bin, "Incident.sql")))
        {
            scripter.OpenNew(true);
            scripter.ExecuteScript(script);
        }
        string handlers = "<ConnectionFactory>Elledor.DataAccess.EventHandlers.CeConnectionFactory, TableEventHandlerCF</ConnectionFactory>"
            + "<TableEventHandler>Elledor.DataAccess.EventHandlers.CeTableEventHandler, TableEventHandlerCF</TableEventHandler>";
        File.WriteAllText(Path.Combine(Dir, "db.config"),
            "<DbConfig>"
            + "<Model name=\"Incident\"><ConnectionString>Data Source=" + sdf + "</ConnectionString><Provider>System.Data.SqlServerCE</Provider>"
            + "<ConnectionPool>On</ConnectionPool><MaxConnections>4</MaxConnections>" + handlers + "</Model>"
            + "<Model name=\"Pool\"><ConnectionString>Data Source=" + sdf + "</ConnectionString><Provider>System.Data.SqlServerCE</Provider>"
            + "<ConnectionPool>On</ConnectionPool><MaxConnections>1</MaxConnections>" + handlers + "</Model>"
            + "<Model name=\"BadType\"><ConnectionString>Data Source=" + sdf + "</ConnectionString><Provider>System.Data.SqlServerCE</Provider>"
            + "<ConnectionFactory>Elledor.DataAccess.EventHandlers.NoSuchFactory, TableEventHandlerCF</ConnectionFactory></Model>"
            + "</DbConfig>");
        DbConfig.DbConfigPath = Path.Combine(Dir, "db.config");
        AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { Directory.Delete(Dir, true); } catch (IOException) { } };
    }

    internal static void Init()
    {
    }
}
