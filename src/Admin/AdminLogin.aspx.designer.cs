public partial class Admin_AdminLogin
{
    protected global::System.Web.UI.WebControls.TextBox txt_al_emailid;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::System.Web.UI.WebControls.TextBox txt_al_password;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected global::System.Web.UI.WebControls.Button btn_al_login;
    protected global::System.Web.UI.WebControls.TextBox txt_fgemail;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
    protected global::System.Web.UI.WebControls.Button btn_submit;
    protected global::System.Web.UI.WebControls.Label Label1;
}
