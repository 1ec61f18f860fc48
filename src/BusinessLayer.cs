/*
 * Runs the admin pages' SQL through two helpers: getData fills a DataTable and getValue returns
 * the first cell of the first row as a string. Lookup lists take an isdeleted flag, so one query
 * serves both the active and the soft-deleted view. The Count methods return counts as strings for
 * callers to compare with "0". MultiOperation writes rows and records each insert's id per table
 * in idents, which getIdent reads first. Car and booking queries are built from shared fragments,
 * so each search and its count cover the same rows.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Net.Mail;
using MySqlConnector;

// Data access for the admin pages: every member runs its SQL against the MariaDB database
// named by the OnlineCarRental connection string in web.config.
public class BusinessLayer
{
    /// <summary>
    /// Read once, when the class is first used; a missing OnlineCarRental entry makes that first
    /// use throw, since the indexer then yields null.
    /// </summary>
    private static readonly string connectionString = ConfigurationManager.ConnectionStrings["OnlineCarRental"].ConnectionString;

    // Id of the last row this instance inserted, by table, for getIdent.
    private readonly Hashtable idents = new Hashtable();

    /// <summary>
    /// Features is a correlated subquery holding each car's feature names in alphabetical order,
    /// joined by &lt;br/&gt;, so features GPS and AC give "AC&lt;br/&gt;GPS"; a car with no
    /// features gets NULL.
    /// </summary>
    private const string CarColumns = "select c.pkCarId, c.PlateNumber, c.FuelType, c.Color, c.Rent, c.KilometerDone, c.MileageCity, c.MileageHighway, c.FuelTankCapacity, c.ImageUrl, c.fkCityId, c.fkModelId, c.fkCarTypeId, m.ModelName, t.CarType, ci.CityName,"
        + " (select group_concat(f.Feature order by f.Feature separator '<br/>') from tblCarFeatureDetail d join tblFeature f on f.pkFeatureId=d.fkFeatureId where d.fkCarId=c.pkCarId) as Features";
    /// <summary>
    /// Inner joins: a car whose model, type or city row is absent drops out of every listing and
    /// count built on this, while soft-deleted lookup rows still join.
    /// </summary>
    private const string CarFrom = " from tblCar c join tblCarModel m on m.pkModelId=c.fkModelId join tblCarType t on t.pkCarTypeId=c.fkCarTypeId join tblCity ci on ci.pkCityId=c.fkCityId";
    private const string CarSearch = " where c.IsDeleted=0 and (c.PlateNumber like @text or c.FuelType like @text or c.Color like @text or m.ModelName like @text or t.CarType like @text or ci.CityName like @text)";

    private const string BookingColumns = "select c.Rent, cu.FName, cu.LName, cs.StateName as CustState, cc.CityName as CustCity, cu.EmailId, cu.Address, cu.MobileNo,"
        + " b.pkBookingId, b.BookingDate, b.PickupDate, b.DropDate, b.PickupTime, b.DropoffTime, ps.StateName as PickUpStateName, pc.CityName as PickUpCityName,"
        + " ds.StateName as DropStateName, dc.CityName as DropCityName, c.PlateNumber, m.ModelName, b.Status, tr.pkTransactionId, tr.TotalINR, tr.TransactionStatus";
    /// <summary>
    /// The city and state tables are joined three times, for the customer's, pickup and drop
    /// places, hence the aliases. The transaction is a left join, so a booking with no transaction
    /// still lists, with null transaction columns.
    /// </summary>
    private const string BookingFrom = " from tblBooking b join tblCustomer cu on cu.pkCustomerId=b.fkCustomerId"
        + " join tblCity cc on cc.pkCityId=cu.fkCityId join tblState cs on cs.pkStateId=cc.fkStateId"
        + " join tblCity pc on pc.pkCityId=b.fkPickUpCityId join tblState ps on ps.pkStateId=pc.fkStateId"
        + " join tblCity dc on dc.pkCityId=b.fkDropCityId join tblState ds on ds.pkStateId=dc.fkStateId"
        + " join tblCar c on c.pkCarId=b.fkCarId join tblCarModel m on m.pkModelId=c.fkModelId"
        + " left join tblTransaction tr on tr.fkBookingId=b.pkBookingId";
    /// <summary>
    /// concat_ws joins the fields with spaces and skips nulls, so one pattern can span fields:
    /// "Ravi K" matches first name Ravi with a last name starting K.
    /// </summary>
    private const string BookingSearch = " where concat_ws(' ', b.pkBookingId, cu.FName, cu.LName, cu.EmailId, cu.MobileNo, c.PlateNumber, m.ModelName, b.BookingDate, pc.CityName, dc.CityName) like @text";

    /// <summary>
    /// Fill opens and closes the connection itself, so no Open is needed here; no matching rows
    /// gives an empty table that still has its columns.
    /// </summary>
    private DataTable getData(string sql, params MySqlParameter[] parameters)
    {
        using (MySqlConnection con = new MySqlConnection(connectionString))
        using (MySqlCommand cmd = new MySqlCommand(sql, con))
        {
            cmd.Parameters.AddRange(parameters);
            DataTable dt = new DataTable();
            new MySqlDataAdapter(cmd).Fill(dt);
            return dt;
        }
    }

    /// <summary>
    /// ExecuteScalar needs an open connection. Convert.ToString turns a null or DBNull result into
    /// "", so a query with no row returns an empty string.
    /// </summary>
    private string getValue(string sql, params MySqlParameter[] parameters)
    {
        using (MySqlConnection con = new MySqlConnection(connectionString))
        using (MySqlCommand cmd = new MySqlCommand(sql, con))
        {
            cmd.Parameters.AddRange(parameters);
            con.Open();
            return Convert.ToString(cmd.ExecuteScalar());
        }
    }

    private static MySqlParameter param(string name, object value)
    {
        return new MySqlParameter(name, value);
    }

    /// <summary>
    /// Wraps the text for a contains-match: "KA01" becomes "%KA01%". An empty text gives "%%",
    /// which matches any non-null value, and any % or _ in the text act as wildcards.
    /// </summary>
    private static MySqlParameter likeText(string text)
    {
        return new MySqlParameter("@text", "%" + text + "%");
    }

    /// <summary>
    /// Pastes the Hashtable values into the statement as written, so COLVALUE, UPDATEVALUE and
    /// CONDITION must already be SQL text, with the caller doing any quoting. An OPTYPE other than
    /// I, U or D returns 0 without touching the database. Otherwise it returns the rows affected.
    /// </summary>
    public int MultiOperation(Hashtable ht)
    {
        string sql;
        switch (ht["OPTYPE"].ToString())
        {
            case "I":
                sql = "insert into " + ht["TABLENAME"] + " (" + ht["COLNAME"] + ") values (" + ht["COLVALUE"] + ")";
                break;
            case "U":
                sql = "update " + ht["TABLENAME"] + " set " + ht["UPDATEVALUE"] + " where " + ht["CONDITION"];
                break;
            case "D":
                sql = "delete from " + ht["TABLENAME"] + " where " + ht["CONDITION"];
                break;
            default:
                return 0;
        }
        using (MySqlConnection con = new MySqlConnection(connectionString))
        using (MySqlCommand cmd = new MySqlCommand(sql, con))
        {
            con.Open();
            int rows = cmd.ExecuteNonQuery();
            // Keeps the new row's id under its table name so getIdent on this same instance
            // returns it; a fresh BusinessLayer has none recorded.
            if (ht["OPTYPE"].ToString() == "I")
            {
                idents[ht["TABLENAME"].ToString()] = cmd.LastInsertedId;
            }
            return rows;
        }
    }

    public bool checkduplicate(string table, string condition)
    {
        return getValue("select count(*) from " + table + " where " + condition) != "0";
    }

    /// <summary>
    /// True when at least one non-deleted admin has both this email and this password.
    /// </summary>
    public bool checkLogin(string email, string password)
    {
        return getValue("select count(*) from tblAdmin where EmailId=@email and Password=@password and IsDeleted=0", param("@email", email), param("@password", password)) != "0";
    }

    /// <summary>
    /// Gives an empty table when the email is unknown or its admin is soft-deleted.
    /// </summary>
    public DataTable getPassword(string email)
    {
        return getData("select EmailId, Password from tblAdmin where EmailId=@email and IsDeleted=0", param("@email", email));
    }

    /// <summary>
    /// The SMTP server and the sender come from the configured mail settings, since neither is set
    /// here. Any exception, from a malformed To address to a failed send, becomes false.
    /// </summary>
    public bool SendMail(string to, string body)
    {
        try
        {
            MailMessage message = new MailMessage();
            message.To.Add(to);
            message.Subject = "Online Car Rental";
            message.Body = body;
            new SmtpClient().Send(message);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public DataTable getAccountDetail(string isdeleted, string email)
    {
        return getData("select pkAdminId, FName, LName, EmailId, MobileNo from tblAdmin where IsDeleted=@isdeleted and EmailId=@email", param("@isdeleted", isdeleted), param("@email", email));
    }

    /// <summary>
    /// isdeleted "0" lists active rows and "1" the soft-deleted ones, sorted by name; the other
    /// lookup collections follow the same pattern.
    /// </summary>
    public DataTable stateCollection(string isdeleted)
    {
        return getData("select pkStateId, StateName from tblState where IsDeleted=@isdeleted order by StateName", param("@isdeleted", isdeleted));
    }

    public DataTable getStateById(string id)
    {
        return getData("select StateName, pkStateId from tblState where pkStateId=@id", param("@id", id));
    }

    public DataTable cityCollection(string isdeleted)
    {
        // A city whose state row is missing is left out, but cities under a soft-deleted state are
        // listed.
        return getData("select c.pkCityId, c.CityName, c.fkStateId, s.StateName from tblCity c join tblState s on s.pkStateId=c.fkStateId where c.IsDeleted=@isdeleted order by s.StateName, c.CityName", param("@isdeleted", isdeleted));
    }

    public DataTable getCityById(string id)
    {
        return getData("select c.CityName, c.pkCityId, s.StateName, c.fkStateId from tblCity c join tblState s on s.pkStateId=c.fkStateId where c.pkCityId=@id", param("@id", id));
    }

    public DataTable featureCollection(string isdeleted)
    {
        return getData("select pkFeatureId, Feature from tblFeature where IsDeleted=@isdeleted order by Feature", param("@isdeleted", isdeleted));
    }

    public DataTable getFeatureById(string id)
    {
        return getData("select pkFeatureId, Feature from tblFeature where pkFeatureId=@id", param("@id", id));
    }

    public DataTable modelCollection(string isdeleted)
    {
        return getData("select pkModelId, ModelName from tblCarModel where IsDeleted=@isdeleted order by ModelName", param("@isdeleted", isdeleted));
    }

    public DataTable getModelById(string id)
    {
        return getData("select pkModelId, ModelName from tblCarModel where pkModelId=@id", param("@id", id));
    }

    public DataTable CarTypeCollection(string isdeleted)
    {
        return getData("select pkCarTypeId, CarType from tblCarType where IsDeleted=@isdeleted order by CarType", param("@isdeleted", isdeleted));
    }

    public DataTable getCarTypeById(string id)
    {
        return getData("select pkCarTypeId, CarType from tblCarType where pkCarTypeId=@id", param("@id", id));
    }

    public string CityCount(string stateId)
    {
        return getValue("select count(*) from tblCity where fkStateId=@id and IsDeleted=0", param("@id", stateId));
    }

    public string CarCount(string cityId)
    {
        return getValue("select count(*) from tblCar where fkCityId=@id and IsDeleted=0", param("@id", cityId));
    }

    public string carfeaturecount(string featureId)
    {
        // Only links to cars that are not soft-deleted count, so a feature used only by deleted
        // cars reads "0".
        return getValue("select count(*) from tblCarFeatureDetail d join tblCar c on c.pkCarId=d.fkCarId where d.fkFeatureId=@id and c.IsDeleted=0", param("@id", featureId));
    }

    public string CarModelCount(string modelId)
    {
        return getValue("select count(*) from tblCar where fkModelId=@id and IsDeleted=0", param("@id", modelId));
    }

    public string CarTypeCount(string typeId)
    {
        return getValue("select count(*) from tblCar where fkCarTypeId=@id and IsDeleted=0", param("@id", typeId));
    }

    /// <summary>
    /// Takes the table and column names as text pasted into the SQL; only the id is a parameter.
    /// </summary>
    public string checkStatedependency(string table, string pkColumn, string id)
    {
        return getValue("select count(*) from " + table + " where " + pkColumn + "=@id and IsDeleted=0", param("@id", id));
    }

    public DataTable carCollection(string isdeleted)
    {
        return getData(CarColumns + CarFrom + " where c.IsDeleted=@isdeleted order by c.pkCarId", param("@isdeleted", isdeleted));
    }

    public DataTable getCarById(string id)
    {
        return getData(CarColumns + CarFrom + " where c.pkCarId=@id", param("@id", id));
    }

    /// <summary>
    /// Prefers the id this instance recorded at its last insert into the table. Otherwise it reads
    /// the next AUTO_INCREMENT value minus one: a next value of 42 gives "41", the highest id
    /// handed out so far, whoever inserted it. A table not in the current schema gives "".
    /// </summary>
    public string getIdent(string table)
    {
        if (idents.ContainsKey(table))
        {
            return idents[table].ToString();
        }
        return getValue("select auto_increment - 1 from information_schema.tables where table_schema=database() and table_name=@table", param("@table", table));
    }

    public DataTable SearchCar(string text)
    {
        return getData(CarColumns + CarFrom + CarSearch + " order by c.pkCarId", likeText(text));
    }

    /// <summary>
    /// Shares CarFrom and CarSearch with SearchCar, so this count matches the rows SearchCar
    /// returns for the same text.
    /// </summary>
    public string SearchedCarsCount(string text)
    {
        return getValue("select count(*)" + CarFrom + CarSearch, likeText(text));
    }

    public string TotalCarsCount()
    {
        return getValue("select count(*) from tblCar where IsDeleted=0");
    }

    /// <summary>
    /// The text "All" drops the status filter; any other value is compared with Status as given.
    /// Newest bookings come first.
    /// </summary>
    public DataTable getBookingDetail(string status)
    {
        if (status == "All")
        {
            return getData(BookingColumns + BookingFrom + " order by b.pkBookingId desc");
        }
        return getData(BookingColumns + BookingFrom + " where b.Status=@status order by b.pkBookingId desc", param("@status", status));
    }

    public DataTable getBookingDetailById(string id)
    {
        return getData(BookingColumns + BookingFrom + " where b.pkBookingId=@id", param("@id", id));
    }

    public DataTable SearchBooking(string text)
    {
        return getData(BookingColumns + BookingFrom + BookingSearch + " order by b.pkBookingId desc", likeText(text));
    }

    public string SearchedBookingCount(string text)
    {
        return getValue("select count(*)" + BookingFrom + BookingSearch, likeText(text));
    }

    /// <summary>
    /// Counts tblBooking directly, so it skips the status filter and the joins that BookingFrom
    /// applies.
    /// </summary>
    public string TotalBookingCount()
    {
        return getValue("select count(*) from tblBooking");
    }
}
