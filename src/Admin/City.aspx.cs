/*
 * Code-behind for an admin page that lists, adds, edits, soft-deletes and restores cities, each
 * tied to a state through a dropdown. Page_Load sends visitors without an "admin" session entry to
 * the login page, and on first load fills the grid and the state list. Two panels alternate:
 * Panel1 holds the grid and Panel2 the edit form. The hidden field hfOpState ("I" or "U") and
 * hfPkId carry the pending operation and city id across postbacks to btn_save_Click. Every write
 * goes through bl.MultiOperation as a Hashtable of SQL fragments.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_City : System.Web.UI.Page
{
    private BusinessLayer bl = new BusinessLayer();
    protected void Page_Load(object sender, EventArgs e)
    {

        if (Session["admin"] != null)
        {
            if (!IsPostBack)
            {
                // "0" asks for cities not flagged as deleted.
                fillGrid("0");
                fillDDl();

            }
        }
        else
        {
            Response.Redirect("AdminLogin.aspx");
        }
    }

    //function for fill griview
    public void fillGrid(String isdeleted)
    {
        grd_city.DataSource = bl.cityCollection(isdeleted);
        grd_city.DataBind();
        // The column, button and label settings run inside the row loop, so an empty grid leaves
        // them as they were before.
        foreach (GridViewRow gr in grd_city.Rows)
        {
            Button b = (Button)grd_city.Rows[gr.RowIndex].FindControl("btn_edit");
            // The mode comes from the radio list, not from the isdeleted argument: "0" gives
            // Edit/Delete, anything else gives Undo and hides column 3.
            if (rbtnListType.SelectedValue == "0")
            {
                grd_city.Columns[3].Visible = true;
                b.Text = "Edit";
                b.CommandName = "e";
                btn_delete.Text = "Delete";
            }
            else
            {
                grd_city.Columns[3].Visible = false;
                b.Text = "Undo";
                b.CommandName = "r";
                btn_delete.Text = "Undo";
            }
        }
    }
    /// <summary>
    /// Opens an empty form in insert mode; clearing hfPkId keeps an earlier edit's id from being
    /// reused.
    /// </summary>
    protected void btn_new_Click(object sender, EventArgs e)
    {
        Panel1.Visible = false;
        Panel2.Visible = true;
        btn_save.Text = "Add";
        hfOpState.Value = "I";
        txt_city.Text = "";
        hfPkId.Value = "";
    }
    protected void btn_save_Click(object sender, EventArgs e)
    {
        // Doubling single quotes keeps a name such as O'Neil inside the quoted SQL literal as
        // O''Neil.
        String cityName = txt_city.Text.Replace("'", "''");
        if (hfOpState.Value.Equals("I"))
        {
            // The duplicate check covers the name only within the selected state, so the same city
            // name may exist under different states.
            if (bl.checkduplicate("tblCity", "CityName='" + cityName + "' and fkStateId=" + ddl_state.SelectedValue))
            {
                lbl_msg.Text = "State already exists";
                return;
            }
            String OpType = "I";
            String MyTable = "tblCity";
            String MyColName = "CityName,fkStateId";
            String MyColValue = "'" + cityName + "'," + ddl_state.SelectedValue;
            String UpdateValue = "";
            String Condition = "";
            Hashtable MyTable1 = new Hashtable();
            MyTable1.Add("OPTYPE", OpType);
            MyTable1.Add("TABLENAME", MyTable);
            MyTable1.Add("COLNAME", MyColName);
            MyTable1.Add("COLVALUE", MyColValue);
            MyTable1.Add("UPDATEVALUE", UpdateValue);
            MyTable1.Add("CONDITION", Condition);


            // A result above zero counts as success; the form stays open on failure so the input
            // is kept.
            int temp = bl.MultiOperation(MyTable1);
            if (temp > 0)
            {
                lbl_msg1.Text = "Added successfully";
                fillGrid("0");
                rbtnListType.SelectedValue = "0";
                Panel1.Visible = true;
                Panel2.Visible = false;
            }
            else
            {
                lbl_msg1.Text = "Error in Saving Data";
            }
        }
        else if (hfOpState.Value.Equals("U"))
        {
            // Excluding the city's own id lets a record be saved unchanged without matching itself
            // as a duplicate.
            if (bl.checkduplicate("tblCity", "CityName='" + cityName + "' and fkStateId=" + ddl_state.SelectedValue + " and pkCityId!=" + SqlId(hfPkId.Value)))
            {
                lbl_msg.Text = "State already exists";
                return;
            }
            String OpType = "U";
            String MyTable = "tblCity";
            String MyColName = "";
            String MyColValue = "";
            String UpdateValue = "CityName='" + cityName + "',fkStateId=" + ddl_state.SelectedValue;
            String Condition = "pkCityId=" + SqlId(hfPkId.Value);
            Hashtable MyTable1 = new Hashtable();
            MyTable1.Add("OPTYPE", OpType);
            MyTable1.Add("TABLENAME", MyTable);
            MyTable1.Add("COLNAME", MyColName);
            MyTable1.Add("COLVALUE", MyColValue);
            MyTable1.Add("UPDATEVALUE", UpdateValue);
            MyTable1.Add("CONDITION", Condition);

            int temp = bl.MultiOperation(MyTable1);
            if (temp > 0)
            {
                lbl_msg1.Text = "Updated Successfully";
                fillGrid("0");
                Panel1.Visible = true;
                Panel2.Visible = false;
            }
            else
            {
                lbl_msg1.Text = "Error in Saving Data";
            }
        }
    }

    /// <summary>
    /// Returns the parsed number as text, or "0" when the value is empty or not a whole number; for
    /// example "42" gives "42" and "" gives "0".
    /// </summary>
    private static string SqlId(string value)
    {
        long id;
        return long.TryParse(value, out id) ? id.ToString() : "0";
    }

    //function for fill dropdownlist
    public void fillDDl()
    {
        // Only states not flagged as deleted are listed, so a city whose state is deleted has no
        // matching item.
        ddl_state.DataSource = bl.stateCollection("0");

        ddl_state.DataTextField = "StateName";
        ddl_state.DataValueField = "pkStateId";

        ddl_state.DataBind();

    }
    protected void grd_city_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // CommandArgument holds the grid row index, and DataKeys Values[1] of that row is the city
        // id.
        if (e.CommandName.Equals("e"))
        {
            int val = Convert.ToInt32(e.CommandArgument.ToString());
            String pk_id = grd_city.DataKeys[val].Values[1].ToString();
            // By how it is read here, column 0 is the city name, column 1 its id and column 3 its
            // state id.
            DataTable dt = bl.getCityById(pk_id);
            if (dt.Rows.Count > 0)
            {
                txt_city.Text = dt.Rows[0][0].ToString();
                // Setting SelectedValue to a value missing from the list throws, so the catch
                // shows a message and the panels stay unchanged.
                try
                {
                    ddl_state.SelectedValue = dt.Rows[0][3].ToString();
                    Panel2.Visible = true;
                    Panel1.Visible = false;
                    btn_save.Text = "Update";
                }
                catch (Exception)
                { lbl_msg1.Text = "state name is deleted please active state"; }
                hfPkId.Value = dt.Rows[0][1].ToString();

            }
            hfOpState.Value = "U";
        }
        else if (e.CommandName.Equals("r"))
        {
            int val = Convert.ToInt32(e.CommandArgument.ToString());
            String pk_id = grd_city.DataKeys[val].Values[1].ToString();
            // Resetting the flag to "0" restores the city, after which the grid is refreshed in
            // the current mode.
            deleteData(pk_id, "0");
            fillGrid(rbtnListType.SelectedValue);
            lbl_msg1.Text = "undo successfully";
        }
    }

    //function for city deleted(IsdeletedFlag)
    public int deleteData(String ctId, String status)
    {
        Hashtable MyTable = new Hashtable();
        MyTable["OPTYPE"] = "U";
        MyTable["TABLENAME"] = "tblCity";
        MyTable["COLNAME"] = "";
        MyTable["COLVALUE"] = "";
        MyTable["CONDITION"] = "pkCityId=" + ctId;
        MyTable["UPDATEVALUE"] = "IsDeleted=" + status;
        int temp = bl.MultiOperation(MyTable);
        return temp;
    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Panel2.Visible = false;
        Panel1.Visible = true;
    }
    protected void rbtnListType_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillGrid(rbtnListType.SelectedValue);
        lbl_msg1.Text = "";
    }
    /// <summary>
    /// The button's text, set by fillGrid, picks whether checked rows are deleted or restored.
    /// </summary>
    protected void btn_delete_Click(object sender, EventArgs e)
    {
        if (btn_delete.Text.Equals("Delete"))
        {
            // j is 0 when no row is checked, 1 after a processed row and 3 after a blocked one;
            // each checked row overwrites it, so the last checked row decides the final message.
            int j = 0;
            foreach (GridViewRow gr in grd_city.Rows)
            {
                CheckBox chk = (CheckBox)gr.FindControl("chk");
                if (chk.Checked)
                {
                    j = 1;
                    String cityId = grd_city.DataKeys[gr.RowIndex].Values[1].ToString();
                    String carCount = bl.CarCount(cityId);
                    // A city is flagged only when CarCount returns "0"; any other count blocks it.
                    if (carCount == "0")
                    {
                        deleteData(cityId, "1");
                    }
                    else
                    {
                        j = 3;
                        lbl_msg1.Text = "Dependency can not delete city";
                    }

                }

            }
            // When j ends at 3 the grid is not refreshed, so the blocked message stays next to the
            // old rows.
            if (j == 0)
            {
                lbl_msg1.Text = "Select Row to Delete";

            }
            else if (j == 1)
            {
                lbl_msg1.Text = "Deleted Successfully";
                fillGrid("0");
            }
            
        }
        else if (btn_delete.Text.Equals("Undo"))
        {
            int j = 0;
            foreach (GridViewRow gr in grd_city.Rows)
            {
                CheckBox chk = (CheckBox)gr.FindControl("chk");
                if (chk.Checked)
                {
                    j = 1;
                    String cityId = grd_city.DataKeys[gr.RowIndex].Values[1].ToString();
                    // DataKeys Values[0] is the state id of the row.
                    String stateId = grd_city.DataKeys[gr.RowIndex].Values[0].ToString();
                    String stateCount = bl.checkStatedependency("tblState", "pkStateId", stateId);
                    // A result of "0" means no matching state row was found, so the city stays
                    // deleted.
                    if (stateCount == "0")
                    {
                        j = 3;
                        lbl_msg1.Text = "state is deleted can not undo city";
                    }
                    else
                    {
                        deleteData(cityId, "0");
                    }

                }

            }
            if (j == 0)
            {
                lbl_msg1.Text = "Select Row to undo";

            }
            else if (j == 1)
            {
                lbl_msg1.Text = "undo Successfully";
                // Refreshing with "1" keeps the view on deleted cities.
                fillGrid("1");
            }
        }

    }
    protected void lnkbtn_logout_Click(object sender, EventArgs e)
    {
        // The session is abandoned and cleared before the redirect, so the "admin" entry checked
        // in Page_Load is gone.
        Session.Abandon();
        Session.Clear();
        Response.Redirect("AdminLogin.aspx");
    }
}
