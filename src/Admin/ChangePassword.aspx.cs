/*
 * Lets a signed-in admin change their password. Page load sends requests without an "admin"
 * session value to the login page. Saving checks the old password against tblAdmin for the session
 * email, then runs an update through the business layer's hashtable-driven operation.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Admin_ChangePassword : System.Web.UI.Page
{
    BusinessLayer bl = new BusinessLayer();
   
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["admin"] == null)
        {
            Response.Redirect("AdminLogin.aspx");
        }
    }
    protected void btn_save_Click(object sender, EventArgs e)
    {
        string email = Session["admin"].ToString();

        // A true result means a row with this email and old password exists; otherwise nothing is
        // updated and no message is shown.
        bool oldpass = bl.checkduplicate("tblAdmin", "EmailId='" + SqlText(email) + "' and Password='" + SqlText(txt_oldpassword.Text) + "'");
        if (oldpass == true)
        {
            string opType = "U";
            string TABLENAME = "tblAdmin";
            string COLNAME = "";
            string COLVALUE = "";
            string UPDATEVALUE = "Password='" + SqlText(txt_newpassword.Text) + "'";
            string CONDITION = "EmailId='" + SqlText(email) + "'";
          // MultiOperation takes these six keys; "U" uses UPDATEVALUE as the SET text and
          // CONDITION as the WHERE text, leaving the column keys empty.
          Hashtable htForInsert = new Hashtable();
            htForInsert.Add("OPTYPE", opType);
            htForInsert.Add("TABLENAME", TABLENAME);
            htForInsert.Add("COLNAME", COLNAME);
            htForInsert.Add("COLVALUE", COLVALUE);
            htForInsert.Add("UPDATEVALUE", UPDATEVALUE);
            htForInsert.Add("CONDITION", CONDITION);

            int i = bl.MultiOperation(htForInsert);
            // A positive result counts as success and clears all three password boxes.
            if (i > 0)
            {
                lbl_msg.Text = "Updated Successfully";
                txt_oldpassword.Text = null;
                txt_newpassword.Text = null;
                txt_confirmpassword.Text = null;
            }
            else
            {
                lbl_msg.Text = "Error in Saving Data";
            }
        }

    }

    /// <summary>
    /// Doubles each single quote, so O'Neil becomes O''Neil inside the quoted literal; null becomes
    /// an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return (value ?? "").Replace("'", "''");
    }
    
    protected void lnkbtn_logout_Click(object sender, EventArgs e)
    {
        Session.Abandon();
        Session.Clear();
        Response.Redirect("AdminLogin.aspx");
    }
 
}
