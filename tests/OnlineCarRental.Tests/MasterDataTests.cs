/*
 * Exercises the lookup pages for states, cities, features, models and types: add, rename, soft
 * delete and undo. They also refuse a name already used and refuse to delete a row that an active
 * car depends on. rbtnListType switches the grid between active rows (0) and deleted rows (1). The
 * same delete button soft-deletes in the first view and restores in the second.
 */
using System.Threading.Tasks;

namespace OnlineCarRental.Tests;

[Collection("site")]
public class MasterDataTests(SiteFixture site)
{
    /// <summary>
    /// The four pages share one flow and differ only in control ids; State names its new button
    /// btnNew.
    /// </summary>
    [Theory]
    [InlineData("State.aspx", "btnNew", "txt_state")]
    [InlineData("CarFeatures.aspx", "btn_new", "txt_feature")]
    [InlineData("CarModels.aspx", "btn_new", "txt_carmodel")]
    [InlineData("CarTypes.aspx", "btn_new", "txt_cartype")]
    public async Task RowIsAddedEditedDeletedAndUndone(string page, string newButton, string textBox)
    {
        var browser = await AdminBrowser.LogIn();
        await browser.Open(page);
        string name = AdminBrowser.Unique("Add"), renamed = AdminBrowser.Unique("Edit");
        await browser.Click(newButton);
        browser.Set(textBox, name);
        await browser.Click("btn_save");
        Assert.Equal("Added successfully", browser.Text("lbl_msg1"));

        await browser.ClickInRow(name, "btn_edit");
        Assert.Equal(name, browser.Value(textBox));
        browser.Set(textBox, renamed);
        await browser.Click("btn_save");
        Assert.Equal("Updated Successfully", browser.Text("lbl_msg1"));
        // The old name must be gone, so the edit renamed the row rather than adding another.
        Assert.DoesNotContain(name, browser.Html);

        await browser.Check(renamed).Click("btn_delete");
        Assert.Equal("Deleted Successfully", browser.Text("lbl_msg1"));
        Assert.DoesNotContain(renamed, browser.Html);

        // In the deleted view the delete button undoes, so the row leaves this list and shows
        // again among the active rows.
        browser.Set("rbtnListType", "1");
        await browser.Raise("rbtnListType");
        Assert.Contains(renamed, browser.Html);
        await browser.Check(renamed).Click("btn_delete");
        Assert.Equal("undo Successfully", browser.Text("lbl_msg1"));
        Assert.DoesNotContain(renamed, browser.Html);
        browser.Set("rbtnListType", "0");
        await browser.Raise("rbtnListType");
        Assert.Contains(renamed, browser.Html);
    }
}

[Collection("site")]
public class MasterDataRuleTests(SiteFixture site)
{
    [Fact]
    public async Task CityIsAddedUnderAnActiveStateAndDeleted()
    {
        string state = AdminBrowser.Unique("State"), deletedState = AdminBrowser.Unique("Gone"), city = AdminBrowser.Unique("City");
        // Inserts one active state and one soft-deleted state; only the active one may be offered
        // in the state list.
        site.Scalar("insert into tblState (StateName) values (@p0); insert into tblState (StateName, IsDeleted) values (@p1, 1)", state, deletedState);
        var browser = await AdminBrowser.LogIn();
        await browser.Open("City.aspx");
        await browser.Click("btn_new");
        Assert.Contains(">" + state + "<", browser.Html);
        Assert.DoesNotContain(deletedState, browser.Html);
        // OptionValue finds the dropdown value whose text is the state name.
        browser.Set("ddl_state", browser.OptionValue("ddl_state", state)).Set("txt_city", city);
        await browser.Click("btn_save");
        Assert.Equal("Added successfully", browser.Text("lbl_msg1"));
        Assert.Contains(state, browser.Html);

        await browser.ClickInRow(city, "btn_edit");
        Assert.Equal(city, browser.Value("txt_city"));
        city = AdminBrowser.Unique("Renamed");
        await browser.Set("txt_city", city).Click("btn_save");
        Assert.Equal("Updated Successfully", browser.Text("lbl_msg1"));

        await browser.Check(city).Click("btn_delete");
        Assert.Equal("Deleted Successfully", browser.Text("lbl_msg1"));
        // Deletion is soft: the city row stays, flagged IsDeleted 1.
        Assert.Equal("1", site.Scalar("select IsDeleted from tblCity where CityName=@p0", city));
    }

