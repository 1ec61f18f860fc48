/*
 * Drives the admin booking pages in a browser session and checks each outcome both on the page and
 * in the database through site.Scalar. Each booking test seeds its own booking with
 * site.AddBooking and finds it by its plate. AccountTests inserts a new admin per test, so account
 * and password edits leave the shared login alone.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OnlineCarRental.Tests;

/// <summary>
/// xUnit runs test classes in the same named collection one at a time, not in parallel.
/// </summary>
[Collection("site")]
public class BookingTests(SiteFixture site)
{
    /// <summary>
    /// Logs in afresh, opens the booking list and clicks View in the row holding the booking's
    /// plate.
    /// </summary>
    private static async Task<AdminBrowser> View(Dictionary<string, string> booking)
    {
        var browser = await AdminBrowser.LogIn();
        await browser.Open("BookingDetails.aspx");
        await browser.ClickInRow(booking["Plate"], "btn_view");
        return browser;
    }

    private string Booking(string column, Dictionary<string, string> booking) =>
        site.Scalar("select " + column + " from tblBooking where pkBookingId=@p0", booking["Booking"]);

    [Fact]
    public async Task BookingsAreListedFilteredAndViewed()
    {
        var picked = site.AddBooking(3);
        var browser = await AdminBrowser.LogIn();
        await browser.Open("BookingDetails.aspx");
        Assert.Equal("Total Bookings = " + site.Scalar("select count(*) from tblBooking"), browser.Text("lbl_total_bookings"));
        Assert.Contains("Picked", browser.Text("grd_bookingdetails"));

        // Raise posts back the dropdown's change: the Picked booking must vanish under status 1
        // and reappear under status 3.
        await browser.Set("DDL_status", "1").Raise("DDL_status");
        Assert.DoesNotContain(picked["Plate"], browser.Html);
        await browser.Set("DDL_status", "3").Raise("DDL_status");
        await browser.ClickInRow(picked["Plate"], "btn_view");
        // The name label must read Ravi followed by the plate, which ties the details shown to
        // this booking.
        Assert.Equal("Ravi " + picked["Plate"], browser.Text("lbl_cname"));
        Assert.Equal(picked["Model"], browser.Text("lbl_car_model"));
        Assert.Equal(picked["City"], browser.Text("lbl_drop_city"));
        Assert.Equal(picked["State"], browser.Text("lbl_drop_state"));
        Assert.Equal("Picked", browser.Text("lbl_status"));
        Assert.Equal("4500.00", browser.Text("lbl_total_inr"));
    }

    [Fact]
    public async Task BookedIsMarkedPickedThenReturned()
    {
        var booking = site.AddBooking(1);
        var browser = await View(booking);
        await browser.Raise("link_update_status");
        // Saving with neither checkbox ticked must show the prompt and leave the stored status at
        // 1.
        await browser.Raise("link_Save_status");
        Assert.Equal("Please Select status", browser.Text("lbl_msg"));
        Assert.Equal("1", Booking("Status", booking));

        await browser.Set("chk_picked", "on").Raise("link_Save_status");
        Assert.Equal("Picked", browser.Text("lbl_status"));
        await browser.Raise("link_update_status");
        await browser.Set("chk_returned", "on").Raise("link_Save_status");
        Assert.Equal("Returned", browser.Text("lbl_status"));
        Assert.Equal("4", Booking("Status", booking));
    }

    [Fact]
    public async Task LaterDropDateChargesTheExtraDays()
    {
        // The seeded drop date is 03-12-2026, and dates are typed as dd-MM-yyyy.
        var booking = site.AddBooking(3);
        var browser = await View(booking);
        await browser.Raise("link_update_ddate");
        await browser.Set("txt_update_date", "05-12-2026").Raise("txt_update_date");
        // Moving the drop date two days later to 05-12-2026 adds 3000, so 1500 a day, taking the
        // rent from 4500 to 7500.
        Assert.Equal("7500", browser.Text("lbl_updated_rent"));
        await browser.Set("txt_update_date", "02-12-2026").Raise("txt_update_date");
        // A date before the current drop date is refused, and saving after it must leave
        // 03-12-2026 stored.
        Assert.Equal("invalid", browser.Text("lbl_error"));
        await browser.Raise("link_ddate_save");
        Assert.Equal("03-12-2026", Booking("DropDate", booking));
        // A date typed as yyyy-MM-dd is refused too.
        await browser.Set("txt_update_date", "2026-12-05").Raise("txt_update_date");
        Assert.Equal("invalid", browser.Text("lbl_error"));

        await browser.Set("txt_update_date", "05-12-2026").Raise("txt_update_date");
        Assert.Equal("7500", browser.Text("lbl_updated_rent"));
        Assert.Equal("3000", browser.Text("lbl_charge"));
        await browser.Raise("link_ddate_save");
        Assert.Equal("Updated Successfully", browser.Text("lbl_msg"));
        Assert.Equal("05-12-2026", Booking("DropDate", booking));
        Assert.Equal("7500.00", Booking("TotalRent", booking));
    }

    [Fact]
    public async Task BookingIsFoundAndItsBillShown()
    {
        var booking = site.AddBooking(4);
        var browser = await AdminBrowser.LogIn();
        await browser.Open("BookingDetails.aspx");
        await browser.Set("txt_search", booking["Plate"]).Click("btn_search");
        Assert.Equal("Found 1 records", browser.Text("lbl_search"));
        await browser.ClickInRow(booking["Plate"], "btn_view");
        await browser.Click("btn_bill");
        // The bill opens Bill.aspx with the booking id in the query, and its report writes each
        // column as a th/td pair.
        Assert.EndsWith("/Admin/Bill.aspx?id=" + booking["Booking"], browser.Url.PathAndQuery);
        Assert.Contains("<th>PlateNumber</th><td>" + booking["Plate"] + "</td>", browser.Html);
        Assert.Contains("<th>TotalINR</th><td>4500.00</td>", browser.Html);
    }
}

[Collection("site")]
public class AccountTests(SiteFixture site)
{
    private async Task<AdminBrowser> NewAdmin(string email, string password)
    {
        // Inserts the admin directly, with email and password bound to @p0 and @p1, then logs in
        // as that admin.
        site.Scalar("insert into tblAdmin (FName, LName, EmailId, Password, MobileNo) values ('Asha', 'Rao', @p0, @p1, '9123456780')", email, password);
        return await AdminBrowser.LogIn(email, password);
    }

    [Fact]
    public async Task AccountDetailsAreEditedIncludingTheEmail()
    {
        string email = AdminBrowser.Unique("old") + "@example.com", newEmail = AdminBrowser.Unique("new") + "@example.com";
        var browser = await NewAdmin(email, "pass1");
        await browser.Open("AccountDetail.aspx");
        Assert.Equal("Asha", browser.Value("txt_firstname"));
        Assert.Equal(email, browser.Value("txt_emailid"));

        await browser.Click("btn_edit");
        await browser.Set("txt_lastname", "Iyer").Set("txt_emailid", newEmail).Click("btn_update");
        Assert.Equal("Updated Successfully", browser.Text("lbl_msg"));
        await browser.Open("AccountDetail.aspx");
        Assert.Equal(newEmail, browser.Value("txt_emailid"));
        Assert.Equal("Iyer", browser.Value("txt_lastname"));

        await browser.Click("btn_edit");
        // Changing the row's email in the database while the page is in edit mode leaves no row
        // for the email the page holds, and the test expects an error with the button back at
        // Edit.
        site.Scalar("update tblAdmin set EmailId=@p0 where EmailId=@p1", email, newEmail);
        await browser.Click("btn_update");
        Assert.Equal("Error in Saving Data", browser.Text("lbl_msg"));
        Assert.Equal("Edit", browser.Value("btn_edit"));
    }

    [Fact]
    public async Task PasswordIsChangedOnlyWithTheRightOldPassword()
    {
        string email = AdminBrowser.Unique("pw") + "@example.com";
        var browser = await NewAdmin(email, "first");
        await browser.Open("ChangePassword.aspx");
        await browser.Set("txt_oldpassword", "wrong").Set("txt_newpassword", "second").Set("txt_confirmpassword", "second").Click("btn_save");
        // A wrong old password must show no message and leave the stored password unchanged.
        Assert.Equal("", browser.Text("lbl_msg"));
        Assert.Equal("first", site.Scalar("select Password from tblAdmin where EmailId=@p0", email));

        await browser.Set("txt_oldpassword", "first").Set("txt_newpassword", "second").Set("txt_confirmpassword", "second").Click("btn_save");
        Assert.Equal("Updated Successfully", browser.Text("lbl_msg"));
        // Only the new password logs in: it reaches State.aspx, while the old one stays on the
        // login page.
        Assert.EndsWith("/Admin/State.aspx", (await AdminBrowser.LogIn(email, "second")).Url.AbsolutePath);
        Assert.EndsWith("/Admin/AdminLogin.aspx", (await AdminBrowser.LogIn(email, "first")).Url.AbsolutePath);
    }
}
