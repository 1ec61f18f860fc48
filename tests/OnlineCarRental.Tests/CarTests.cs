using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace OnlineCarRental.Tests;

[Collection("site")]
public class CarTests(SiteFixture site)
{
    private static readonly byte[] Picture = [0xFF, 0xD8, 0xFF, 0xE0, 0, 16, (byte)'J', (byte)'F', (byte)'I', (byte)'F', 0, 1, 1, 0, 0, 1, 0, 1, 0, 0, 0xFF, 0xD9];

    /// <summary>
    /// Options are looked up by visible text because their values are database ids.
    /// </summary>
    private static async Task<AdminBrowser> NewCarForm(Dictionary<string, string> names, string plate)
    {
        var browser = await AdminBrowser.LogIn();
        await browser.Open("CarDetail.aspx");
        await browser.Click("btn_new");
        return browser.Set("txt_platenumber", plate).Set("txt_color", "Blue").Set("txt_rent", "1200").Set("txt_kmdone", "500")
            .Set("txt_mlg_city", "14").Set("txt_mlg_highway", "18").Set("txt_fuelcapacity", "45")
            .Set("ddl_city", browser.OptionValue("ddl_city", names["City"])).Set("ddl_model", browser.OptionValue("ddl_model", names["Model"]))
            .Set("ddl_cartype", browser.OptionValue("ddl_cartype", names["Type"]));
    }

    private string FeatureCount(string plate) =>
        site.Scalar("select count(*) from tblCarFeatureDetail d join tblCar c on c.pkCarId=d.fkCarId where c.PlateNumber=@p0", plate);

    [Fact]
    public async Task CarIsAddedWithPictureAndFeaturesFoundAndEdited()
    {
        var names = site.AddCar(AdminBrowser.Unique("CAR"));
        string feature = "Second" + names["Plate"], plate = AdminBrowser.Unique("NEW");
        site.Scalar("insert into tblFeature (Feature) values (@p0)", feature);
        var browser = await NewCarForm(names, plate);
        // Both ticked features become rows of tblCarFeatureDetail, so the count is 2.
        await browser.Tick(names["Feature"]).Tick(feature).Attach("img_uploader", plate + ".jpg", Picture).Click("btn_save");
        Assert.Equal("Added successfully", browser.Text("lbl_msg"));
        Assert.Contains("images/car/" + plate + ".jpg", browser.Html);
        // The saved picture must match the posted bytes exactly.
        Assert.Equal(Picture, File.ReadAllBytes(Path.Combine(site.Root, "src/images/car", plate + ".jpg")));
        Assert.Equal("2", FeatureCount(plate));

        await browser.Open("CarDetail.aspx");
        Assert.Equal("Total Cars = " + site.Scalar("select count(*) from tblCar where IsDeleted=0"), browser.Text("lbl_total_cars"));
        await browser.Set("txt_search", plate).Click("btn_search");
        Assert.Equal("Found 1 records", browser.Text("lbl_search"));
        Assert.Contains(names["Model"], browser.Text("grd_car"));

        await browser.ClickInRow(plate, "btn_edit");
        Assert.Equal(plate, browser.Value("txt_platenumber"));
        // Unticking one feature on edit leaves one feature row.
        await browser.Set("txt_rent", "1750").Tick(names["Feature"], false).Attach("img_uploader", plate + "b.jpg", Picture).Click("btn_save");
        Assert.Equal("Updated Successfully", browser.Text("lbl_msg1"));
        Assert.DoesNotContain("Please select feature", browser.Html);
        Assert.Equal("1750", site.Scalar("select Rent from tblCar where PlateNumber=@p0", plate));
        Assert.Equal("1", FeatureCount(plate));
        await browser.Click("btn_refresh");
        Assert.Contains(names["Plate"], browser.Html);
    }

    /// <summary>
    /// The cases are a duplicate plate, a .png file, no file, and no feature. Each must store
    /// neither a file nor a new car.
    /// </summary>
    [Theory]
    [InlineData(true, "car.jpg", true, "Car already exists")]
    [InlineData(false, "car.png", true, "not upload")]
    [InlineData(false, null, true, "File Not Selected upload")]
    [InlineData(false, "car.jpg", false, "Please select feature")]
    public async Task CarIsRefused(bool existingPlate, string fileName, bool withFeature, string message)
    {
        var names = site.AddCar(AdminBrowser.Unique("CAR"));
        string plate = existingPlate ? names["Plate"] : AdminBrowser.Unique("NEW");
        var browser = await NewCarForm(names, plate);
        // Passing false removes the box from the post.
        browser.Tick(names["Feature"], withFeature);
        if (fileName != null)
        {
            browser.Attach("img_uploader", plate + fileName, Picture);
        }
        await browser.Click("btn_save");
        Assert.Equal(message, browser.Text("lbl_msg"));
        // With fileName null, plate + fileName is just the plate.
        Assert.False(File.Exists(Path.Combine(site.Root, "src/images/car", plate + fileName)));
        Assert.Equal(existingPlate ? "1" : "0", site.Scalar("select count(*) from tblCar where PlateNumber=@p0", plate));
    }

    [Fact]
    public async Task DeletedCarIsUndoneOnlyWhileItsModelIsActive()
    {
        var kept = site.AddCar(AdminBrowser.Unique("CAR"));
        var orphan = site.AddCar(AdminBrowser.Unique("CAR"));
        var browser = await AdminBrowser.LogIn();
        await browser.Open("CarDetail.aspx");
        // Both cars are soft-deleted, then one car's model is deleted so that car's undo is
        // refused.
        await browser.Check(kept["Plate"]).Check(orphan["Plate"]).Click("btn_delete");
        Assert.Equal("Deleted Successfully", browser.Text("lbl_msg1"));
        site.Scalar("update tblCarModel set IsDeleted=1 where ModelName=@p0", orphan["Model"]);

        // List type 1 shows deleted rows, and btn_delete there undoes the deletion.
        browser.Set("rbtnListType", "1");
        await browser.Raise("rbtnListType");
        await browser.Check(kept["Plate"]).Click("btn_delete");
        Assert.Equal("undo Successfully", browser.Text("lbl_msg1"));
        await browser.Check(orphan["Plate"]).Click("btn_delete");
        Assert.Equal("Dependency can not undo", browser.Text("lbl_msg1"));
        Assert.Equal("0", site.Scalar("select IsDeleted from tblCar where PlateNumber=@p0", kept["Plate"]));
        Assert.Equal("1", site.Scalar("select IsDeleted from tblCar where PlateNumber=@p0", orphan["Plate"]));
    }
}
