/*
 * These tests cover GridColumn's defaulting, its view state round trip and its JavaScript
 * constructor text. They also cover Grid keeping columns across a simulated postback, and both
 * controls requiring a ScriptManager. Protected Control methods are reached through reflection.
 */
using System;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ajax.Controls;
using Xunit;

public class GridTests
{
    [Fact]
    public void DataFieldFillsHeaderAndSortFieldUntilSortableIsTurnedOff()
    {
        GridColumn column = new GridColumn { Sortable = true, DataField = "Price" };
        Assert.Equal("Price", column.HeaderText);
        Assert.Equal("Price", column.SortField);

        // Turning Sortable off empties SortField even though DataField is still set.
        column.Sortable = false;
        Assert.Equal(string.Empty, column.SortField);
    }

    [Fact]
    public void ColumnViewStateRoundTrips()
    {
        GridColumn column = new GridColumn { DataField = "Name", Sortable = true, FormatString = "{0:N2}", HorizontalAlign = HorizontalAlign.Right, Width = Unit.Percentage(30), Nowrap = true };
        GridColumn restored = new GridColumn();
        restored.LoadViewState(column.SaveViewState());

        Assert.Equal(column.ToJSConstructor(), restored.ToJSConstructor());
    }

    [Fact]
    public void ToJSConstructorFallsBackToDataFieldAndWritesWidthUnits()
    {
        GridColumn column = new GridColumn { DataField = "Price", Sortable = true, Width = Unit.Pixel(80), HeaderVerticalAlign = VerticalAlign.Top };
        // With SortField emptied, the output still shows 'Price' in the sort position, taken from
        // DataField. The expected text has eleven arguments in a fixed order.
        column.SortField = string.Empty;
        Assert.Equal("new Ajax.Controls.GridColumn('Price', 'Price', '', true, 'Price', '', 'top', '', '', '80px', false)", column.ToJSConstructor());

        column.Width = Unit.Percentage(25);
        Assert.Contains("'25%'", column.ToJSConstructor());
    }

    [Fact]
    public void ToJSConstructorEscapesQuotesAndBackslashesInItsStrings()
    {
        GridColumn column = new GridColumn { DataField = "Name", HeaderText = @"Product's \ name" };
        Assert.StartsWith(@"new Ajax.Controls.GridColumn('Product\u0027s \\ name', 'Name', ", column.ToJSConstructor());
    }

    [Fact]
    public void GridKeepsMarkupAndCodeColumnsAcrossPostback()
    {
        Grid grid = new Grid();
        grid.Columns.Add(new GridColumn { DataField = "Name" });
        // Tracking starts after the first column is in place, as with a markup column. Only edits
        // made after this point, such as the format string and the second column, need to survive.
        Call(grid, "TrackViewState");
        grid.Columns[0].FormatString = "[{0}]";
        grid.Columns.Add(new GridColumn { DataField = "Price", Sortable = true });
        grid.SortOrder = GridSortOrder.Descending;
        object state = Call(grid, "SaveViewState");

        Grid postedBack = new Grid();
        // The postback grid recreates the markup column. LoadViewState updates it and appends the
        // column added in code.
        postedBack.Columns.Add(new GridColumn { DataField = "Name" });
        Call(postedBack, "LoadViewState", state);

        Assert.Equal(2, postedBack.Columns.Count);
        Assert.Equal("[{0}]", postedBack.Columns[0].FormatString);
        Assert.Equal("Price", postedBack.Columns[1].SortField);
        Assert.Equal(GridSortOrder.Descending, postedBack.SortOrder);
    }

    [Theory]
    [InlineData(typeof(Pager))]
    [InlineData(typeof(Grid))]
    public void ControlsRequireAScriptManager(Type controlType)
    {
        Page page = new Page();
        Control control = (Control)Activator.CreateInstance(controlType);
        page.Controls.Add(control);

        // Reflection's Invoke wraps the thrown exception, so the message is read from
        // InnerException.
        TargetInvocationException error = Assert.Throws<TargetInvocationException>(() => Call(control, "OnPreRender", EventArgs.Empty));
        Assert.Equal("ScriptManager required on the page.", error.InnerException.Message);
    }

    private static object Call(Control control, string method, params object[] args)
    {
        // The method is looked up on Control because these members are protected there. Invoke
        // dispatches virtually, so the Grid and Pager overrides run.
        return typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, args);
    }
}
