/*
 * Renders a booking bill as a Crystal report: the booking id from the query string selects rows
 * from the business layer, and those rows become the data source of the report file shown in the
 * viewer.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CrystalDecisions.CrystalReports.Engine;

public partial class Admin_Bill : System.Web.UI.Page
{
    BusinessLayer bl = new BusinessLayer();
    ReportDocument rp1;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["admin"] == null)
        {
            Response.Redirect("AdminLogin.aspx");
        }
        string  id;
        id = Request.QueryString["id"].ToString();
        rp1 = new ReportDocument();
        rp1.Load(Server.MapPath("../CRBill.rpt"));
        DataTable bills = bl.getBookingDetailById(id);
        rp1.SetDataSource(bills);
        CR_bill.ReportSource = rp1;
    }
    /// <summary>
    /// Closing and disposing the report after each request frees the report engine's hold on the
    /// loaded file.
    /// </summary>
    protected void Page_Unload(object sender, EventArgs e)
    {
        if (rp1 != null)
        {
            rp1.Close();
            rp1.Dispose();
        }
    }
}
