/*
 * These tests check the Pager and Grid designers' design-time HTML against the control's settings.
 * A designer is built without running its constructor, bound to a configured control, and its
 * markup is inspected.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Web.UI.Design;
using Ajax.Controls;
using Xunit;

public class DesignerTests
{
    [Fact]
    public void PagerDesignerShowsTheMarkupThatThePagerDraws()
    {
        Pager pager = new Pager { CssClass = "pager", InfoCssClass = "info", CurrentPageCssClass = "current", ShowInfo = true, ShowFirstAndLast = false };

        string html = DesignTimeHtml<PagerDesigner>(pager);

        Assert.StartsWith("<div class=\"pager\">", html);
        Assert.Contains("<span class=\"info\">Page 1 of 10</span>", html);
        Assert.Contains("<span class=\"current\">1</span>", html);
        Assert.DoesNotContain("&lt;&lt;", html);
        // Splitting on "<a " and subtracting one counts the anchors; nine are expected when the
        // first and last links are off.
        Assert.Equal(9, html.Split(new[] { "<a " }, StringSplitOptions.None).Length - 1);
    }

    [Fact]
    public void GridDesignerShowsColumnsLinksSortImageAndAlternatingRows()
    {
        Grid grid = new Grid { CssClass = "grid", Border = 1, ShowSelectLink = true, ShowDeleteLink = true, RowCssClass = "row", AlternatingRowCssClass = "alt", SortColumn = "Price", SortOrder = GridSortOrder.Descending, SortOrderDescendingImage = "down.gif" };
        grid.Columns.Add(new GridColumn { DataField = "Name" });
        grid.Columns.Add(new GridColumn { DataField = "Price", Sortable = true, Nowrap = true });

        string html = DesignTimeHtml<GridDesigner>(grid);

        Assert.StartsWith("<table border=\"1\" class=\"grid\">", html);
        Assert.Contains("<th>Name</th>", html);
        Assert.Contains("<th style=\"white-space:nowrap;\"><a href=\"javascript:void(0)\">Price</a><img src=\"down.gif\" alt=\"\" /></th>", html);
        // Five Select links and five Delete links are expected, one pair per drawn row, counted
        // the same way by splitting on the link text.
        Assert.Equal(5, html.Split(new[] { ">Select</a>" }, StringSplitOptions.None).Length - 1);
        Assert.Equal(5, html.Split(new[] { ">Delete</a>" }, StringSplitOptions.None).Length - 1);
        Assert.Contains("<tr class=\"row\">", html);
        Assert.Contains("<tr class=\"alt\">", html);
    }

    private static string DesignTimeHtml<TDesigner>(IComponent control) where TDesigner : ControlDesigner
    {
        // GetUninitializedObject creates the designer without calling any constructor.
        TDesigner designer = (TDesigner)FormatterServices.GetUninitializedObject(typeof(TDesigner));

        try
        {
            // A NotImplementedException from Initialize is ignored so that GetDesignTimeHtml still
            // runs.
            designer.Initialize(control);
        }
        catch (NotImplementedException)
        {
        }

        return designer.GetDesignTimeHtml();
    }
}
