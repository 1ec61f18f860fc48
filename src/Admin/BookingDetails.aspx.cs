/*
 * Admin page that lists bookings in a grid and opens one booking in a detail panel. In that panel
 * the drop date can be extended, or the status moved from Booked to Picked and then to Returned.
 * Page_Load checks Session["admin"]; on the first request it fills the grid with every status,
 * hides the edit controls and shows the total count. Each grid row carries two data keys, the
 * booking id and the status id, and the view command passes the id to fillForm. fillForm loads
 * labels that later handlers read back as the page's state. Both kinds of edit send a Hashtable of
 * OPTYPE, TABLENAME, COLNAME, COLVALUE, UPDATEVALUE and CONDITION to bl.MultiOperation, then
 * reload the form.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;




public partial class Admin_BookingDetails : System.Web.UI.Page
{
        
    /// <summary>
    /// One business-layer instance per page request; every read and update on this page goes
    /// through it.
    /// </summary>
    BusinessLayer bl = new BusinessLayer();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Set on every request, postbacks included, so dates before now stay outside
        // cal_update_date's selectable range.
        cal_update_date.StartDate = DateTime.Now;
        if (Session["admin"] != null)
        {
            if (!IsPostBack)
            {
                fillGrid("All");
                panel_detail.Visible = false;
                txt_update_date.Visible = false;
                link_update_ddate.Visible = false;
                link_date_cancel.Visible = false;
                link_ddate_save.Visible = false;
                link_Save_status.Visible = false;
                link_cancel_status.Visible = false;
                chk_picked.Visible = false;
                chk_returned.Visible = false;
                // Returning false for keyCode 13 stops Enter in the search box from submitting the
                // form, so a search runs only through btn_search.
                txt_search.Attributes.Add("onkeydown", "return (event.keyCode!=13);");
                txt_search.Text = "";
                lbl_search.Text = "";
                TotalBooking();  
             
            }
        }
        else
        {
            // Without an admin session entry, any request, postback or not, is sent to the login
            // page.
            Response.Redirect("AdminLogin.aspx");
        }
    }
    
    /// <summary>
    /// s is passed straight to getBookingDetail; callers here use "All" or a status id from "1" to
    /// "4".
    /// </summary>
    public void fillGrid(string s)
    {
        grd_bookingdetails.DataSource = bl.getBookingDetail(s);
        grd_bookingdetails.DataBind();
    }
    protected void grd_bookingdetails_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName.Equals("v"))
        {
           
            panel_grid.Visible = false;
            panel_detail.Visible = true;
            // CommandArgument holds the row index within the grid, which is used to look up the
            // data keys: Values[0] is the booking id and Values[1] the status id read in
            // RowDataBound.
            int index = Convert.ToInt32(e.CommandArgument.ToString());
            string pkBookingId = grd_bookingdetails.DataKeys[index].Values[0].ToString();
            fillForm(pkBookingId);

        }
    }
    /// <summary>
    /// Copies the first row returned for the id into labels; an empty result leaves every label and
    /// link as it was. The labels, hdf_rent and lbl_status then act as the page state that the date
    /// and status handlers read on later postbacks.
    /// </summary>
    public void fillForm(string id)
    {
        DataTable dt = bl.getBookingDetailById(id);
        if (dt.Rows.Count > 0)
        {
           string rent= dt.Rows[0]["Rent"].ToString();
           // Per-day rent is kept in a hidden field so txt_update_date_TextChanged can price a new
           // drop date without another query.
           hdf_rent.Value = rent;
            //customer details
            lbl_cname.Text = dt.Rows[0]["FName"].ToString() + " " + dt.Rows[0]["LName"].ToString();
            lbl_cstate.Text = dt.Rows[0]["CustState"].ToString();
            lbl_ccity.Text = dt.Rows[0]["CustCity"].ToString();
            lbl_cemail.Text = dt.Rows[0]["EmailId"].ToString();
            lbl_caddress.Text = dt.Rows[0]["Address"].ToString();
            lbl_ccontact.Text = dt.Rows[0]["MobileNo"].ToString();

            //car details
            lbl_bookingid.Text = dt.Rows[0]["pkBookingId"].ToString();
            lbl_bookingdate.Text = dt.Rows[0]["BookingDate"].ToString();
            lbl_pickdate.Text = dt.Rows[0]["PickupDate"].ToString();
            lbl_dropdate.Text = dt.Rows[0]["DropDate"].ToString();
            lbl_picktime.Text = dt.Rows[0]["PickupTime"].ToString();
            lbl_droptime.Text = dt.Rows[0]["DropoffTime"].ToString();
            lbl_pick_state.Text = dt.Rows[0]["PickUpStateName"].ToString();
            lbl_pick_city.Text = dt.Rows[0]["PickUpCityName"].ToString();
            lbl_drop_state.Text = dt.Rows[0]["DropStateName"].ToString();
            lbl_drop_city.Text = dt.Rows[0]["DropCityName"].ToString();
            lbl_car_platno.Text = dt.Rows[0]["PlateNumber"].ToString();
            lbl_car_model.Text = dt.Rows[0]["ModelName"].ToString();
            
            // Status codes are 1 Booked, 2 Canceled, 3 Picked and 4 Returned, matching the grid
            // text and DDL_status values. Only Picked shows link_update_ddate, and Canceled and
            // Returned also hide link_update_status. Any other value leaves lbl_status and the
            // links unchanged.
            string Status = dt.Rows[0]["Status"].ToString();
            if (Status == "1")
            {
                link_update_ddate.Visible = false;
                lbl_status.Text = "Booked";
                
            }
            else if (Status == "2")
            {
                link_update_ddate.Visible = false;
                link_update_status.Visible = false;
                lbl_status.Text = "Canceled";
                
            }
            else if (Status == "3")
            {
                lbl_status.Text = "Picked";
                link_update_ddate.Visible = true;
               
            }
            else if (Status == "4")
            {
                link_update_ddate.Visible = false;
                link_update_status.Visible = false;
                lbl_status.Text = "Returned";
               
            }
            
            //payment
           
            lbl_tranid.Text = dt.Rows[0]["pkTransactionId"].ToString();
            lbl_total_inr.Text = dt.Rows[0]["TotalINR"].ToString();
            lbl_payStatus.Text = dt.Rows[0]["TransactionStatus"].ToString();
            if (lbl_status.Text == "2" || lbl_status.Text == "4")
            {
                link_cancel_status.Visible = false;
                link_Save_status.Visible = false;
                link_update_status.Visible = false;
                chk_picked.Visible = false;
                chk_returned.Visible = false;
            }
           
        }
    }
    /// <summary>
    /// Returns to the grid with all statuses reloaded, whatever DDL_status or the last search
    /// showed. Also resets the date and status editors so the next booking opened starts clean.
    /// </summary>
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        panel_detail.Visible = false;
        panel_grid.Visible = true;
         fillGrid("All");
        txt_update_date.Text = "";
        txt_update_date.Visible = false;
        link_update_ddate.Visible = true;
        link_date_cancel.Visible = false;
        link_ddate_save.Visible = false;
        lbl_charge.Text = "";
        lbl_updated_rent.Text = "";
        lbl_msg.Text = "";
        link_update_status.Visible = true;
        chk_picked.Checked = false;
        chk_returned.Checked = false;
    }
    /// <summary>
    /// Shows the date box with save and cancel links in place of the update link; pricing happens
    /// in txt_update_date_TextChanged.
    /// </summary>
    protected void link_update_ddate_Click(object sender, EventArgs e)
    {
        txt_update_date.Visible = true;
        link_update_ddate.Visible = false;
        link_date_cancel.Visible = true;
        link_ddate_save.Visible = true;
    }
    /// <summary>
    /// Abandons a date edit by hiding the editor and clearing the typed date and both computed
    /// amounts.
    /// </summary>
    protected void link_date_cancel_Click(object sender, EventArgs e)
    {
        txt_update_date.Visible=false;
        link_update_ddate.Visible=true;
        link_date_cancel.Visible=false;
        link_ddate_save.Visible = false;
        txt_update_date.Text = "";
        lbl_charge.Text = "";
        lbl_updated_rent.Text = "";
    }
    protected void link_ddate_save_Click(object sender, EventArgs e)
    {
        // lbl_updated_rent is filled only by txt_update_date_TextChanged, and only when the new
        // date parses and falls after the current drop date, so an empty value means no valid
        // priced date has been entered.
        if (lbl_updated_rent.Text == "")
        {
            lbl_error.Text = "invalid";
            return;
        }
        string bookid = lbl_bookingid.Text;
        string opType = "U";
        string TABLENAME = "tblBooking";
        string COLNAME = "";
        string COLVALUE = "";
        // Writes the new drop date together with the recomputed TotalRent; SqlText doubles any
        // quotes in the typed date.
        string UPDATEVALUE = "DropDate='" + SqlText(txt_update_date.Text)+ "',TotalRent='"+lbl_updated_rent.Text+"'";
        string CONDITION = "pkBookingId='" + lbl_bookingid.Text + "'";
          Hashtable htForInsert = new Hashtable();
            htForInsert.Add("OPTYPE", opType);
            htForInsert.Add("TABLENAME", TABLENAME);
            htForInsert.Add("COLNAME", COLNAME);
            htForInsert.Add("COLVALUE", COLVALUE);
            htForInsert.Add("UPDATEVALUE", UPDATEVALUE);
            htForInsert.Add("CONDITION", CONDITION);
            int i = bl.MultiOperation(htForInsert);
       
            // A result above zero counts as success; on either outcome fillForm reloads the labels
            // from the database.
            if (i > 0)
            {
                lbl_msg.Text = "Updated Successfully";
                fillForm(bookid);
                txt_update_date.Visible = false;
                link_update_ddate.Visible = true;
                link_date_cancel.Visible = false;
                link_ddate_save.Visible = false;
                chk_picked.Checked = false;
                chk_returned.Checked = false;  
                 
            }
            else
            {
                lbl_msg.Text = "Error in updating data";
                fillForm(bookid);
            }
       
       
    }

    /// <summary>
    /// Doubles single quotes so text stays inside a quoted SQL literal, and null becomes an empty
    /// string; for example O'Brien gives O''Brien.
    /// </summary>
    private static string SqlText(string value)
    {
        return (value ?? "").Replace("'", "''");
    }

    /// <summary>
    /// Prices an extended booking as the days from pickup to the new date, counted inclusively,
    /// times the per-day rent. Example: pickup on the 1st and a new date on the 5th of the same
    /// month gives 4 + 1 = 5 days; at rent 500 that is 2500, and with TotalINR of 2000 the charge
    /// shown is 500.
    /// </summary>
    protected void txt_update_date_TextChanged(object sender, EventArgs e)
    {
        // ParseExact throws if lbl_pickdate or lbl_dropdate is not in dd-MM-yyyy form, so fillForm
        // must put dates in exactly that format.
        DateTime pickdate = DateTime.ParseExact(lbl_pickdate.Text, "dd-MM-yyyy", null);
        DateTime updatedate;
        bool isdate = DateTime.TryParseExact(txt_update_date.Text, "dd-MM-yyyy", null, System.Globalization.DateTimeStyles.None, out updatedate);
        DateTime dropdate = DateTime.ParseExact(lbl_dropdate.Text, "dd-MM-yyyy", null);
        // The rent is worked out before the validity check. When TryParseExact fails, updatedate
        // is DateTime.MinValue and the result is dropped in the else branch.
        TimeSpan difference = updatedate.Subtract(pickdate);
        // The cast truncates any fractional day, and + 1 counts the pickup day itself.
        int Days = (int)difference.TotalDays + 1;
        string newrent = Convert.ToString(Days * Convert.ToDouble(hdf_rent.Value));
        // Only a parsed date strictly later than the current drop date is accepted, so a booking
        // can be extended but not shortened.
        if (isdate && updatedate > dropdate)
        {
            // The charge is the new total rent minus TotalINR; it is negative if TotalINR exceeds
            // the new total.
            double charge = Convert.ToDouble(newrent) - Convert.ToDouble(lbl_total_inr.Text);
            lbl_updated_rent.Text = newrent;
            lbl_charge.Text = charge.ToString();
        }
        else
        {
            // Clearing lbl_updated_rent makes link_ddate_save_Click refuse the save.
            lbl_error.Text = "invalid";
            lbl_updated_rent.Text = "";
            lbl_charge.Text = "";
        }
    }
    /// <summary>
    /// Reads the status text set by fillForm. Booked offers only the Picked checkbox, Picked offers
    /// only Returned, and anything else hides every status control, so status advances one step at
    /// a time.
    /// </summary>
    protected void link_update_status_Click(object sender, EventArgs e)
    {
        link_update_status.Visible = false;
        link_cancel_status.Visible = true;
        link_Save_status.Visible = true;

        if (lbl_status.Text == "Booked")
        {
            chk_picked.Visible = true;
            chk_returned.Visible = false;

        }
        else if (lbl_status.Text == "Picked")
        {
            chk_picked.Visible = false;
            chk_returned.Visible = true;
           
        }
        else
        {
            chk_picked.Visible = false;
            chk_returned.Visible = false;
            link_Save_status.Visible = false;
            link_cancel_status.Visible = false;
            link_update_status.Visible = false;
        }
        
    }
    protected void link_Save_status_Click(object sender, EventArgs e)
    {
        // If both boxes were checked, Picked wins; link_update_status_Click shows at most one of
        // them.
        if (chk_picked.Checked || chk_returned.Checked)
        {
            string status;
            if (chk_picked.Checked == true)
            {
                status = "3";
                updateStatus(status);
            }
            else if (chk_returned.Checked == true)
            {
                status = "4";
                updateStatus(status);
            }
        }
        else 
        {
            lbl_msg.Text = "Please Select status";
        }
    }
    /// <summary>
    /// Sets Status on the booking shown in lbl_bookingid. On success the form is reloaded and the
    /// status editor collapses back to its link; on failure only the form is reloaded.
    /// </summary>
    public void updateStatus(string status)
    {
        string bookid = lbl_bookingid.Text;
        string opType = "U";
            string TABLENAME = "tblBooking";
            string COLNAME = "";
            string COLVALUE = "";
            string UPDATEVALUE = "Status='" +status + "'";
            string CONDITION = "pkBookingId='" + bookid + "'";
          Hashtable htForInsert = new Hashtable();
            htForInsert.Add("OPTYPE", opType);
            htForInsert.Add("TABLENAME", TABLENAME);
            htForInsert.Add("COLNAME", COLNAME);
            htForInsert.Add("COLVALUE", COLVALUE);
            htForInsert.Add("UPDATEVALUE", UPDATEVALUE);
            htForInsert.Add("CONDITION", CONDITION);

            int i = bl.MultiOperation(htForInsert);
            if (i > 0)
            {
                lbl_msg.Text = "Updated Successfully";
                link_update_status.Visible = true;
                fillForm(bookid);
                txt_update_date.Visible = false;
                link_update_ddate.Visible = true;
                link_date_cancel.Visible = false;
                link_ddate_save.Visible = false;
                link_cancel_status.Visible = false;
                link_Save_status.Visible = false;
                chk_picked.Visible = false;
                chk_returned.Visible = false;
                chk_picked.Checked = false;
                chk_returned.Checked = false;
            }
            else
            {
                lbl_msg.Text = "Error in updating status";
                fillForm(bookid);
            }
       
    }
    /// <summary>
    /// Collapses the status editor without saving and clears both checkboxes.
    /// </summary>
    protected void link_cancel_status_Click(object sender, EventArgs e)
    {
        link_cancel_status.Visible = false;
        link_Save_status.Visible = false;
        link_update_status.Visible = true;
        chk_picked.Visible = false;
        chk_returned.Visible = false;
        chk_picked.Checked = false;
        chk_returned.Checked = false;
    }
    /// <summary>
    /// Turns the status id in data key Values[1] into text for each data row; header, footer and
    /// pager rows are skipped. An id outside 1 to 4 leaves the label as the markup bound it.
    /// </summary>
    protected void grd_bookingdetails_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lbl_Status = (Label)e.Row.FindControl("grid_lbl_status");
            // Convert.ToInt32 throws if the key is not a number.
            int Statusid = Convert.ToInt32(grd_bookingdetails.DataKeys[e.Row.RowIndex].Values[1].ToString());
            if (Statusid == 1)
            {
                lbl_Status.Text = "Booked";
            }
            else if (Statusid == 2)
            {
                lbl_Status.Text = "Canceled";
            }
            else if (Statusid == 3)
            {
                lbl_Status.Text = "Picked";
            }
            else if (Statusid == 4)
            {
                lbl_Status.Text = "Returned";
            }
            
            
                

        }
    }
    protected void btn_search_Click(object sender, EventArgs e)
    {
        searchbooking();
    }
     
    /// <summary>
    /// Restores the unfiltered grid and clears the search box and the result count.
    /// </summary>
    protected void btn_refresh_Click(object sender, EventArgs e)
    {

        fillGrid("All");
        txt_search.Text = "";
        lbl_search.Text = "";
    }
    /// <summary>
    /// Filters the grid by the search box text through bl.SearchBooking, then reports a count taken
    /// from a separate query for the same text.
    /// </summary>
    public void searchbooking()
    {
        string SearchTerm = txt_search.Text;
        grd_bookingdetails.DataSource = bl.SearchBooking(SearchTerm);

        grd_bookingdetails.DataBind();
        SearchedBooking();
    }
    public void SearchedBooking()
    {
        string count = bl.SearchedBookingCount(txt_search.Text);
        lbl_search.Text = "Found " + count + " records";
    }
    /// <summary>
    /// Called only on first load, so the total is not refreshed after status changes on later
    /// postbacks.
    /// </summary>
    public void TotalBooking()
    {
        string count = bl.TotalBookingCount();
        lbl_total_bookings.Text = "Total Bookings = " + count;
    }
    /// <summary>
    /// Each recognised value is passed to fillGrid unchanged; any other value leaves the grid as it
    /// is.
    /// </summary>
    protected void DDL_status_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (DDL_status.SelectedValue.Equals("All"))
        {
            fillGrid("All");
        }
        else if (DDL_status.SelectedValue.Equals("1"))//Booked
        {
           fillGrid("1");
        }
        else if (DDL_status.SelectedValue.Equals("2"))//Canceled
        {
            fillGrid("2");
        }
        else if (DDL_status.SelectedValue.Equals("3"))//Picked
        {
           fillGrid("3");
        }
        else if (DDL_status.SelectedValue.Equals("4"))//Returned
        {
            fillGrid("4");
        }
    }
    /// <summary>
    /// Opens the bill page for the booking currently shown, passing its id in the query string.
    /// </summary>
    protected void btn_bill_Click(object sender, EventArgs e)
    {
        string id = lbl_bookingid.Text;
        
        Response.Redirect("../Admin/Bill.aspx?id=" + id);
    }
}
