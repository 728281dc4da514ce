<%@ Page Language="C#" %>
<%@ Register Assembly="Ajax.Controls" Namespace="Ajax.Controls" TagPrefix="ajax" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Ajax.Controls example</title>
    <style type="text/css">
        .grid { border-collapse: collapse; width: 320px; }
        .alt { background: #eee; }
        .pager { width: 320px; }
        .pager span { margin-right: 4px; }
        .current { font-weight: bold; }
    </style>
</head>
<body>
<form runat="server">
    <asp:ScriptManager runat="server" />
    <ajax:Grid ID="grid" runat="server" CssClass="grid" RowCssClass="row" AlternatingRowCssClass="alt"
        ShowSelectLink="true" ShowDeleteLink="true" SortColumn="Name" SortOrder="Descending"
        SortOrderAscendingImage="up.svg" SortOrderDescendingImage="down.svg">
        <Columns>
            <ajax:GridColumn DataField="Id" HeaderText="#" HorizontalAlign="Center" Width="30px" />
            <ajax:GridColumn DataField="Name" Sortable="true" Nowrap="true" />
            <ajax:GridColumn DataField="Price" Sortable="true" FormatString="{0:n2}" HorizontalAlign="Right" />
        </Columns>
    </ajax:Grid>
    <ajax:Pager ID="pager" runat="server" CssClass="pager" InfoCssClass="info" CurrentPageCssClass="current" ShowInfo="true" ShowPreviousAndNext="true" RowPerPage="5" SliderSize="4" />
    <p id="selected"></p>
    <script type="text/javascript">
        var rows = [];
        for (var i = 1; i <= 42; i++) {
            rows.push({ Id: i, Name: 'Product ' + String.fromCharCode(65 + i * 7 % 26) + i, Price: i * 1.25 });
        }

        function sortRows(field, order) {
            var direction = order === Ajax.Controls.GridSortOrder.Ascending ? 1 : -1;
            rows.sort(function (a, b) { return a[field] < b[field] ? -direction : a[field] > b[field] ? direction : 0; });
        }

        function showPage() {
            var pager = $find('pager'), grid = $find('grid');
            var first = (pager.get_currentPage() - 1) * pager.get_rowPerPage();
            grid.set_dataSource(rows.slice(first, first + pager.get_rowPerPage()));
            grid.dataBind();
        }

        Sys.Application.add_load(function () {
            var pager = $find('pager'), grid = $find('grid');
            pager.add_pageChange(showPage);
            grid.add_sort(function (sender, args) {
                sortRows(args.get_sortColumn(), args.get_sortOrder());
                showPage();
            });
            grid.add_select(function (sender, args) {
                $get('selected').innerHTML = 'Selected: ' + args.get_dataItem().Name + ' (row ' + args.get_rowIndex() + ')';
            });
            grid.add_delete(function (sender, args) {
                Array.remove(rows, args.get_dataItem());
                pager.set_recordCount(rows.length);
                if (pager.get_currentPage() > Math.ceil(rows.length / pager.get_rowPerPage())) pager.set_currentPage(pager.get_currentPage() - 1);
                showPage();
            });
            sortRows(grid.get_sortColumn(), grid.get_sortOrder());
            pager.set_recordCount(rows.length);
            showPage();
        });
    </script>
</form>
</body>
</html>
