/*
 * Shows the signed-in administrator's own profile and lets them edit it in place. The session
 * value under "admin" holds that administrator's email, which selects the row loaded into the four
 * text boxes and forms the update condition. Edit unlocks the boxes and sets the hidden field to
 * "U", Update sends a hashtable of SQL fragments to the business layer, and Cancel reloads the
 * stored values.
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

public partial class Admin_AccountDetail : System.Web.UI.Page
{
    BusinessLayer bl = new BusinessLayer();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Every request, postbacks included, starts in read-only mode; the edit and cancel
        // handlers run after this and set the mode for that response only.
        if (Session["admin"] != null)
        {
            txt_emailid.Enabled = false;
            txt_firstname.Enabled = false;
            txt_lastname.Enabled = false;
            txt_mobileno.Enabled = false;
            btn_edit.Visible = true;
            btn_update.Visible = false;
            btn_cancel.Visible = false;
            // Loading only on the first request keeps typed values from being overwritten by
            // stored ones on postbacks.
            if (!IsPostBack)
            {
                fillDetail("0");
            }
        }
        else
        {
            Response.Redirect("AdminLogin.aspx");
        }
    }

    /// <summary>
    /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
    /// O'Neil becomes O''Neil; null becomes an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    public void fillDetail(string isdeleted)
    {
        // Fields are read by position, columns 1 to 4 of the first row; if no row comes back,
        // Rows[0] throws.
        DataTable dt = bl.getAccountDetail(isdeleted, Session["admin"].ToString());
        txt_firstname.Text=dt.Rows[0][1].ToString();
        txt_lastname.Text = dt.Rows[0][2].ToString();
        txt_emailid.Text = dt.Rows[0][3].ToString();
        txt_mobileno.Text = dt.Rows[0][4].ToString();
    }
    protected void btn_edit_Click(object sender, EventArgs e)
    {
        txt_emailid.Enabled = true;
        txt_firstname.Enabled = true;
        txt_lastname.Enabled = true;
        txt_mobileno.Enabled = true;
        btn_edit.Visible = false;
        btn_update.Visible = true;
        btn_cancel.Visible = true;
        hfOpType.Value = "U";
    }
    protected void btn_update_Click(object sender, EventArgs e)
    {
        // The update runs only after Edit has set the hidden field to "U".
        if (hfOpType.Value.Equals("U"))
        {

            string OPTYPE = "U", TABLENAME = "tblAdmin", COLNAME, COLVALUE, UPDATEVALUE, CONDITION;
            COLNAME = "";
            COLVALUE = "";
            UPDATEVALUE = "EmailId='" + SqlText(txt_emailid.Text) + "',FName='" + SqlText(txt_firstname.Text) + "',LName='" + SqlText(txt_lastname.Text) + "',MobileNo='" + SqlText(txt_mobileno.Text) + "'";
            CONDITION = "EmailId='" + SqlText(Session["admin"].ToString()) + "'";
            Hashtable ht = new Hashtable();
            ht.Add("OPTYPE", OPTYPE);
            ht.Add("TABLENAME", TABLENAME);
            ht.Add("COLNAME", COLNAME);
            ht.Add("COLVALUE", COLVALUE);
            ht.Add("UPDATEVALUE", UPDATEVALUE);
            ht.Add("CONDITION", CONDITION);
            // A result above zero counts as success; zero or less shows the error message.
            int flag = bl.MultiOperation(ht);
            if (flag > 0)
            {
                lbl_msg.Text = "Updated Successfully";
                // The session key follows the new email, since the update condition and later
                // loads look the administrator up by it.
                Session["admin"] = txt_emailid.Text;
                btn_edit.Visible = true;
                btn_update.Visible = false;
                btn_cancel.Visible = false;
            }
            else
            {
                lbl_msg.Text = "Error in Saving Data";
            }
        }
    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        txt_emailid.Enabled = false;
        txt_firstname.Enabled = false;
        txt_lastname.Enabled = false;
        txt_mobileno.Enabled = false;
        btn_edit.Visible = true;
        btn_update.Visible = false;
        btn_cancel.Visible = false;
        fillDetail("0");
    }
    protected void lnkbtn_logout_Click(object sender, EventArgs e)
    {
        // Ending the session removes the admin key, so every admin page sends the user back to
        // login.
        Session.Abandon();
        
        Session.Clear();
        Response.Redirect("AdminLogin.aspx");
 
    }
}
