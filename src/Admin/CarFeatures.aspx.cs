/*
 * Lists car features from tblFeature for a logged-in admin, lets the admin add or rename one, and
 * soft-deletes or restores features by setting IsDeleted. Panel1 holds the grid and Panel2 the
 * edit form. hfOpType ("I" or "U") and hfPkId carry the form's mode and row id across the postback
 * between opening the form and saving it. Every write builds a Hashtable of operation type, table,
 * column, value, update clause and condition and passes it to BusinessLayer.MultiOperation.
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

public partial class Admin_CarFeatures : System.Web.UI.Page
{
    BusinessLayer bl = new BusinessLayer();
    protected void Page_Load(object sender, EventArgs e)
    {
        // A request without an "admin" session value is sent to the login page before any data is
        // loaded.
        if (Session["admin"] != null)
        {
            if (!IsPostBack)
            {
                // "0" lists features that are not deleted, because deleteData writes IsDeleted=1
                // to delete a feature and IsDeleted=0 to restore it.
                fillGrid("0");
                Panel2.Visible = false;
            }

        }
        else
        {
            Response.Redirect("AdminLogin.aspx");
        }

    }
    /// <summary>
    /// Binds the rows for the given IsDeleted flag, then sets each row's button from
    /// rbtnListType.SelectedValue rather than from isdeleted. When the grid is empty the loop never
    /// runs, so column 2 and btn_delete keep their previous state.
    /// </summary>
    public void fillGrid(string isdeleted)
    {
        grd_feature.DataSource = bl.featureCollection(isdeleted);
        grd_feature.DataBind();
        Button btn;
        foreach (GridViewRow gvr in grd_feature.Rows)
        {
            btn = (Button)grd_feature.Rows[gvr.RowIndex].FindControl("btn_edit");
            if (rbtnListType.SelectedValue == "0")
            {
                grd_feature.Columns[2].Visible = true;
                btn.Text = "Edit";
                btn.CommandName = "e";
                // The label on btn_delete decides which branch btn_delete_Click takes.
                btn_delete.Text = "Delete";
            }
            else
            {
                grd_feature.Columns[2].Visible = false;
                btn.Text = "Undo";
                btn.CommandName = "r";
                btn_delete.Text = "Undo";
            }

        }
    }
    /// <summary>
    /// Doubles single quotes so the value can sit inside a quoted SQL literal, so O'Neil becomes
    /// O''Neil; null becomes an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
    /// <summary>
    /// Only a whole number passes through unchanged: "42" stays "42", while "abc" or "" becomes
    /// "0".
    /// </summary>
    private static string SqlId(string value)
    {
        int id;
        return int.TryParse(value, out id) ? id.ToString() : "0";
    }
    protected void btn_new_Click(object sender, EventArgs e)
    {
        Panel1.Visible = false;
        Panel2.Visible = true;
        // "I" makes btn_save_Click insert, and clearing hfPkId drops any id left from an earlier
        // edit.
        hfOpType.Value = "I";
        txt_feature.Text = "";
        hfPkId.Value = "";
    }
    protected void btn_save_Click(object sender, EventArgs e)
    {
        if (hfOpType.Value.Equals("I"))
        {
            if (bl.checkduplicate("tblFeature", "Feature='" + SqlText(txt_feature.Text) + "'"))
            {
                lbl_msg.Text = "Feature already exists";
                return;
            }
           

            string FeatureName, FeatureValue, FeatureUpValue, FeatureCondition;
            string type = "I";
            string TableName = "tblFeature";
            FeatureName = "Feature";
            // The quotes are part of the value because MultiOperation receives it as a ready-made
            // SQL literal.
            FeatureValue = "'" + SqlText(txt_feature.Text) + "'";
            FeatureUpValue = "";
            FeatureCondition = "";

            Hashtable hs = new Hashtable();
            hs.Add("OPTYPE", type);
            hs.Add("TABLENAME", TableName);
            hs.Add("COLNAME", FeatureName);
            hs.Add("COLVALUE", FeatureValue);
            hs.Add("UPDATEVALUE", FeatureUpValue);
            hs.Add("CONDITION", FeatureCondition);
            int retVal = bl.MultiOperation(hs);
            // Only a positive count from MultiOperation counts as success.
            if (retVal > 0)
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
                return;
            }
        }
        else if (hfOpType.Value.Equals("U"))
        {
            // Leaves out the row being edited, so saving row 7 under its own name does not count
            // as a duplicate: the check is Feature='X' and pkFeatureId!=7.
            if (bl.checkduplicate("tblFeature", "Feature='" + SqlText(txt_feature.Text) + "' and pkFeatureId!=" + SqlId(hfPkId.Value)))
            {
                lbl_msg.Text = "Feature already exists";
                return;
            }
            string FeatureName, FeatureValue, FeatureUpValue, FeatureCondition;
            string type = "U";
            string TableName = "tblFeature";
            FeatureName = "";
            FeatureValue = "";
            // For an update, the column and value are empty and the SET text plus WHERE condition
            // carry the change.
            FeatureUpValue = "Feature='" + SqlText(txt_feature.Text) + "'";
            FeatureCondition = "pkFeatureId=" + SqlId(hfPkId.Value);
            Hashtable hs = new Hashtable();
            hs.Add("OPTYPE", type);
            hs.Add("TABLENAME", TableName);
            hs.Add("COLNAME", FeatureName);
            hs.Add("COLVALUE", FeatureValue);
            hs.Add("UPDATEVALUE", FeatureUpValue);
            hs.Add("CONDITION", FeatureCondition);

            int retVal = bl.MultiOperation(hs);
            if (retVal > 0)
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
    protected void btn_delete_Click(object sender, EventArgs e)
    {
        if (btn_delete.Text.Equals("Delete"))
        {
            // f is 0 when no row is checked, 1 after a checked row, and 3 when a checked row is
            // still in use. Each checked row resets f, so the last checked row decides the result.
            // If deletable row A comes before in-use row B, A is deleted, f ends at 3, and the
            // grid is not refreshed.
            int f = 0;
            foreach (GridViewRow g in grd_feature.Rows)
            {
                CheckBox ck = (CheckBox)g.FindControl("chk");
                if (ck.Checked)
                {
                    f = 1;
                    string id = grd_feature.DataKeys[g.RowIndex].Values[0].ToString();
                    string cnt=bl.carfeaturecount(id);
                    // A feature is soft-deleted only when carfeaturecount returns the string "0".
                    if (cnt == "0")
                        deleteData(id, "1");
                    else
                    {
                        f = 3;
                        lbl_msg1.Text = "Dependency can not delete state";
                    }
                }
            }
            if (f == 0)
            {
                lbl_msg1.Text = "Select Row to Delete";
                return;
            }
            if (f == 1)
            {
                lbl_msg1.Text = "Deleted Successfully";
                fillGrid("0");
            }
        }
        else if (btn_delete.Text.Equals("Undo"))
        {
            int f = 0;
            foreach (GridViewRow g in grd_feature.Rows)
            {
                CheckBox ck = (CheckBox)g.FindControl("chk");
                if (ck.Checked)
                {
                    f = 1;
                    string id = grd_feature.DataKeys[g.RowIndex].Values[0].ToString();
                    deleteData(id, "0");
                }
            }
            if (f == 0)
            {
                lbl_msg1.Text = "Select Row to undo";
                return;
            }
            else
            {
                lbl_msg1.Text = "undo Successfully";
                // After a restore the grid reloads the deleted list, which the admin is still
                // viewing.
                fillGrid("1");
            }
        }

    }
    /// <summary>
    /// Soft delete or restore: status "1" hides the feature and "0" brings it back. The
    /// MultiOperation result is returned.
    /// </summary>
    public int deleteData(string fId, string status)
    {
        Hashtable hs = new Hashtable();
        hs["OPTYPE"] = "U";
        hs["TABLENAME"] = "tblFeature";
        hs["COLNAME"] = "";
        hs["COLVALUE"] = "";
        hs["CONDITION"] = "pkFeatureId=" + fId;
        hs["UPDATEVALUE"] = "IsDeleted=" + status;
        int retVal = bl.MultiOperation(hs);
        return retVal;

    }
    protected void grd_feature_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName.Equals("e"))
        {
            // The command argument is the row index, which selects the data key of that row.
            int k = Convert.ToInt32(e.CommandArgument.ToString());
            string fid = grd_feature.DataKeys[k].Value.ToString();
            DataTable dt = bl.getFeatureById(fid);
            if (dt.Rows.Count > 0)
            {
                // Column 0 of the result is taken as the id and column 1 as the feature name.
                hfPkId.Value = dt.Rows[0][0].ToString();
                txt_feature.Text = dt.Rows[0][1].ToString();
            }
            Panel1.Visible = false;
            Panel2.Visible = true;
            // "U" makes btn_save_Click run the duplicate check and the update against hfPkId.
            hfOpType.Value = "U";
        }
        else if (e.CommandName.Equals("r"))
        {
            int k = Convert.ToInt32(e.CommandArgument.ToString());
            string fid = grd_feature.DataKeys[k].Value.ToString();
            // Restores one feature from its row button, then reloads the view that is currently
            // selected.
            deleteData(fid, "0");
            fillGrid(rbtnListType.SelectedValue);
            lbl_msg.Text = "undo successfully";

        }
    }
    protected void rbtnListType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Reloads the grid for the chosen view and clears any earlier message.
        fillGrid(rbtnListType.SelectedValue);
        lbl_msg1.Text = "";
    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Panel2.Visible = false;
        Panel1.Visible = true;
    }
    protected void lnkbtn_logout_Click(object sender, EventArgs e)
    {
        // Once the session is ended, Page_Load finds no "admin" value and sends later requests to
        // the login page.
        Session.Abandon();
        Session.Clear();
        Response.Redirect("AdminLogin.aspx");
    }
}
