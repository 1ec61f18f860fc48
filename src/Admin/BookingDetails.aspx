<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" Inherits="Admin_BookingDetails" Title="Bookings" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h3>Bookings</h3>
            <asp:Label ID="lbl_total_bookings" runat="server" />
            <asp:Panel ID="panel_grid" runat="server">
                Status
                <asp:DropDownList ID="DDL_status" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDL_status_SelectedIndexChanged">
                    <asp:ListItem Value="All">All</asp:ListItem>
                    <asp:ListItem Value="1">Booked</asp:ListItem>
                    <asp:ListItem Value="2">Canceled</asp:ListItem>
                    <asp:ListItem Value="3">Picked</asp:ListItem>
                    <asp:ListItem Value="4">Returned</asp:ListItem>
                </asp:DropDownList>
                <asp:TextBox ID="txt_search" runat="server" />
                <asp:Button ID="btn_search" runat="server" Text="Search" OnClick="btn_search_Click" />
                <asp:Button ID="btn_refresh" runat="server" Text="Refresh" OnClick="btn_refresh_Click" />
                <asp:Label ID="lbl_search" runat="server" />
                <asp:GridView ID="grd_bookingdetails" runat="server" AutoGenerateColumns="false" DataKeyNames="pkBookingId,Status" EmptyDataText="No records" OnRowCommand="grd_bookingdetails_RowCommand" OnRowDataBound="grd_bookingdetails_RowDataBound">
                    <Columns>
                        <asp:BoundField DataField="pkBookingId" HeaderText="Booking Id" />
                        <asp:BoundField DataField="FName" HeaderText="First Name" />
                        <asp:BoundField DataField="LName" HeaderText="Last Name" />
                        <asp:BoundField DataField="PlateNumber" HeaderText="Plate Number" />
                        <asp:BoundField DataField="ModelName" HeaderText="Model" />
                        <asp:BoundField DataField="BookingDate" HeaderText="Booked On" />
                        <asp:BoundField DataField="PickupDate" HeaderText="Pick-up" />
                        <asp:BoundField DataField="DropDate" HeaderText="Drop" />
                        <asp:BoundField DataField="TotalINR" HeaderText="Paid (INR)" />
                        <asp:TemplateField HeaderText="Status">
                            <ItemTemplate><asp:Label ID="grid_lbl_status" runat="server" /></ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField>
                            <ItemTemplate><asp:Button ID="btn_view" runat="server" Text="View" CommandName="v" CommandArgument='<%# Container.DataItemIndex %>' /></ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </asp:Panel>
            <asp:Panel ID="panel_detail" runat="server">
                <h4>Customer</h4>
                <table>
                    <tr><td>Name</td><td><asp:Label ID="lbl_cname" runat="server" /></td></tr>
                    <tr><td>State</td><td><asp:Label ID="lbl_cstate" runat="server" /></td></tr>
                    <tr><td>City</td><td><asp:Label ID="lbl_ccity" runat="server" /></td></tr>
                    <tr><td>Email-id</td><td><asp:Label ID="lbl_cemail" runat="server" /></td></tr>
                    <tr><td>Address</td><td><asp:Label ID="lbl_caddress" runat="server" /></td></tr>
                    <tr><td>Contact</td><td><asp:Label ID="lbl_ccontact" runat="server" /></td></tr>
                </table>
                <h4>Booking</h4>
                <table>
                    <tr><td>Booking Id</td><td><asp:Label ID="lbl_bookingid" runat="server" /></td></tr>
                    <tr><td>Booking Date</td><td><asp:Label ID="lbl_bookingdate" runat="server" /></td></tr>
                    <tr><td>Car</td><td><asp:Label ID="lbl_car_platno" runat="server" /> <asp:Label ID="lbl_car_model" runat="server" /></td></tr>
                    <tr><td>Pick-up</td><td><asp:Label ID="lbl_pickdate" runat="server" /> <asp:Label ID="lbl_picktime" runat="server" />,
                        <asp:Label ID="lbl_pick_city" runat="server" />, <asp:Label ID="lbl_pick_state" runat="server" /></td></tr>
                    <tr><td>Drop</td><td><asp:Label ID="lbl_dropdate" runat="server" />
                        <asp:LinkButton ID="link_update_ddate" runat="server" OnClick="link_update_ddate_Click">Change drop date</asp:LinkButton>
                        <asp:TextBox ID="txt_update_date" runat="server" AutoPostBack="true" OnTextChanged="txt_update_date_TextChanged" />
                        <ajaxToolkit:CalendarExtender ID="cal_update_date" runat="server" TargetControlID="txt_update_date" Format="dd-MM-yyyy" />
                        <asp:LinkButton ID="link_ddate_save" runat="server" OnClick="link_ddate_save_Click">Save</asp:LinkButton>
                        <asp:LinkButton ID="link_date_cancel" runat="server" OnClick="link_date_cancel_Click">Cancel</asp:LinkButton>
                        <asp:Label ID="lbl_error" runat="server" ForeColor="Red" />
                        New rent <asp:Label ID="lbl_updated_rent" runat="server" />, extra charge <asp:Label ID="lbl_charge" runat="server" />
                        <br /><asp:Label ID="lbl_droptime" runat="server" />,
                        <asp:Label ID="lbl_drop_city" runat="server" />, <asp:Label ID="lbl_drop_state" runat="server" /></td></tr>
                    <tr><td>Status</td><td><asp:Label ID="lbl_status" runat="server" />
                        <asp:LinkButton ID="link_update_status" runat="server" OnClick="link_update_status_Click">Change status</asp:LinkButton>
                        <asp:CheckBox ID="chk_picked" runat="server" Text="Picked" />
                        <asp:CheckBox ID="chk_returned" runat="server" Text="Returned" />
                        <asp:LinkButton ID="link_Save_status" runat="server" OnClick="link_Save_status_Click">Save</asp:LinkButton>
                        <asp:LinkButton ID="link_cancel_status" runat="server" OnClick="link_cancel_status_Click">Cancel</asp:LinkButton></td></tr>
                </table>
                <h4>Payment</h4>
                <table>
                    <tr><td>Transaction Id</td><td><asp:Label ID="lbl_tranid" runat="server" /></td></tr>
                    <tr><td>Total (INR)</td><td><asp:Label ID="lbl_total_inr" runat="server" /></td></tr>
                    <tr><td>Payment Status</td><td><asp:Label ID="lbl_payStatus" runat="server" /></td></tr>
                </table>
                <asp:HiddenField ID="hdf_rent" runat="server" />
                <asp:Button ID="btn_bill" runat="server" Text="Bill" OnClick="btn_bill_Click" />
                <asp:Button ID="btn_cancel" runat="server" Text="Back" OnClick="btn_cancel_Click" />
                <asp:Label ID="lbl_msg" runat="server" ForeColor="Red" />
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