    [Theory]
    [InlineData("State.aspx", "btnNew", "txt_state", "State already exists")]
    [InlineData("CarFeatures.aspx", "btn_new", "txt_feature", "Feature already exists")]
    [InlineData("CarModels.aspx", "btn_new", "txt_carmodel", "Model already exists")]
    [InlineData("CarTypes.aspx", "btn_new", "txt_cartype", "CarType already exists")]
    public async Task ExistingNameIsRefusedOnAddAndOnEdit(string page, string newButton, string textBox, string message)
    {
        string first = AdminBrowser.Unique("First"), second = AdminBrowser.Unique("Second");
        var browser = await AdminBrowser.LogIn();
        await browser.Open(page);
        foreach (var name in new[] { first, second })
        {
            await browser.Click(newButton);
            browser.Set(textBox, name);
            await browser.Click("btn_save");
        }
        await browser.Click(newButton);
        browser.Set(textBox, first);
        await browser.Click("btn_save");
        // Duplicate-name messages go to lbl_msg in the edit panel, not to the grid's lbl_msg1.
        Assert.Equal(message, browser.Text("lbl_msg"));

        await browser.Click("btn_cancel");
        // Renaming the second row to the first name is refused the same way, and after cancel the
        // second row is still listed.
        await browser.ClickInRow(second, "btn_edit");
        browser.Set(textBox, first);
        await browser.Click("btn_save");
        Assert.Equal(message, browser.Text("lbl_msg"));
        await browser.Click("btn_cancel");
        Assert.Contains(second, browser.Html);
    }

    [Theory]
    [InlineData("State.aspx", "State")]
    [InlineData("City.aspx", "City")]
    [InlineData("CarFeatures.aspx", "Feature")]
    [InlineData("CarModels.aspx", "Model")]
    [InlineData("CarTypes.aspx", "Type")]
    public async Task RowUsedByAnActiveDependantIsNotDeleted(string page, string prefix)
    {
        // AddCar returns, by page prefix, the name of each row the new active car relies on, so
        // the row on every page here is in use.
        var names = site.AddCar(AdminBrowser.Unique("CAR"));
        string name = names[prefix];
        var browser = await AdminBrowser.LogIn();
        await browser.Open(page);
        await browser.Check(name).Click("btn_delete");
        Assert.StartsWith("Dependency can not delete", browser.Text("lbl_msg1"));
        Assert.Contains(name, browser.Html);

        // Reopening the page leaves nothing ticked, so delete must ask for a row.
        await browser.Open(page);
        await browser.Click("btn_delete");
        Assert.Equal("Select Row to Delete", browser.Text("lbl_msg1"));
    }

    [Fact]
    public async Task CityOfADeletedStateIsNotUndone()
    {
        string state = AdminBrowser.Unique("State"), city = AdminBrowser.Unique("City");
        // last_insert_id() in the same batch ties the city to the state just inserted; both start
        // soft-deleted.
        site.Scalar("insert into tblState (StateName, IsDeleted) values (@p0, 1); insert into tblCity (CityName, fkStateId, IsDeleted) values (@p1, last_insert_id(), 1)", state, city);
        var browser = await AdminBrowser.LogIn();
        await browser.Open("City.aspx");
        browser.Set("rbtnListType", "1");
        await browser.Raise("rbtnListType");
        await browser.Check(city).Click("btn_delete");
        Assert.Equal("state is deleted can not undo city", browser.Text("lbl_msg1"));
        // Undoing the city is refused while its state is deleted, and the city stays flagged as
        // deleted.
        Assert.Equal("1", site.Scalar("select IsDeleted from tblCity where CityName=@p0", city));
    }

    [Fact]
    public async Task LogOutEndsTheSession()
    {
        var browser = await AdminBrowser.LogIn();
        await browser.Raise("lnkbtn_logout");
        Assert.EndsWith("/Admin/AdminLogin.aspx", browser.Url.AbsolutePath);
        // Opening a page after logout redirects too, so the session itself has ended.
        await browser.Open("State.aspx");
        Assert.EndsWith("/Admin/AdminLogin.aspx", browser.Url.AbsolutePath);
    }
}
