/*
 * Admin login page: a session already holding "admin" skips straight to State.aspx, business-layer
 * credential checks set that key, and a forgot-password form mails a looked-up value to the
 * entered address.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_AdminLogin : System.Web.UI.Page
{
    private BusinessLayer bs = new BusinessLayer();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Any non-null value counts as logged in.
        if (Session["admin"] != null)
        {
            Response.Redirect("State.aspx");
        }
    }
    protected void btn_al_login_Click(object sender, EventArgs e)
    {
        if (bs.checkLogin(txt_al_emailid.Text, txt_al_password.Text))
        {
            // This is the key Page_Load checks; timeout is in minutes.
            Session["admin"] = txt_al_emailid.Text;
            Session.Timeout = 30;
            Response.Redirect("State.aspx");
        }
        else
        {
            Label1.Text = "Invalid Email-id or Password";
            txt_al_emailid.Text = null;
            txt_al_password.Text = null;
        }
    }
    protected void btn_submit_Click(object sender, EventArgs e)
    {
        if (bs.getPassword(txt_fgemail.Text).Rows.Count>0)
        {
            // A second lookup supplies column index 1 of the first row as the message body.
            bool st = bs.SendMail(txt_fgemail.Text, "Your Password are:"+bs.getPassword(txt_fgemail.Text).Rows[0][1].ToString()+"\n\n");
            if (st == true)
            {
                Label1.Text = "Password successfully send";
            }
            else
            {
                Label1.Text = "Error in mail Sending";
            }
        }
        else
        {
            // No matching row means no mail is attempted.
            Label1.Text = "wrong email-id";
        }
    }

}
