public partial class Admin_AccountDetail
{
    protected global::System.Web.UI.WebControls.LinkButton lnkbtn_logout;
    protected global::System.Web.UI.WebControls.TextBox txt_firstname;
    protected global::System.Web.UI.WebControls.TextBox txt_lastname;
    protected global::System.Web.UI.WebControls.TextBox txt_emailid;
    protected global::System.Web.UI.WebControls.TextBox txt_mobileno;
    protected global::System.Web.UI.WebControls.Button btn_edit;
    protected global::System.Web.UI.WebControls.Button btn_update;
    protected global::System.Web.UI.WebControls.Button btn_cancel;
    protected global::System.Web.UI.WebControls.Label lbl_msg;
    protected global::System.Web.UI.WebControls.HiddenField hfOpType;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::AjaxControlToolkit.ValidatorCalloutExtender RequiredFieldValidator1_ValidatorCalloutExtender;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected global::AjaxControlToolkit.ValidatorCalloutExtender RequiredFieldValidator2_ValidatorCalloutExtender;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
    protected global::AjaxControlToolkit.ValidatorCalloutExtender RequiredFieldValidator3_ValidatorCalloutExtender;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
    protected global::AjaxControlToolkit.ValidatorCalloutExtender RequiredFieldValidator4_ValidatorCalloutExtender;
    protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
    protected global::AjaxControlToolkit.ValidatorCalloutExtender RegularExpressionValidator1_ValidatorCalloutExtender;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
}
