/*
 * Admin page for car types, with a grid of active or soft-deleted types switched by rbtnListType
 * and an edit panel for adding or renaming a type. Panel1 holds the grid and Panel2 the form,
 * while hfOpType ("I" or "U") and hfPkId tell btn_save_Click which statement to build. Every write
 * goes to bl.MultiOperation as a Hashtable of operation, table, columns, values and condition.
 * Deleting only toggles IsDeleted, so undo can restore a row.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Admin_CarTypes : System.Web.UI.Page
{
    /// <summary>
    /// Business layer used for every read and write on this page.
    /// </summary>
    BusinessLayer bl = new BusinessLayer();
   
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["admin"] != null)
        {
            if (!IsPostBack)
            {
                // First load shows active types ("0" means not deleted) with the form panel
                // hidden.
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
    /// Binds the types with the given IsDeleted value, then labels each row button and the shared
    /// btn_delete from rbtnListType rather than from the argument. "0" gives Edit and Delete and
    /// shows column 2; anything else gives Undo and hides it. With no rows the loop never runs, so
    /// the labels and the column keep their previous state.
    /// </summary>
    public void fillGrid(string isdeleted)
    {
        grd_cartype.DataSource = bl.CarTypeCollection(isdeleted);
        grd_cartype.DataBind();
      
        foreach (GridViewRow g in grd_cartype.Rows)
        {
            Button btn = (Button)grd_cartype.Rows[g.RowIndex].FindControl("btn_edit");
            if (rbtnListType.SelectedValue == "0")
            {
                grd_cartype.Columns[2].Visible = true;
                btn.Text = "Edit";
                btn.CommandName = "e";
                btn_delete.Text = "Delete";
            }
            else
            {
                grd_cartype.Columns[2].Visible = false;
                btn.Text = "Undo";
                btn.CommandName = "r";
                btn_delete.Text = "Undo";
            }
        }
    }
    
    protected void btn_save_Click(object sender, EventArgs e)
    {
        if (hfOpType.Value.Equals("I"))//insert
        {
            // An exact-name duplicate check runs before insert; a match stops with a message in
            // lbl_msg on the form panel, not lbl_msg1.
            if (bl.checkduplicate("tblCarType", "CarType='" + SqlText(txt_cartype.Text) + "'"))
            {
                lbl_msg.Text = "CarType already exists";
                return;
            }
            string opType = "I";
            string TABLENAME = "tblCarType";
            string COLNAME = "CarType";
            // The value is wrapped in quotes after SqlText doubles any inner ones, so Mini's
            // becomes 'Mini''s'.
            string COLVALUE = "'" + SqlText(txt_cartype.Text) + "'";
            string UPDATEVALUE = "";
            string CONDITION = "";
            Hashtable htForInsert = new Hashtable();
            htForInsert.Add("OPTYPE", opType);
            htForInsert.Add("TABLENAME", TABLENAME);
            htForInsert.Add("COLNAME", COLNAME);
            htForInsert.Add("COLVALUE", COLVALUE);
            htForInsert.Add("UPDATEVALUE", UPDATEVALUE);
            htForInsert.Add("CONDITION", CONDITION);

            int i = bl.MultiOperation(htForInsert);
            if (i > 0)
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
        else if (hfOpType.Value.Equals("U"))//update
        {
            // The update excludes the row being edited from the duplicate check, so saving an
            // unchanged name is allowed.
            if (bl.checkduplicate("tblCarType", "CarType='" + SqlText(txt_cartype.Text) + "' and pkCarTypeId!=" + SqlId(hfPkId.Value)))
            {
                lbl_msg.Text = "CarType already exists";
                return;
            }

            string opType = "U";
            string TABLENAME = "tblCarType";
            string COLNAME = "";
            string COLVALUE = "";
            string UPDATEVALUE = "CarType='" + SqlText(txt_cartype.Text) + "'";
            string CONDITION = "pkCarTypeId=" + SqlId(hfPkId.Value);
            Hashtable htForInsert = new Hashtable();
            htForInsert.Add("OPTYPE", opType);
            htForInsert.Add("TABLENAME", TABLENAME);
            htForInsert.Add("COLNAME", COLNAME);
            htForInsert.Add("COLVALUE", COLVALUE);
            htForInsert.Add("UPDATEVALUE", UPDATEVALUE);
            htForInsert.Add("CONDITION", CONDITION);

            int i = bl.MultiOperation(htForInsert);
            if (i > 0)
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

    private static string SqlText(string value)
    {
        return (value ?? "").Replace("'", "''");
    }

    /// <summary>
    /// Passes only an integer through: anything that does not parse as a long, an empty hfPkId
    /// included, becomes "0". For example "12" stays "12" and "12a" becomes "0".
    /// </summary>
    private static string SqlId(string value)
    {
        long id;
        return long.TryParse(value, out id) ? id.ToString() : "0";
    }

    /// <summary>
    /// Switches to the form in insert mode and clears any id left from an earlier edit.
    /// </summary>
    protected void btn_new_Click(object sender, EventArgs e)
    {
        Panel1.Visible = false;
        Panel2.Visible = true;
        btn_save.Text = "Add";
        hfOpType.Value = "I";
        txt_cartype.Text = "";
        hfPkId.Value = "";
    }
    protected void btn_delete_Click(object sender, EventArgs e)
    {

        // btn_delete's text, set by fillGrid, decides the mode. Delete soft-deletes each checked
        // row whose CarTypeCount is "0" and leaves the others.
        if (btn_delete.Text.Equals("Delete"))
        {
            int checkValue = 0;
            foreach (GridViewRow g in grd_cartype.Rows)
            {
                CheckBox check = (CheckBox)g.FindControl("chk");
                if (check.Checked)
                {
                    checkValue = 1;
                    string cartypeid = grd_cartype.DataKeys[g.RowIndex].Values[0].ToString();
                    string count = bl.CarTypeCount(cartypeid);
                    if (count == "0")
                    {
                        deleteData(cartypeid, "1");
                       
                    }
                    else
                    {
                        // 3 marks a blocked row, but a later checked row resets it to 1, and then
                        // the success message replaces this one. If it stays 3, the grid is not
                        // rebound.
                        checkValue = 3;
                        lbl_msg1.Text = "Dependency can not delete Car type";
                    }
                }
            }
            if (checkValue == 0)
            {
                lbl_msg1.Text = "Select Row to Delete";
                return;
            }
            else if (checkValue == 1)
            {
                lbl_msg1.Text = "Deleted Successfully";
                fillGrid("0");
            }
        }
        else if (btn_delete.Text.Equals("Undo"))
        {
            // Undo clears IsDeleted on every checked row with no dependency check, then shows the
            // deleted list again.
            int checkValue = 0;
            foreach (GridViewRow g in grd_cartype.Rows)
            {
                CheckBox check = (CheckBox)g.FindControl("chk");
                if (check.Checked)
                {
                    checkValue = 1;
                    string pkcartypeId = grd_cartype.DataKeys[g.RowIndex].Values[0].ToString();
                    deleteData(pkcartypeId, "0");
                }
            }
            if (checkValue == 0)
            {
                lbl_msg1.Text = "Select Row to undo";
                return;
            }
            lbl_msg1.Text = "undo Successfully";
            fillGrid("1");
        }
    }
    /// <summary>
    /// Soft delete or restore: status "1" sets IsDeleted=1 and "0" sets it back. It returns
    /// MultiOperation's count, which the callers here ignore.
    /// </summary>
    public int deleteData(string ctypeId, string status)
    {
        Hashtable htForDelete = new Hashtable();
        htForDelete["OPTYPE"] = "U";
        htForDelete["TABLENAME"] = "tblCarType";
        htForDelete["COLNAME"] = "";
        htForDelete["COLVALUE"] = "";
        htForDelete["CONDITION"] = "pkCarTypeId=" + ctypeId;
        htForDelete["UPDATEVALUE"] = "IsDeleted=" + status;
        int i = bl.MultiOperation(htForDelete);
        return i;

    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Panel2.Visible = false;
        Panel1.Visible = true;
    }
    /// <summary>
    /// "e" loads the row, found by its single data key, into the form in update mode; "r" restores
    /// that row at once and rebinds the current list.
    /// </summary>
    protected void grd_cartype_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName.Equals("e"))
        {
            int index = Convert.ToInt32(e.CommandArgument.ToString());
            string pkcartypeId = grd_cartype.DataKeys[index].Value.ToString();
            DataTable dt = bl.getCarTypeById(pkcartypeId);
            if (dt.Rows.Count > 0)
            {
                // Column 0 is read as the id and column 1 as the name, so the column order from
                // getCarTypeById matters.
                hfPkId.Value = dt.Rows[0][0].ToString();
                txt_cartype.Text = dt.Rows[0][1].ToString();
            }
            Panel1.Visible = false;
            Panel2.Visible = true;
            btn_save.Text = "Update";
            hfOpType.Value = "U";

        }
        else if (e.CommandName.Equals("r"))
        {
            int index = Convert.ToInt32(e.CommandArgument.ToString());
            string pkcartypeId = grd_cartype.DataKeys[index].Value.ToString();
            deleteData(pkcartypeId, "0");
            fillGrid(rbtnListType.SelectedValue);
            lbl_msg1.Text = "undo successfully";
        }
        
    }
    protected void rbtnListType_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillGrid(rbtnListType.SelectedValue);
        lbl_msg1.Text="";
    }
    /// <summary>
    /// Ends the whole session, not just the admin entry, before returning to login.
    /// </summary>
    protected void lnkbtn_logout_Click(object sender, EventArgs e)
    {
        Session.Abandon();
       
        Response.Redirect("AdminLogin.aspx");
    }
}
