public partial class Admin_Bill
{
    protected global::CrystalDecisions.Web.CrystalReportViewer CR_bill;
}
