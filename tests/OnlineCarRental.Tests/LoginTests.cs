/*
 * Checks admin login: the right email and password land on State.aspx and a wrong password stays
 * with a message. Admin pages opened without a session go back to the login page. A forgotten
 * password is mailed only to a known email, as seen in site.MailLog.
 */
using System.Threading.Tasks;

namespace OnlineCarRental.Tests;

[Collection("site")]
public class LoginTests(SiteFixture site)
{
    [Fact]
    public async Task RightEmailAndPasswordOpenTheStatesPage()
    {
        var browser = await AdminBrowser.LogIn();
        Assert.EndsWith("/Admin/State.aspx", browser.Url.AbsolutePath);
    }

    [Fact]
    public async Task WrongPasswordIsRefused()
    {
        // Only the password is overridden; the email stays LogIn's default.
        var browser = await AdminBrowser.LogIn(password: "not-the-password");
        Assert.EndsWith("/Admin/AdminLogin.aspx", browser.Url.AbsolutePath);
        Assert.Equal("Invalid Email-id or Password", browser.Text("Label1"));
    }

    [Fact]
    public async Task PageOpenedWithoutLoggingInRedirectsToLogIn()
    {
        var browser = new AdminBrowser();
        await browser.Open("http://127.0.0.1:8080/Admin/State.aspx");
        Assert.EndsWith("/Admin/AdminLogin.aspx", browser.Url.AbsolutePath);
        // Bill.aspx gets a real booking id, so the redirect can only come from the absent login.
        await browser.Open("Bill.aspx?id=" + site.AddBooking(1)["Booking"]);
        Assert.EndsWith("/Admin/AdminLogin.aspx", browser.Url.AbsolutePath);
    }

    [Fact]
    public async Task ForgottenPasswordIsMailedToAKnownEmail()
    {
        var browser = new AdminBrowser();
        await browser.Open(SiteFixture.LoginUrl);
        browser.Set("txt_fgemail", SiteFixture.AdminEmail);
        await browser.Click("btn_submit");
        Assert.Equal("Password successfully send", browser.Text("Label1"));
        Assert.Contains("To: " + SiteFixture.AdminEmail, site.MailLog);
        // The mail body must carry the stored password right after its label.
        Assert.Contains("Your Password are:" + SiteFixture.AdminPassword, site.MailLog);
    }

    [Fact]
    public async Task ForgottenPasswordForAnUnknownEmailIsRefused()
    {
        var browser = new AdminBrowser();
        await browser.Open(SiteFixture.LoginUrl);
        browser.Set("txt_fgemail", "nobody@onlinecarrental.local");
        await browser.Click("btn_submit");
        Assert.Equal("wrong email-id", browser.Text("Label1"));
    }
}
