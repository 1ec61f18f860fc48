public partial class Admin_ChangePassword
{
    protected global::System.Web.UI.WebControls.LinkButton lnkbtn_logout;
    protected global::System.Web.UI.WebControls.TextBox txt_oldpassword;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::System.Web.UI.WebControls.TextBox txt_newpassword;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected global::System.Web.UI.WebControls.TextBox txt_confirmpassword;
    protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
    protected global::System.Web.UI.WebControls.Button btn_save;
    protected global::System.Web.UI.WebControls.Label lbl_msg;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
}
