using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;
using MySqlConnector;

namespace OnlineCarRental.Tests;

// Starts the site with start.sh (unless it already answers), shares it with every test, and reaches
// its database and mail sink the way the site does.
public sealed class SiteFixture : IDisposable
{
    public const string LoginUrl = "http://127.0.0.1:8080/Admin/AdminLogin.aspx";
    public const string AdminEmail = "admin@onlinecarrental.local";
    public const string AdminPassword = "admin123";
    private const string ConnectionString = "Server=127.0.0.1;Port=3306;Database=onlinecarrental;User ID=carrental;Password=carrental";

    public string Root { get; }
    private readonly Process site;

    public SiteFixture()
    {
        Root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(Root, "OnlineCarRental.sln")))
        {
            Root = Path.GetDirectoryName(Root.TrimEnd('/'));
        }
        if (Answers())
        {
            return;
        }
        Directory.CreateDirectory(Path.Combine(Root, "run"));
        site = Process.Start(new ProcessStartInfo("bash", "-c \"./start.sh > run/start.log 2>&1\"") { WorkingDirectory = Root });
        for (var waited = Stopwatch.StartNew(); !Answers(); Thread.Sleep(2000))
        {
            if (site.HasExited || waited.Elapsed > TimeSpan.FromMinutes(5))
            {
                throw new InvalidOperationException("The site did not start: " + File.ReadAllText(Path.Combine(Root, "run/start.log")));
            }
        }
    }

    private static bool Answers()
    {
        try
        {
            using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(90) };
            return http.GetAsync(LoginUrl).Result.IsSuccessStatusCode;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public string MailLog => File.ReadAllText(Path.Combine(Root, "run/mail.log"));

    public string Scalar(string sql, params object[] args)
    {
        using var con = new MySqlConnection(ConnectionString);
        con.Open();
        using var cmd = new MySqlCommand(sql, con);
        for (int i = 0; i < args.Length; i++)
        {
            cmd.Parameters.AddWithValue("@p" + i, args[i]);
        }
        return Convert.ToString(cmd.ExecuteScalar());
    }

    public void Dispose()
    {
        site?.Kill(true);
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture>
{
}
