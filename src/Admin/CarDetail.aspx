<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" Inherits="Admin_CarDetail" Title="Cars" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <Triggers>
            <asp:PostBackTrigger ControlID="btn_save" />
        </Triggers>
        <ContentTemplate>
            <asp:LinkButton ID="lnkb_logout" runat="server" CausesValidation="false" OnClick="lnkb_logout_Click">Log out</asp:LinkButton>
            <h3>Cars</h3>
            <asp:Panel ID="Panel1" runat="server">
                <asp:RadioButtonList ID="rbtnListType" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rbtnListType_SelectedIndexChanged">
                    <asp:ListItem Value="0" Selected="True">Active</asp:ListItem>
                    <asp:ListItem Value="1">Deleted</asp:ListItem>
                </asp:RadioButtonList>
                <asp:Label ID="lbl_total_cars" runat="server" />
                <asp:TextBox ID="txt_search" runat="server" />
                <asp:Button ID="btn_search" runat="server" Text="Search" CausesValidation="false" OnClick="btn_search_Click" />
                <asp:Button ID="btn_refresh" runat="server" Text="Refresh" CausesValidation="false" OnClick="btn_refresh_Click" />
                <asp:Label ID="lbl_search" runat="server" />
                <asp:GridView ID="grd_car" runat="server" AutoGenerateColumns="false" DataKeyNames="pkCarId,fkCityId,fkModelId,fkCarTypeId" EmptyDataText="No records" OnRowCommand="grd_car_RowCommand">
                    <Columns>
                        <asp:TemplateField>
                            <ItemTemplate><asp:CheckBox ID="chk" runat="server" /></ItemTemplate>
                        </asp:TemplateField>
                        <asp:BoundField DataField="PlateNumber" HeaderText="Plate Number" />
                        <asp:BoundField DataField="ModelName" HeaderText="Model" />
                        <asp:BoundField DataField="CarType" HeaderText="Type" />
                        <asp:BoundField DataField="FuelType" HeaderText="Fuel" />
                        <asp:BoundField DataField="Color" HeaderText="Color" />
                        <asp:BoundField DataField="Rent" HeaderText="Rent/Day" />
                        <asp:BoundField DataField="KilometerDone" HeaderText="Km Done" />
                        <asp:BoundField DataField="MileageCity" HeaderText="Mileage City" />
                        <asp:BoundField DataField="MileageHighway" HeaderText="Mileage Highway" />
                        <asp:BoundField DataField="FuelTankCapacity" HeaderText="Tank" />
                        <asp:BoundField DataField="CityName" HeaderText="City" />
                        <asp:ImageField DataImageUrlField="ImageUrl" HeaderText="Picture" ControlStyle-Width="120px" />
                        <asp:BoundField DataField="Features" HeaderText="Features" HtmlEncode="false" />
                        <asp:TemplateField>
                            <ItemTemplate><asp:Button ID="btn_edit" runat="server" Text="Edit" CommandName="e" CausesValidation="false" CommandArgument='<%# Container.DataItemIndex %>' /></ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
                <asp:Button ID="btn_new" runat="server" Text="New" CausesValidation="false" OnClick="btn_new_Click" />
                <asp:Button ID="btn_delete" runat="server" Text="Delete" CausesValidation="false" OnClick="btn_delete_Click" />
                <asp:HiddenField ID="hfOpType" runat="server" />
                <asp:HiddenField ID="hfPkId" runat="server" />
                <asp:Label ID="lbl_msg1" runat="server" ForeColor="Red" />
            </asp:Panel>
            <asp:Panel ID="Panel2" runat="server" Visible="false">
                <table>
                    <tr><td>Plate Number</td><td><asp:TextBox ID="txt_platenumber" runat="server" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_platenumber" ErrorMessage="Enter Plate Number" Display="Dynamic" />
                        <ajaxToolkit:ValidatorCalloutExtender ID="RequiredFieldValidator1_ValidatorCalloutExtender" runat="server" TargetControlID="RequiredFieldValidator1" /></td></tr>
                    <tr><td>Fuel</td><td><asp:RadioButtonList ID="rbtnlist_fuel" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem>Petrol</asp:ListItem>
                        <asp:ListItem>Diesel</asp:ListItem>
                        <asp:ListItem>CNG</asp:ListItem>
                    </asp:RadioButtonList></td></tr>
                    <tr><td>Color</td><td><asp:TextBox ID="txt_color" runat="server" /></td></tr>
                    <tr><td>Rent/Day</td><td><asp:TextBox ID="txt_rent" runat="server" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_rent" ErrorMessage="Enter Rent" Display="Dynamic" />
                        <ajaxToolkit:ValidatorCalloutExtender ID="RequiredFieldValidator2_ValidatorCalloutExtender" runat="server" TargetControlID="RequiredFieldValidator2" /></td></tr>
                    <tr><td>Kilometer Done</td><td><asp:TextBox ID="txt_kmdone" runat="server" /></td></tr>
                    <tr><td>Mileage City</td><td><asp:TextBox ID="txt_mlg_city" runat="server" /></td></tr>
                    <tr><td>Mileage Highway</td><td><asp:TextBox ID="txt_mlg_highway" runat="server" /></td></tr>
                    <tr><td>Fuel Tank Capacity</td><td><asp:TextBox ID="txt_fuelcapacity" runat="server" /></td></tr>
                    <tr><td>City</td><td><asp:DropDownList ID="ddl_city" runat="server" /></td></tr>
                    <tr><td>Model</td><td><asp:DropDownList ID="ddl_model" runat="server" /></td></tr>
                    <tr><td>Car Type</td><td><asp:DropDownList ID="ddl_cartype" runat="server" /></td></tr>
                    <tr><td>Features</td><td><asp:CheckBoxList ID="chk_features" runat="server" RepeatColumns="4" /></td></tr>
                    <tr><td>Picture (.jpg)</td><td><asp:FileUpload ID="img_uploader" runat="server" /></td></tr>
                </table>
                <asp:Button ID="btn_save" runat="server" Text="Save" OnClick="btn_save_Click" />
                <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btn_cancel_Click" />
            </asp:Panel>
            <asp:Label ID="lbl_msg" runat="server" ForeColor="Red" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
