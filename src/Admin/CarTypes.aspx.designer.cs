public partial class Admin_CarTypes
{
    protected global::System.Web.UI.WebControls.LinkButton lnkbtn_logout;
    protected global::System.Web.UI.WebControls.RadioButtonList rbtnListType;
    protected global::System.Web.UI.WebControls.GridView grd_cartype;
    protected global::System.Web.UI.WebControls.Button btn_new;
    protected global::System.Web.UI.WebControls.Button btn_delete;
    protected global::System.Web.UI.WebControls.HiddenField hfOpType;
    protected global::System.Web.UI.WebControls.HiddenField hfPkId;
    protected global::System.Web.UI.WebControls.Label lbl_msg1;
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.TextBox txt_cartype;
    protected global::System.Web.UI.WebControls.Button btn_save;
    protected global::System.Web.UI.WebControls.Button btn_cancel;
    protected global::System.Web.UI.WebControls.Label lbl_msg;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::AjaxControlToolkit.ValidatorCalloutExtender RequiredFieldValidator1_ValidatorCalloutExtender;
    protected global::System.Web.UI.WebControls.Panel Panel2;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
}
