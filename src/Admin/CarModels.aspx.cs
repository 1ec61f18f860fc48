/*
 * Lets a logged-in admin list, add, rename, soft-delete and restore car models in tblCarModel.
 * Every write goes through BusinessLayer.MultiOperation as a Hashtable of SQL fragments (OPTYPE,
 * TABLENAME, COLNAME, COLVALUE, UPDATEVALUE, CONDITION), so user text and ids are first passed
 * through SqlText and SqlId. Panel1 holds the grid and Panel2 the edit form. hfOpType ("I" or "U")
 * and hfPkId carry the pending operation and row id across postbacks, from btn_new_Click or the
 * grid's edit command to btn_save_Click. rbtnListType chooses active ("0") or deleted ("1") rows,
 * and fillGrid reads it to set the row buttons and btn_delete.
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

public partial class Admin_CarModels : System.Web.UI.Page
{
    /// <summary>
    /// One BusinessLayer per page instance, shared by every handler for data access.
    /// </summary>
    BusinessLayer bl = new BusinessLayer();
    protected void Page_Load(object sender, EventArgs e)
    {
        // A request without Session["admin"] goes to the login page. The grid is bound only on the
        // first request, so postbacks keep view state and checkbox selections.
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
    /// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. O'Neil
    /// becomes O''Neil; null becomes an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// Reduces a value to a plain integer for numeric SQL conditions: "42" stays 42, while "", null
    /// or "4x" all become 0.
    /// </summary>
    private static string SqlId(string value)
    {
        long id;
        return long.TryParse(value, out id) ? id.ToString() : "0";
    }

    /// <summary>
    /// Binds the grid to rows with the given IsDeleted value, then sets each row's button from
    /// rbtnListType rather than from isdeleted, so callers pass the selected value to keep both in
    /// step. Active rows get Edit ("e") and a visible column 2; deleted rows get Undo ("r") and a
    /// hidden column 2. These settings sit inside the row loop, so an empty result leaves
    /// btn_delete's caption and column 2 as they were.
    /// </summary>
    public void fillGrid(string isdeleted)
    {
        grd_model.DataSource = bl.modelCollection(isdeleted);
        grd_model.DataBind();
        foreach (GridViewRow r in grd_model.Rows)
        {
            Button btn = (Button)grd_model.Rows[r.RowIndex].FindControl("btn_edit");
            if (rbtnListType.SelectedValue == "0")
            {
                grd_model.Columns[2].Visible = true;
                btn.Text = "Edit";
                btn.CommandName = "e";
                btn_delete.Text = "Delete";
            }
            else
            {
                 grd_model.Columns[2].Visible = false;
                btn.Text = "Undo";
                btn.CommandName = "r";
                btn_delete.Text = "Undo";
            }
        }
    }
    /// <summary>
    /// Opens an empty form for a new model. hfOpType "I" tells btn_save_Click to insert, and
    /// clearing hfPkId drops any id left from an earlier edit.
    /// </summary>
    protected void btn_new_Click(object sender, EventArgs e)
    {
        Panel1.Visible = false;
        Panel2.Visible = true;
        btn_save.Text = "Add";
        hfOpType.Value = "I";
        txt_carmodel.Text = "";
        hfPkId.Value = "";
    }
    protected void btn_save_Click(object sender, EventArgs e)
    {
        if (hfOpType.Value.Equals("I"))
        {
            // Refuses a name that already exists in tblCarModel, by exact ModelName match, before
            // anything is written.
            if (bl.checkduplicate("tblCarModel", "ModelName='" + SqlText(txt_carmodel.Text) + "'"))
            {
                lbl_msg.Text = "Model already exists";
                return;
            }
            string OPTYPE = "I", TABLENAME = "tblCarModel", COLNAME, COLVALUE, UPDATEVALUE, CONDITION;
            COLNAME = "ModelName";
            // The value is wrapped in quotes here because COLVALUE is passed as a ready SQL
            // literal.
            COLVALUE = "'" + SqlText(txt_carmodel.Text) + "'";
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
            // A result above zero counts as success. The grid returns to active rows and the radio
            // list is set back to "0".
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
        else if (hfOpType.Value.Equals("U"))
        {
            // Same duplicate test, but it excludes the row being edited, so saving an unchanged
            // name passes. A missing id yields pkModelId!=0.
            if (bl.checkduplicate("tblCarModel", "ModelName='" + SqlText(txt_carmodel.Text) + "' and pkModelId!=" + SqlId(this.hfPkId.Value)))
            {
                lbl_msg.Text = "Model already exists";
                return;
            }
            string OPTYPE = "U", TABLENAME = "tblCarModel", COLNAME, COLVALUE, UPDATEVALUE, CONDITION;
            COLNAME = "";
            COLVALUE = "";
            // UPDATEVALUE carries the new name and CONDITION the row to change, e.g.
            // ModelName='Sedan' for pkModelId=7.
            UPDATEVALUE = "ModelName='" + SqlText(txt_carmodel.Text) + "'";
            CONDITION = "pkModelId=" + SqlId(this.hfPkId.Value);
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
    /// <summary>
    /// btn_delete's caption, set by fillGrid, picks the mode: "Delete" soft-deletes the checked
    /// rows and "Undo" restores them.
    /// </summary>
    protected void btn_delete_Click(object sender, EventArgs e)
    {
        if (btn_delete.Text.Equals("Delete"))
        {
            int flag = 0;
            foreach (GridViewRow r in grd_model.Rows)
            {
                CheckBox chk = (CheckBox)r.FindControl("chk");
                if (chk.Checked)
                {
                    // flag is 0 while nothing is checked, 1 after a row is soft-deleted, and 3
                    // when CarModelCount reports dependents. Each checked row rewrites it: with A
                    // (free) then B (in use) it ends at 3, so A is deleted but the dependency
                    // message stays and the grid is not rebound.
                    flag = 1;
                    string id = grd_model.DataKeys[r.RowIndex].Values[0].ToString();
                    string exist = bl.CarModelCount(id);
                    if (exist == "0")
                    {
                        deleteData(id, "1");
                    }
                    else
                    {
                        flag = 3;
                        lbl_msg1.Text = "Dependency can not delete Car type";
                       
                    }
                }
            }
            if (flag == 0)
            {
                lbl_msg1.Text = "Select Row to Delete";
            }
            if (flag == 1)
            {
                lbl_msg1.Text = "Deleted Successfully";
                fillGrid("0");
            }
        }
        else if (btn_delete.Text.Equals("Undo"))
        {
            int flag = 0;
            foreach (GridViewRow r in grd_model.Rows)
            {
                CheckBox chk = (CheckBox)r.FindControl("chk");
                if (chk.Checked)
                {
                    flag = 1;
                    string id = grd_model.DataKeys[r.RowIndex].Values[0].ToString();
                    deleteData(id, "0");
                }
            }
            if (flag == 0)
            {
                lbl_msg1.Text = "Select Row to undo";
            }
            else
            {
                lbl_msg1.Text = "undo Successfully";
                // Rebinds the deleted list so restored rows drop out of it.
                fillGrid("1");
            }
        }
    }

    /// <summary>
    /// Soft delete: sets IsDeleted to status ("1" deletes, "0" restores) on the row whose pkModelId
    /// is mId. It returns MultiOperation's result, which the callers here ignore.
    /// </summary>
    public int deleteData(string mId, string status)
    {


        //Deletion of Contents
        Hashtable ht = new Hashtable();
        ht["OPTYPE"] = "U";
        ht["TABLENAME"] = "tblCarModel";
        ht["COLNAME"] = "";
        ht["COLVALUE"] = "";
        ht["CONDITION"] = "pkModelId=" + mId;
        ht["UPDATEVALUE"] = "IsDeleted=" + status;
        int flag = bl.MultiOperation(ht);



        return flag;
    }

    protected void grd_model_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName.Equals("e"))
        {
            // CommandArgument holds the clicked row's index, used to read that row's DataKey.
            int RowIndex = Convert.ToInt32(e.CommandArgument.ToString());
            string modelid = grd_model.DataKeys[RowIndex].Value.ToString();

            // Reloads the model by id and reads column 0 as the id and column 1 as the name.
            DataTable dtgetModelById = bl.getModelById(modelid);
            if (dtgetModelById.Rows.Count > 0)
            {
                hfPkId.Value = dtgetModelById.Rows[0][0].ToString();
                txt_carmodel.Text = dtgetModelById.Rows[0][1].ToString();
            }
            Panel1.Visible = false;
            Panel2.Visible = true;
            btn_save.Text = "Update";
            hfOpType.Value = "U";
        }
        else if (e.CommandName.Equals("r"))
        {
            // Restores one row from its Undo button, then rebinds whichever view is selected.
            int RowIndex = Convert.ToInt32(e.CommandArgument.ToString());
            string modelid = grd_model.DataKeys[RowIndex].Value.ToString();
            deleteData(modelid, "0");
            fillGrid(rbtnListType.SelectedValue);
            lbl_msg.Text = "undo successfully";
        }
    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Panel2.Visible = false;
        Panel1.Visible = true;
    }
    /// <summary>
    /// Rebinds for the chosen view and clears the last message.
    /// </summary>
    protected void rbtnListType_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillGrid(rbtnListType.SelectedValue);
        lbl_msg1.Text = "";
    }
    protected void lnkbtn_logout_Click(object sender, EventArgs e)
    {
        // Ends the session so the Session["admin"] check sends later requests back to the login
        // page.
        Session.Abandon();
       
        Session.Clear();
        Response.Redirect("AdminLogin.aspx");
    
    }
}
