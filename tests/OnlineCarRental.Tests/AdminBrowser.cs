using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace OnlineCarRental.Tests;

// Drives the Web Forms pages as a browser without script does: posts back the form's fields with the
// button pressed, or names the auto-postback control in __EVENTTARGET, and follows redirects.
public sealed class AdminBrowser
{
    /// <summary>
    /// Redirects are followed by Send, not the handler, so Url ends on the last page fetched. The
    /// cookie container keeps the login session between requests.
    /// </summary>
    private readonly HttpClient http = new(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });
    private readonly Dictionary<string, string> changes = new();
    private (string Name, string FileName, byte[] Content) upload;

    public Uri Url { get; private set; }
    public HttpStatusCode Status { get; private set; }
    public string Html { get; private set; } = "";

    public static async Task<AdminBrowser> LogIn(string email = SiteFixture.AdminEmail, string password = SiteFixture.AdminPassword)
    {
        var browser = new AdminBrowser();
        await browser.Open(SiteFixture.LoginUrl);
        browser.Set("txt_al_emailid", email).Set("txt_al_password", password);
        await browser.Click("btn_al_login");
        return browser;
    }

    /// <summary>
    /// A relative url resolves against the current page, so the first Open needs an absolute one.
    /// </summary>
    public Task Open(string url) => Send(new HttpRequestMessage(HttpMethod.Get, Url == null ? new Uri(url) : new Uri(Url, url)));

    private async Task Send(HttpRequestMessage request)
    {
        var response = await http.SendAsync(request);
        Url = request.RequestUri;
        // A redirect is followed with a GET, so Status and Html always come from the final page.
        if (response.Headers.Location != null)
        {
            await Open(response.Headers.Location.ToString());
            return;
        }
        Status = response.StatusCode;
        Html = await response.Content.ReadAsStringAsync();
    }

    public AdminBrowser Set(string id, string value)
    {
        changes[NameOf(id)] = value;
        return this;
    }

    public AdminBrowser Attach(string id, string fileName, byte[] content)
    {
        upload = (NameOf(id), fileName, content);
        return this;
    }

    public AdminBrowser Check(string rowText, string id = "chk") => Set(NameIn(Row(rowText), id), "on");

    // Ticks (or unticks) the box of a check box list labelled with the given text.
    public AdminBrowser Tick(string label, bool ticked = true)
    {
        var id = Regex.Match(Html, "<label for=\"([^\"]*)\">" + Regex.Escape(label) + "</label>").Groups[1].Value;
        var input = Regex.Match(Html, "<input[^>]*id=\"" + id + "\"[^>]*>").Value;
        // A null value drops the field in PostBack, as an unticked box posts nothing.
        changes[Attr(input, "name")] = ticked ? Attr(input, "value") : null;
        return this;
    }

    public string OptionValue(string id, string text) =>
        Regex.Match(Select(NameOf(id)), "<option[^>]*value=\"([^\"]*)\"[^>]*>" + Regex.Escape(text) + "</option>").Groups[1].Value;

    public Task Click(string id) => PostBack(NameOf(id), null);

    public Task ClickInRow(string rowText, string id) => PostBack(NameIn(Row(rowText), id), null);

    public Task Raise(string id) => PostBack(null, NameOf(id));

    private async Task PostBack(string button, string eventTarget)
    {
        var fields = Fields();
        foreach (var change in changes)
        {
            if (change.Value == null)
            {
                fields.Remove(change.Key);
            }
            else
            {
                fields[change.Key] = change.Value;
            }
        }
        // Staged values and the upload below apply to one postback only.
        changes.Clear();
        // An empty target with a named button is a button click; a target with no button is an
        // auto-postback.
        fields["__EVENTTARGET"] = eventTarget ?? "";
        if (button != null)
        {
            fields[button] = Attr(Input(button), "value");
        }
        var form = Regex.Match(Html, "<form[^>]*>").Value;
        // The action attribute is HTML-encoded (for example &amp;), so it is decoded before
        // resolving against Url.
        var request = new HttpRequestMessage(HttpMethod.Post, new Uri(Url, WebUtility.HtmlDecode(Attr(form, "action"))));
        if (upload.Name == null)
        {
            request.Content = new FormUrlEncodedContent(fields);
        }
        else
        {
            var multipart = new MultipartFormDataContent();
            foreach (var field in fields)
            {
                multipart.Add(new StringContent(field.Value), field.Key);
            }
            multipart.Add(new ByteArrayContent(upload.Content), upload.Name, upload.FileName);
            request.Content = multipart;
            upload = default;
        }
        await Send(request);
    }

    // The values the form would post: hidden and text inputs, ticked boxes, chosen options.
    private Dictionary<string, string> Fields()
    {
        var fields = new Dictionary<string, string>();
        foreach (Match input in Regex.Matches(Html, "<input[^>]*>"))
        {
            var type = Attr(input.Value, "type");
            var name = Attr(input.Value, "name");
            // Unnamed inputs, buttons, file inputs and unticked boxes are left out, as a browser
            // leaves them out.
            if (name == "" || type is "submit" or "button" or "file" || (type is "checkbox" or "radio" && !input.Value.Contains("checked")))
            {
                continue;
            }
            // A check box with no value posts "on", as browsers do.
            fields[name] = type == "checkbox" && Attr(input.Value, "value") == "" ? "on" : WebUtility.HtmlDecode(Attr(input.Value, "value"));
        }
        foreach (Match select in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            var options = Regex.Matches(select.Groups[2].Value, "<option[^>]*>");
            // With no option marked selected, the first is posted; a list with no options posts
            // nothing.
            var chosen = options.FirstOrDefault(o => o.Value.Contains("selected")) ?? options.FirstOrDefault();
            if (chosen != null)
            {
                fields[select.Groups[1].Value] = WebUtility.HtmlDecode(Attr(chosen.Value, "value"));
            }
        }
        return fields;
    }

    private string Input(string name) => Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>").Value;

    private string Select(string name) => Regex.Match(Html, "<select[^>]*name=\"" + Regex.Escape(name) + "\".*?</select>", RegexOptions.Singleline).Value;

    private static string Attr(string tag, string attribute) => Regex.Match(tag, "\\b" + attribute + "=\"([^\"]*)\"").Groups[1].Value;

    private string NameOf(string id) => NameIn(Html, id);

    private static string NameIn(string html, string id)
    {
        // Matches a name attribute or a __doPostBack(&#39;...&#39;) argument, with any prefix up
        // to "$". For example, "btn_view" finds "ctl00$grd$ctl02$btn_view". Throws when there is
        // no match.
        var match = Regex.Match(html, "(?:name=\"|__doPostBack\\(&#39;)((?:[^\"&]*\\$)?" + Regex.Escape(id) + ")(?:\"|&#39;)");
        return match.Success ? match.Groups[1].Value : throw new InvalidOperationException("No control " + id);
    }

    // The grid row (innermost <tr>) that shows the given text.
    private string Row(string text) =>
        Regex.Matches(Html, "<tr[^>]*>((?!<tr).)*?</tr>", RegexOptions.Singleline).First(row => row.Value.Contains(text)).Value;

    // The value of the text box whose id ends with the given id.
    public string Value(string id) =>
        WebUtility.HtmlDecode(Attr(Input(NameOf(id)), "value"));

    /// <summary>
    /// Eight hex digits of a new GUID, such as "Add3f9a1c2e", so names from different tests and
    /// runs differ.
    /// </summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    // The text of a label or other element whose id ends with the given id.
    public string Text(string id)
    {
        // The id may carry a prefix ending in "_". Inner tags become spaces before trimming.
        var match = Regex.Match(Html, "<(span|div|td|table)[^>]*id=\"(?:[^\"]*_)?" + Regex.Escape(id) + "\"[^>]*>(.*?)</\\1>", RegexOptions.Singleline);
        return WebUtility.HtmlDecode(Regex.Replace(match.Groups[2].Value, "<[^>]*>", " ")).Trim();
    }
}
