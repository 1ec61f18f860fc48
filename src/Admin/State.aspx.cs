/*
 * Lets a logged-in admin list, add, rename, soft-delete and restore states in tblState. Each write
 * is built as a Hashtable of SQL fragments and handed to BusinessLayer.MultiOperation, with names
 * escaped by SqlText and ids reduced by SqlId. Panel1 shows the grid and Panel2 the form.
 * hfOpState ("I" insert, "U" update) and hfPkId tell btn_save_Click what the form was opened for.
 * rbtnListType selects active ("0") or deleted ("1") rows, and fillGrid uses it to switch the row
 * buttons and btn_delete between edit/delete and undo.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections;

public partial class Admin_State : System.Web.UI.Page
{
    /// <summary>
    /// Shared BusinessLayer used by every handler on this page.
    /// </summary>
    BusinessLayer bl = new BusinessLayer();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without Session["admin"] the user is redirected to login. Binding happens only on the
        // first request so later postbacks keep checked rows.
        if (Session["admin"] != null)
        {
            if (!IsPostBack)
            {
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
    /// Escapes quotes by doubling them, e.g. Tamil N'adu becomes Tamil N''adu, so the text fits
    /// inside a quoted SQL literal; null gives "".
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// Any value that is not a whole number, including "" and null, becomes "0"; "15" stays "15".
    /// </summary>
    private static string SqlId(string value)
    {
        long id;
        return long.TryParse(value, out id) ? id.ToString() : "0";
    }

    /// <summary>
    /// Binds rows with the given IsDeleted value. The per-row setup reads rbtnListType, not
    /// isdeleted: "0" shows Edit ("e") and column 2, anything else shows Undo ("r") and hides
    /// column 2. Because this runs per row, zero rows leave btn_delete's caption unchanged.
    /// </summary>
    public void fillGrid(string isdeleted)
    {
        grd_state.DataSource = bl.stateCollection(isdeleted);
        grd_state.DataBind();
        foreach (GridViewRow r in grd_state.Rows)
        {
            Button btn = (Button)grd_state.Rows[r.RowIndex].FindControl("btn_edit");
            if (rbtnListType.SelectedValue == "0")
            {
                grd_state.Columns[2].Visible = true;
                btn.Text = "Edit";
                btn.CommandName = "e";
                btn_delete.Text = "Delete";
            }
            else
            {
                grd_state.Columns[2].Visible = false;
                btn.Text = "Undo";
                btn.CommandName = "r";
                btn_delete.Text = "Undo";
            }
        }
    }
    /// <summary>
    /// Prepares a blank insert form and clears hfPkId so no earlier edit id carries over.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        Panel1.Visible = false;
        Panel2.Visible = true;
        btn_save.Text = "Add";
        hfOpState.Value = "I";
        txt_state.Text = "";
        hfPkId.Value = "";
    }
    protected void btn_save_Click(object sender, EventArgs e)
    {
        if (hfOpState.Value.Equals("I"))
        {
            // Stops on an exact StateName match before inserting; the message goes to lbl_msg, not
            // lbl_msg1.
            if (bl.checkduplicate("tblState", "StateName='" + SqlText(txt_state.Text) + "'"))
            {
                lbl_msg.Text = "State already exists";
                return;
            }
            string OPTYPE = "I", TABLENAME = "tblState", COLNAME, COLVALUE, UPDATEVALUE, CONDITION;
            COLNAME = "StateName";
            // COLVALUE is a finished SQL literal, so the quotes are added here.
            COLVALUE = "'" + SqlText(txt_state.Text) + "'";
            UPDATEVALUE = "";
            CONDITION = "";
            Hashtable ht = new Hashtable();
            ht.Add("OPTYPE", OPTYPE);
            ht.Add("TABLENAME", TABLENAME);
            ht.Add("COLNAME", COLNAME);
            ht.Add("COLVALUE", COLVALUE);
            ht.Add("UPDATEVALUE", UPDATEVALUE);
            ht.Add("CONDITION", CONDITION);
            int flag = bl.MultiOperation(ht);
            // Any positive result is success; the active list is rebound and the radio list is
            // reset to "0".
            if (flag > 0)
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
            // Excludes the edited row's own id so an unchanged name is not a duplicate. An empty
            // hfPkId becomes pkStateId!=0.
            if (bl.checkduplicate("tblState", "StateName='" + SqlText(txt_state.Text) + "' and pkStateId!=" + SqlId(this.hfPkId.Value)))
            {
                lbl_msg.Text = "State already exists";
                return;
            }
            string OPTYPE = "U", TABLENAME = "tblState", COLNAME, COLVALUE, UPDATEVALUE, CONDITION;
            COLNAME = "";
            COLVALUE = "";
            // New name and target row are passed as text fragments, e.g. StateName='Kerala' for
            // pkStateId=3.
            UPDATEVALUE = "StateName='" + SqlText(txt_state.Text) + "'";
            CONDITION = "pkStateId=" + SqlId(this.hfPkId.Value);
            Hashtable ht = new Hashtable();
            ht.Add("OPTYPE", OPTYPE);
            ht.Add("TABLENAME", TABLENAME);
            ht.Add("COLNAME", COLNAME);
            ht.Add("COLVALUE", COLVALUE);
            ht.Add("UPDATEVALUE", UPDATEVALUE);
            ht.Add("CONDITION", CONDITION);
            int flag = bl.MultiOperation(ht);
            if (flag > 0)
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
    protected void grd_state_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // CommandArgument is the row index and selects the DataKey for that row.
        if (e.CommandName.Equals("e"))
        {
            int RowIndex = Convert.ToInt32(e.CommandArgument.ToString());

            string stateid = grd_state.DataKeys[RowIndex].Value.ToString();

            // Reads column 0 as the state name and column 1 as the id, the opposite order from the
            // car model page.
            DataTable dtState = bl.getStateById(stateid);
            if (dtState.Rows.Count > 0)
            {
                txt_state.Text = dtState.Rows[0][0].ToString();
                hfPkId.Value = dtState.Rows[0][1].ToString();
            }
            Panel1.Visible = false;
            Panel2.Visible = true;
            btn_save.Text = "Update";
            hfOpState.Value = "U";
        }
        else if (e.CommandName.Equals("r"))
        {
            // The Undo button on a deleted row restores it and rebinds the current view.
            int RowIndex = Convert.ToInt32(e.CommandArgument.ToString());
            string stateid = grd_state.DataKeys[RowIndex].Value.ToString();
            deleteData(stateid, "0");
            fillGrid(rbtnListType.SelectedValue);
            lbl_msg1.Text = "undo successfully";
        }
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
       // The caption fillGrid gave btn_delete decides whether checked rows are soft-deleted or
       // restored.
       if (btn_delete.Text.Equals("Delete"))
        {
            int flag = 0;
            foreach (GridViewRow r in grd_state.Rows)
            {
                CheckBox chk = (CheckBox)r.FindControl("chk");
                if (chk.Checked)
                {
                    // flag ends as 0 (nothing checked), 1 (last checked row deleted) or 3 (last
                    // checked row has cities, per CityCount). With rows X (no cities) then Y (has
                    // cities), X is deleted, flag is 3, and no success message or rebind follows.
                    flag = 1;
                    string id = grd_state.DataKeys[r.RowIndex].Values[0].ToString();

                    string exist = bl.CityCount(id);
                    if (exist == "0")
                    {
                        deleteData(id, "1");
                    }
                    else
                    {
                        flag = 3;
                        lbl_msg1.Text = "Dependency can not delete state";
                       
                    }
                  
                }
            }
            if (flag == 0)
            {
                lbl_msg1.Text="Select Row to Delete";
            }
            if (flag == 1)
            {
                lbl_msg1.Text="Deleted Successfully";
                fillGrid("0");
            }
        }
       else if (btn_delete.Text.Equals("Undo"))
       {
           int flag = 0;
           foreach (GridViewRow r in grd_state.Rows)
           {
               CheckBox chk = (CheckBox)r.FindControl("chk");
               if (chk.Checked)
               {
                   flag = 1;
                   string id = grd_state.DataKeys[r.RowIndex].Values[0].ToString();
                   deleteData(id, "0");
               }
           }
           if (flag == 0)
           {
              lbl_msg1.Text="Select Row to undo";
           }
           else
           {
               lbl_msg1.Text="undo Successfully";
               // Shows the deleted list again so restored rows vanish from it.
               fillGrid("1");
           }
       }
    }

    /// <summary>
    /// Sets IsDeleted to status ("1" deletes, "0" restores) for the row whose pkStateId is stId,
    /// and returns MultiOperation's result, which the callers here do not check.
    /// </summary>
    public int deleteData(string stId, string status)
    {


        //Deletion of Contents
        Hashtable ht = new Hashtable();
        ht["OPTYPE"] = "U";
        ht["TABLENAME"] = "tblState";
        ht["COLNAME"] = "";
        ht["COLVALUE"] = "";
        ht["CONDITION"] = "pkStateId=" + stId;
        ht["UPDATEVALUE"] = "IsDeleted=" + status;
        int flag = bl.MultiOperation(ht);



        return flag;
    }
    /// <summary>
    /// Switches between active and deleted views and clears the old message.
    /// </summary>
    protected void rbtnListType_SelectedIndexChanged(object sender, EventArgs e)
    {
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
        // Abandoning the session removes "admin", so Page_Load redirects on the next request.
        Session.Abandon();
       
        Response.Redirect("AdminLogin.aspx");
 
    }
}
