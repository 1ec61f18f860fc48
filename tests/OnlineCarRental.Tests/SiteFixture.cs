/*
 * Finds the repository root by walking up from the test output folder, then either reuses a site
 * that already answers on its admin login page or launches it and polls until it does. Tests reach
 * the database through Scalar, which runs a batch with positional parameters and returns one
 * value, and can read the mail sink file. AddCar inserts a linked chain of lookup rows and a car
 * in one batch, and AddBooking builds a customer, booking and transaction on top of that car.
 * Dispose stops the process only when this fixture started it.
 */
using System;
using System.Collections.Generic;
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
    private const string ConnectionString = "Server=127.0.0.1;Port=3306;Database=onlinecarrental;User ID=carrental;Password=carrental;Allow User Variables=true";

    public string Root { get; }
    private readonly Process site;

    public SiteFixture()
    {
        Root = AppContext.BaseDirectory;
        // TrimEnd drops a trailing slash so GetDirectoryName yields the parent rather than the
        // same folder.
        while (!File.Exists(Path.Combine(Root, "OnlineCarRental.sln")))
        {
            Root = Path.GetDirectoryName(Root.TrimEnd('/'));
        }
        // When the site already answers, site stays null and Dispose leaves that site running.
        if (Answers())
        {
            return;
        }
        Directory.CreateDirectory(Path.Combine(Root, "run"));
        // The run folder must exist before the shell can redirect into run/start.log, which the
        // failure message below reads back.
        site = Process.Start(new ProcessStartInfo("bash", "-c \"./start.sh > run/start.log 2>&1\"") { WorkingDirectory = Root });
        // Probes every two seconds and fails if the script exits or five minutes pass; each probe
        // can itself block for up to 90 seconds.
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
            // A non-success status, a timeout or a refused connection all count as not answering.
            return http.GetAsync(LoginUrl).Result.IsSuccessStatusCode;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Rereads the whole file on each access.
    /// </summary>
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

    // An active car with its own state, city, model, type and feature; returns their names by kind.
    public Dictionary<string, string> AddCar(string plate)
    {
        var names = new Dictionary<string, string> { ["Plate"] = plate };
        foreach (var kind in new[] { "State", "City", "Model", "Type", "Feature" })
        {
            // Plate "BK1" gives "CityBK1", so the names are unique when the plate is.
            names[kind] = kind + plate;
        }
        // Each id is saved right after its insert because the next insert replaces last_insert_id;
        // the city takes the state id directly and the feature detail takes the car id.
        Scalar("insert into tblState (StateName) values (@p0); insert into tblCity (CityName, fkStateId) values (@p1, last_insert_id());"
            + " set @city = last_insert_id(); insert into tblCarModel (ModelName) values (@p2); set @model = last_insert_id();"
            + " insert into tblCarType (CarType) values (@p3); set @type = last_insert_id(); insert into tblFeature (Feature) values (@p4);"
            + " set @feature = last_insert_id(); insert into tblCar (PlateNumber, FuelType, Color, Rent, KilometerDone, MileageCity, MileageHighway,"
            + " FuelTankCapacity, ImageUrl, fkCityId, fkModelId, fkCarTypeId) values (@p5, 'Petrol', 'Red', 1500, '100', '12', '15', '40', '~/images/car/none.jpg', @city, @model, @type);"
            + " insert into tblCarFeatureDetail (fkCarId, fkFeatureId) values (last_insert_id(), @feature)",
            names["State"], names["City"], names["Model"], names["Type"], names["Feature"], plate);
        return names;
    }

    // A booking by a new customer of a new car (rent 1500 a day), paid in full; returns the car's names and the booking id.
    public Dictionary<string, string> AddBooking(int status, string pickupDate = "01-12-2026", string dropDate = "03-12-2026", int paid = 4500)
    {
        var names = AddCar(AdminBrowser.Unique("BK"));
        // The customer gets the new car's city and the plate as last name, and the booking is
        // selected by plate; pickupDate also serves as BookingDate, and the default paid of 4500
        // is three times the 1500 rent.
        names["Booking"] = Scalar("insert into tblCustomer (FName, LName, EmailId, Address, MobileNo, fkCityId) select 'Ravi', @p0, 'ravi@example.com',"
            + " '12 Beach Road', '9000000000', pkCityId from tblCity where CityName=@p1; insert into tblBooking (fkCustomerId, fkCarId, BookingDate,"
            + " PickupDate, DropDate, PickupTime, DropoffTime, fkPickUpCityId, fkDropCityId, Status, TotalRent) select last_insert_id(), pkCarId, @p2, @p2,"
            + " @p3, '10:00', '18:00', fkCityId, fkCityId, @p4, @p5 from tblCar where PlateNumber=@p0; set @booking = last_insert_id();"
            + " insert into tblTransaction (fkBookingId, TotalINR, TransactionStatus) values (@booking, @p5, 'Success'); select @booking",
            names["Plate"], names["City"], pickupDate, dropDate, status, paid);
        return names;
    }

    public void Dispose()
    {
        // Passing true also kills child processes started by the script.
        site?.Kill(true);
    }
}

/// <summary>
/// Test classes marked with the "site" collection share one SiteFixture instance.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture>
{
}
