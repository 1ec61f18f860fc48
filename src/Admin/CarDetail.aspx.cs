/*
 * Runs the admin page for managing cars: it lists cars, adds and edits them, soft-deletes and
 * restores them, and searches them, with every database call going through the shared
 * BusinessLayer instance. Page_Load sends visitors without an "admin" session value to the login
 * page; otherwise, on the first request only, it fills the grid and the lookup lists. Panel1 holds
 * the list view and Panel2 holds the edit form, and the handlers switch between them. The hidden
 * fields hfOpType ("I" or "U") and hfPkId carry the form's mode and the car being edited across
 * postbacks. Every insert, update and delete is sent as a Hashtable of OPTYPE, TABLENAME, COLNAME,
 * COLVALUE, UPDATEVALUE and CONDITION strings to MultiOperation.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Admin_CarDetail : System.Web.UI.Page
{
    /// <summary>
    /// One BusinessLayer per page instance, used by every handler and helper for all data access.
    /// </summary>
    BusinessLayer bl = new BusinessLayer();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The session check runs on every request, including postbacks, so a handler never runs
        // without an admin session.
        if (Session["admin"]!=null)
        {
            // The lists are filled only on the first request; on postbacks the controls rebuild
            // their items and selections from view state, and rebinding them here would drop the
            // user's choices.
            if (!IsPostBack)
            {
                // "0" loads cars that are not deleted: deleteData marks deleted cars with
                // IsDeleted=1 and restores them with 0.
                fillGrid("0");
                fillCarmodel();
                fillCartype();
                fillCity();
                fillFeature();

                // Returning false for keyCode 13 (Enter) stops the search box from submitting the
                // form, so a search only runs from btn_search.
                this.txt_search.Attributes.Add("onkeydown", "return (event.keyCode!=13);");
                txt_search.Text = "";
                lbl_search.Text = "";
                TotalCars();       
            }
        }
        else
        {
            Response.Redirect("AdminLogin.aspx");
        }
    }
    /// <summary>
    /// Binds the grid to cars with the given deleted flag and then sets each row's action button to
    /// match the rbtnListType view, not the argument. In the active view ("0") the column at index
    /// 14 is shown and each button issues command "e" (edit); in the deleted view ("1") that column
    /// is hidden and each button issues "r" (restore). The column and the btn_delete text are set
    /// inside the row loop, so an empty result leaves them as they were.
    /// </summary>
    public void fillGrid(string isdeleted)
    {
        grd_car.DataSource = bl.carCollection(isdeleted);
        grd_car.DataBind();
        foreach (GridViewRow dr in grd_car.Rows)
        {
            Button btn = (Button)grd_car.Rows[dr.RowIndex].FindControl("btn_edit");
            if (rbtnListType.SelectedValue == "0")
            {
                grd_car.Columns[14].Visible = true;
                btn.Text = "Edit";
                btn.CommandName = "e";
                btn_delete.Text = "Delete";
            }
            else if (rbtnListType.SelectedValue == "1")
            {
                grd_car.Columns[14].Visible = false;
                btn.Text = "Undo";
                btn.CommandName = "r";
                btn_delete.Text = "Undo";
            }
        }
    }
    /// <summary>
    /// The four fill methods bind a lookup list with argument "0" and, for the drop-downs, add a
    /// placeholder with value "0" at index 0, so cleardata can reset each drop-down with
    /// SelectedIndex = 0.
    /// </summary>
    public void fillCity()
    {
        ddl_city.DataSource = bl.cityCollection("0");
        ddl_city.DataTextField = "CityName";
        ddl_city.DataValueField = "pkCityId";
        ddl_city.DataBind();
        ListItem list = new ListItem();
        list.Text = "--Select City--";
        list.Value = "0";
        ddl_city.Items.Insert(0, list);
    }
    public void fillCartype()
    {
        ddl_cartype.DataSource = bl.CarTypeCollection("0");
        ddl_cartype.DataTextField = "CarType";
        ddl_cartype.DataValueField = "pkCarTypeId";
        ddl_cartype.DataBind();
        ListItem list = new ListItem();
        list.Text = "--Select CarType--";
        list.Value = "0";
        ddl_cartype.Items.Insert(0, list);
    }
    public void fillCarmodel()
    {
        ddl_model.DataSource = bl.modelCollection("0");
        ddl_model.DataTextField = "ModelName";
        ddl_model.DataValueField = "pkModelId";
        ddl_model.DataBind();
        ListItem list = new ListItem();
        list.Text = "--Select CarModel--";
        list.Value = "0";
        ddl_model.Items.Insert(0, list);
    }
    /// <summary>
    /// The feature check list gets no placeholder. It is refilled before an edit so that ticks left
    /// from an earlier edit are cleared.
    /// </summary>
    public void fillFeature()
    {
        chk_features.DataSource = bl.featureCollection("0");
        chk_features.DataTextField = "Feature";
        chk_features.DataValueField = "pkFeatureId";
        chk_features.DataBind();
    }
    /// <summary>
    /// Saves the form as an insert or an update, depending on hfOpType. The loop over features only
    /// looks for a selected one: each unselected item before it sets "Please select feature", and
    /// the first selected item runs the whole save and then breaks, so the message stays only when
    /// no feature is ticked. Any exception is caught and shown as "Refresh page".
    /// </summary>
    protected void btn_save_Click(object sender, EventArgs e)
    {
        try
        {
            foreach (ListItem li in chk_features.Items)
            {
                if (li.Selected)
                {

                    // An image is required for both insert and update; without one the loop stops
                    // at the break below with "File Not Selected upload".
                    if (img_uploader.HasFile)
                    {
                        // Both cases of .jpg and .jpeg are listed because Contains compares
                        // strings exactly: "a.JPG" is accepted, while "a.Jpg" or "a.png" gives
                        // "not upload".
                        string[] extensions = { ".jpg", ".JPG", ".jpeg", ".JPEG" };
                        string extension = System.IO.Path.GetExtension(this.img_uploader.FileName);
                        string filename = System.IO.Path.GetFileName(this.img_uploader.FileName);
                        var result = extensions.Contains(extension);
                        if (result == true)
                        {
                            // The stored URL is app-relative, while SaveAs below needs a physical
                            // path, which Server.MapPath resolves from the same folder relative to
                            // this page.
                            string url = @"~/images/car/" + filename;
                            if (hfOpType.Value.Equals("I"))
                            {

                                // checkduplicate takes a raw WHERE fragment, so the plate text
                                // goes through SqlText to double any quote before it is placed
                                // inside the literal.
                                if (bl.checkduplicate("tblCar", "PlateNumber='" + SqlText(txt_platenumber.Text) + "'") == true)
                                {
                                    lbl_msg.Text = "Car already exists";
                                    break;
                                }
                                else
                                {
                                    // The file is written to disk only after the duplicate check
                                    // passes, and before the row is inserted.
                                    img_uploader.SaveAs(Server.MapPath("../images/car/") + filename);
                                    string opType = "I";
                                    string tableName = "tblCar";
                                    // COLNAME and COLVALUE are matched by position, so the twelve
                                    // names here must stay in the same order as the twelve quoted
                                    // values on the next line.
                                    string colName = @"PlateNumber,FuelType,Color,Rent,KilometerDone,MileageCity,MileageHighway,FuelTankCapacity,ImageUrl,fkCityId,fkModelId,fkCarTypeID";
                                    string colValue = "'" + SqlText(txt_platenumber.Text) + "','" + SqlText(rbtnlist_fuel.SelectedValue) + "','" + SqlText(txt_color.Text) + "','" + SqlText(txt_rent.Text) + "','" + SqlText(txt_kmdone.Text) + "','" + SqlText(txt_mlg_city.Text) + "','" + SqlText(txt_mlg_highway.Text) + "','" + SqlText(txt_fuelcapacity.Text) + "','" + SqlText(url) + "','" + SqlText(ddl_city.SelectedValue) + "','" + SqlText(ddl_model.SelectedValue) + "','" + SqlText(ddl_cartype.SelectedValue) + "'";
                                    string updatevalue = "";
                                    string condition = "";

                                    Hashtable htForm = new Hashtable();
                                    htForm.Add("OPTYPE", opType);
                                    htForm.Add("TABLENAME", tableName);
                                    htForm.Add("COLNAME", colName);
                                    htForm.Add("COLVALUE", colValue);
                                    htForm.Add("UPDATEVALUE", updatevalue);
                                    htForm.Add("CONDITION", condition);

                                    // A result above zero is taken as success; only then are the
                                    // feature links written.
                                    int val = bl.MultiOperation(htForm);

                                    if (val > 0)
                                    {
                                        // getIdent is called right after the insert, and its
                                        // result is used as the new car's key for the
                                        // tblCarFeatureDetail rows.
                                        string carId = bl.getIdent("tblCar");
                                        string featureId = "";
                                        lbl_msg.Text = "Added successfully";
                                        // The Hashtable is cleared and refilled for each selected
                                        // feature, writing one link row per feature; the results
                                        // of these inserts are not checked.
                                        foreach (ListItem list in chk_features.Items)
                                        {
                                            if (list.Selected == true)
                                            {
                                                featureId = list.Value;

                                                opType = "I";
                                                tableName = "tblCarFeatureDetail";
                                                colName = "fkCarId,fkFeatureId";
                                                colValue = "'" + SqlText(carId) + "','" + SqlText(featureId) + "'";
                                                updatevalue = "";
                                                condition = "";

                                                htForm.Clear();
                                                htForm.Add("OPTYPE", opType);
                                                htForm.Add("TABLENAME", tableName);
                                                htForm.Add("COLNAME", colName);
                                                htForm.Add("COLVALUE", colValue);
                                                htForm.Add("UPDATEVALUE", updatevalue);
                                                htForm.Add("CONDITION", condition);

                                                bl.MultiOperation(htForm);
                                            }
                                        }

                                        // After a successful insert the page goes back to the
                                        // active list, and the view selector is reset to match it.
                                        fillGrid("0");
                                        rbtnListType.SelectedValue = "0";
                                        Panel1.Visible = true;
                                        Panel2.Visible = false;
                                        btn_new.Text = "New";
                                        break;

                                    }
                                    else
                                    {
                                        lbl_msg.Text = "Error in Saving Data";
                                        break;
                                    }

                                }
                            }
                            else if (hfOpType.Value.Equals("U"))
                            {
                                // For an update the duplicate check leaves out the car being
                                // edited, so keeping its own plate is allowed. SqlId turns a
                                // non-numeric hfPkId into "0".
                                if (bl.checkduplicate("tblCar", "PlateNumber='" + SqlText(txt_platenumber.Text) + "' and pkCarId!='" + SqlId(hfPkId.Value) + "'") == true)
                                {
                                    lbl_msg.Text = "Car already exists";
                                    break;
                                }
                                else
                                {
                                    // An update also saves and stores a new image, because the
                                    // upload check above runs before the mode is chosen.
                                    img_uploader.SaveAs(Server.MapPath("../images/car/") + filename);
                                    string opType = "U";
                                    string tableName = "tblCar";
                                    string colName = "";
                                    string colValue = "";
                                    // UPDATEVALUE is a SET list of column='value' pairs; each user
                                    // value is escaped with SqlText.
                                    string updatevalue = "PlateNumber='" + SqlText(txt_platenumber.Text) + "',Color='" + SqlText(txt_color.Text) + "',FuelType='" + SqlText(rbtnlist_fuel.SelectedValue) + "',MileageCity='" + SqlText(txt_mlg_city.Text) + "',MileageHighway='" + SqlText(txt_mlg_highway.Text) + "',KilometerDone='" + SqlText(txt_kmdone.Text) + "',FuelTankCapacity='" + SqlText(txt_fuelcapacity.Text) + "',Rent='" + SqlText(txt_rent.Text) + "',ImageUrl='" + SqlText(url) + "',fkModelId='" + SqlText(ddl_model.SelectedValue) + "',fkCarTypeId='" + SqlText(ddl_cartype.SelectedValue) + "',fkCityId='" + SqlText(ddl_city.SelectedValue) + "'";
                                    string condition = "pkCarId='" + SqlId(hfPkId.Value) + "'";

                                    Hashtable htForm = new Hashtable();
                                    htForm.Add("OPTYPE", opType);
                                    htForm.Add("TABLENAME", tableName);
                                    htForm.Add("COLNAME", colName);
                                    htForm.Add("COLVALUE", colValue);
                                    htForm.Add("UPDATEVALUE", updatevalue);
                                    htForm.Add("CONDITION", condition);
                                    int val = bl.MultiOperation(htForm);

                                    if (val > 0)
                                    {
                                        string carId = hfPkId.Value;
                                        string featureId = "";

                                        // The car's feature links are replaced, not merged: every
                                        // existing link is deleted, then one row is inserted for
                                        // each ticked feature.
                                        deleteFeatures(carId);

                                        foreach (ListItem list in chk_features.Items)
                                        {
                                            if (list.Selected == true)
                                            {
                                                featureId = list.Value;

                                                opType = "I";
                                                tableName = "tblCarFeatureDetail";
                                                colName = "fkCarId,fkFeatureId";
                                                colValue = "'" + SqlText(carId) + "','" + SqlText(featureId) + "'";
                                                updatevalue = "";
                                                condition = "";

                                                htForm.Clear();
                                                htForm.Add("OPTYPE", opType);
                                                htForm.Add("TABLENAME", tableName);
                                                htForm.Add("COLNAME", colName);
                                                htForm.Add("COLVALUE", colValue);
                                                htForm.Add("UPDATEVALUE", updatevalue);
                                                htForm.Add("CONDITION", condition);

                                                bl.MultiOperation(htForm);
                                            }
                                        }

                                        // Update messages go to lbl_msg1, which stays visible with
                                        // the list; lbl_msg is cleared so an older form message
                                        // does not linger.
                                        lbl_msg.Text = "";
                                        lbl_msg1.Text = "Updated Successfully";
                                        fillGrid("0");
                                        Panel1.Visible = true;
                                        Panel2.Visible = false;
                                        btn_new.Text = "New";
                                        break;
                                    }
                                    else
                                    {
                                        lbl_msg1.Text = "Error in Saving Data";
                                        break;
                                    }

                                }
                            }
                        }
                        else
                            lbl_msg.Text = "not upload";
                        break;
                    }
                    else
                        lbl_msg.Text = "File Not Selected upload";
                    break;
                }
                else
                    lbl_msg.Text = "Please select feature";
            }
        }
        catch
        {
            // Every failure in the save path, including a failed file write or database call, ends
            // up here.
            lbl_msg.Text = "Refresh page";
        }
    }

    /// <summary>
    /// Opens the form empty in insert mode. hfPkId is cleared so no earlier edit key carries over.
    /// </summary>
    protected void btn_new_Click(object sender, EventArgs e)
    {
        Panel1.Visible = false;
        Panel2.Visible = true;
        hfOpType.Value = "I";
        hfPkId.Value = "";
        cleardata();
        rbtnlist_fuel.SelectedIndex = 0;
        lbl_msg1.Text = "";
        // While the form is open the button reads "Add"; the cancel and save paths set it back to
        // "New".
        btn_new.Text = "Add";
    }
    /// <summary>
    /// Switches the list between active ("0") and deleted ("1") cars. The total, search and refresh
    /// controls are shown only for active cars.
    /// </summary>
    protected void rbtnListType_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (rbtnListType.SelectedValue == "0")
        {
            lbl_total_cars.Visible = true;
            lbl_search.Visible = true;
            txt_search.Visible = true;
            btn_refresh.Visible = true;
            btn_search.Visible = true;
        }
        else if (rbtnListType.SelectedValue == "1")
        {
            lbl_total_cars.Visible = false;
            lbl_search.Visible = false;
            txt_search.Visible = false;
            btn_refresh.Visible = false;
            btn_search.Visible = false;
        }
        // fillGrid reads rbtnListType itself for the button setup, so the value passed here and
        // the view always match.
        fillGrid(rbtnListType.SelectedValue);
        lbl_msg1.Text = "";
    }
    /// <summary>
    /// A single button serves both views, and its text, set by fillGrid, picks the action. "Delete"
    /// soft-deletes each checked row; "Undo" restores each checked row.
    /// </summary>
    protected void btn_delete_Click(object sender, EventArgs e)
    {
        if (btn_delete.Text.Equals("Delete"))
        {
            int flag = 0;
            foreach (GridViewRow dr in grd_car.Rows)
            {
                CheckBox chk = (CheckBox)dr.FindControl("chk");
                if (chk.Checked)
                {
                    flag = 1;
                    // Values[0] of the row's data keys is the car key; the Undo branch also reads
                    // the city, model and car-type keys from Values[1] to Values[3].
                    string ctId = grd_car.DataKeys[dr.RowIndex].Values[0].ToString();
                    deleteData(ctId, "1");
                }
            }
            // flag stays 0 only when no row is checked.
            if (flag == 0)
            {
                lbl_msg1.Text = "Select Row to Delete";
            }
            else
            {
                lbl_msg1.Text = "Deleted Successfully";
                fillGrid("0");
            }
        }
        else if (btn_delete.Text.Equals("Undo"))
        {
            int flag = 0;
            foreach (GridViewRow dr in grd_car.Rows)
            {
                CheckBox chk = (CheckBox)dr.FindControl("chk");
                if (chk.Checked)
                {
                    flag = 1;
                    string ctId = grd_car.DataKeys[dr.RowIndex].Values[0].ToString();
                    string cityId = grd_car.DataKeys[dr.RowIndex].Values[1].ToString();
                    string modelId = grd_car.DataKeys[dr.RowIndex].Values[2].ToString();
                    string cartypeId = grd_car.DataKeys[dr.RowIndex].Values[3].ToString();

                    // Before a restore, each of the car's three parent records is checked, and a
                    // result of "0" for any of them blocks the restore of that row.
                    string cityCount = bl.checkStatedependency("tblCity", "pkCityId", cityId);
                    string modelCount = bl.checkStatedependency("tblCarModel", "pkModelId", modelId);
                    string cartypeCount = bl.checkStatedependency("tblCarType", "pkCarTypeId", cartypeId);

                    if (cityCount == "0")
                    {
                        // flag 3 marks a blocked row. Each checked row first sets flag to 1, so
                        // the final message depends on the last checked row: 3 keeps the
                        // dependency text and skips the refresh.
                        flag = 3;
                        lbl_msg1.Text = "Dependency can not undo ";
                    }
                    else if (modelCount == "0")
                    {
                        flag = 3;
                        lbl_msg1.Text = "Dependency can not undo ";
                    }
                    else if (cartypeCount == "0")
                    {
                        flag = 3;
                        lbl_msg1.Text = "Dependency can not undo ";
                    }
                    else
                    {
                        deleteData(ctId, "0");
                    }
                }
            }
            if (flag == 0)
            {
                lbl_msg1.Text = "Select Row to undo";
            }
            else if (flag == 1)
            {
                lbl_msg1.Text = "undo Successfully";
                fillGrid("1");
            }
        }
    }
    /// <summary>
    /// Soft-deletes or restores one car by setting IsDeleted to the status ("1" deletes, "0"
    /// restores) and returns the MultiOperation result. ctId is placed in the condition without
    /// quotes or escaping, so callers pass grid keys.
    /// </summary>
    public int deleteData(string ctId, string status)
    {
        Hashtable htForm = new Hashtable();
        htForm["OPTYPE"] = "U";
        htForm["TABLENAME"] = "tblCar";
        htForm["COLNAME"] = "";
        htForm["COLVALUE"] = "";
        htForm["CONDITION"] = "pkCarId=" + ctId;
        htForm["UPDATEVALUE"] = @"IsDeleted=" + status;

        int result = bl.MultiOperation(htForm);
        return result;
    }
    /// <summary>
    /// Closes the form without saving and resets its fields.
    /// </summary>
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Panel2.Visible = false;
        Panel1.Visible = true;
        cleardata();
        lbl_msg1.Text = "";
        btn_new.Text = "New";
    }
    /// <summary>
    /// Deletes every tblCarFeatureDetail row for the car with OPTYPE "D", using only CONDITION, and
    /// returns the MultiOperation result.
    /// </summary>
    public int deleteFeatures(string pkCarId)
    {
        string tableName = "tblCarFeatureDetail";
        string condition = "fkCarId='" + SqlText(pkCarId) + "'";
        Hashtable htForm = new Hashtable();


        htForm.Add("OPTYPE", "D");
        htForm.Add("TABLENAME", tableName);
        htForm.Add("COLNAME", "");
        htForm.Add("COLVALUE", "");
        htForm.Add("UPDATEVALUE", "");
        htForm.Add("CONDITION", condition);

        int val = bl.MultiOperation(htForm);
        return val;
    }
    /// <summary>
    /// Resets the form fields and ticks. It leaves the fuel choice to the caller: btn_new_Click
    /// selects the first fuel item itself.
    /// </summary>
    public void cleardata()
    {
        txt_color.Text = "";
        txt_fuelcapacity.Text = "";
        txt_kmdone.Text = "";
        txt_mlg_city.Text = "";
        txt_mlg_highway.Text = "";
        txt_platenumber.Text = "";
        txt_rent.Text = "";
        chk_features.ClearSelection();
        ddl_city.SelectedIndex = 0;
        ddl_model.SelectedIndex = 0;
        ddl_cartype.SelectedIndex = 0;
    }
    /// <summary>
    /// Handles the per-row buttons set up by fillGrid. CommandArgument holds the row index, which
    /// selects the data key.
    /// </summary>
    protected void grd_car_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName.Equals("e"))
        {
            int Index = Convert.ToInt32(e.CommandArgument.ToString());

            string pkId = grd_car.DataKeys[Index].Values[0].ToString();

            // If the lookup returns no row, the form still opens in update mode with its current
            // values.
            DataTable dt = bl.getCarById(pkId);
            if (dt.Rows.Count > 0)
            {
                // Column 0 of the result is taken as the car key and kept in hfPkId for the
                // update's WHERE clause.
                hfPkId.Value = dt.Rows[0][0].ToString();
                ddl_city.SelectedValue = dt.Rows[0]["fkCityId"].ToString();
                ddl_cartype.SelectedValue = dt.Rows[0]["fkCarTypeId"].ToString();
                ddl_model.SelectedValue = dt.Rows[0]["fkModelId"].ToString();
                rbtnlist_fuel.SelectedValue = dt.Rows[0]["Fueltype"].ToString();
                txt_color.Text = dt.Rows[0]["Color"].ToString();
                txt_kmdone.Text = dt.Rows[0]["KilometerDone"].ToString();
                txt_mlg_highway.Text = dt.Rows[0]["MileageHighway"].ToString();
                txt_mlg_city.Text = dt.Rows[0]["MileageCity"].ToString();
                txt_platenumber.Text = dt.Rows[0]["PlateNumber"].ToString();
                txt_fuelcapacity.Text = dt.Rows[0]["FuelTankcapacity"].ToString();
                int rent = Convert.ToInt32(dt.Rows[0]["Rent"]);
                txt_rent.Text = rent.ToString();

                // Features arrive as one string joined by "<br/>". For example, "AC<br/>GPS"
                // becomes "AC,GPS" and then {"AC","GPS"}, and a check item is ticked when its
                // display text equals one of these entries.
                string features = dt.Rows[0]["Features"].ToString();
                string remove_breaks = features.Replace("<br/>", ",");

                // The list is rebound first so that ticks from an earlier edit are cleared before
                // the new ones are set.
                fillFeature();

                string[] arr = remove_breaks.Split(new char[] { ',' });
               
                foreach (ListItem p in chk_features.Items)
                {
                    if (arr.Contains(p.Text))
                    {
                        p.Selected = true;
                    }
                }
            }
            Panel1.Visible = false;
            Panel2.Visible = true;
            btn_save.Text = "Update";
            hfOpType.Value = "U";
        }
        else if (e.CommandName.Equals("r"))
        {
            // Restores one car. DataKeys[Index].Value is the first key field, the car key, as in
            // the other handlers.
            int Index = Convert.ToInt32(e.CommandArgument.ToString());
            String ID = grd_car.DataKeys[Index].Value.ToString();
            deleteData(ID, "0");
            // The grid is refilled for the current view, so the restored car drops out of the
            // deleted list.
            fillGrid(rbtnListType.SelectedValue);
            lbl_msg1.Text = "undo successfully";
        }
    }

    /// <summary>
    /// Ends the admin session, so the next request fails the check in Page_Load, and then goes to
    /// the login page.
    /// </summary>
    protected void lnkb_logout_Click(object sender, EventArgs e)
    {
        Session.Abandon();
        Session.Clear();
        Response.Redirect("AdminLogin.aspx");
    }
    protected void btn_search_Click(object sender, EventArgs e)
    {
        searchcar();
    }
    /// <summary>
    /// Binds the search results straight to the grid, so fillGrid's per-row button setup is not
    /// rerun here; it then shows the match count for the same text.
    /// </summary>
    public void searchcar()
    {
        string name = txt_search.Text;
        grd_car.DataSource = bl.SearchCar(name);
        grd_car.DataBind();
        SearchedCars();
    }
    public void SearchedCars()
    {
        string search = bl.SearchedCarsCount(txt_search.Text);
        lbl_search.Text = "Found " + search + " records";
    }
    /// <summary>
    /// Goes back to the full active list and clears the search text and count.
    /// </summary>
    protected void btn_refresh_Click(object sender, EventArgs e)
    {
        fillGrid("0");
        txt_search.Text = "";
        lbl_search.Text = "";
    }
    public void TotalCars()
    {
        string total = bl.TotalCarsCount();
        lbl_total_cars.Text = "Total Cars = " + total;
    }
    /// <summary>
    /// Doubles each single quote so a value can sit inside a quoted SQL literal; for example a'b
    /// becomes a''b. Null becomes an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
    /// <summary>
    /// Keeps only an integer key: "42" stays "42", while "", null or "4x" become "0". A number
    /// parsed from a padded value such as "007" comes back as "7".
    /// </summary>
    private static string SqlId(string value)
    {
        long id;
        return long.TryParse(value, out id) ? id.ToString() : "0";
    }
}
