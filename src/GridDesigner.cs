/*
 * Produces the markup the page designer shows for a Grid: a table with one header row and five
 * sample body rows. Initialize caches the Grid being designed, and GetDesignTimeHtml reads its
 * table attributes, CSS classes, link options and sort settings from that cached instance. When
 * the grid has no columns, three placeholder headers stand in so the preview is never empty.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace Ajax.Controls
{
    internal sealed class GridDesigner : ControlDesigner
    {
        /// <summary>
        /// Assigned in Initialize, so GetDesignTimeHtml depends on Initialize having run first.
        /// </summary>
        private Grid _grid;

        public GridDesigner()
            : base()
        {
        }

        public override string GetDesignTimeHtml()
        {
            GridColumnCollection columns;

            // Three generated columns, "Column 1" to "Column 3", are used only for this preview
            // and are not added to the grid.
            if (_grid.Columns.Count > 0)
            {
                columns = _grid.Columns;
            }
            else
            {
                columns = new GridColumnCollection();

                for (int i = 1; i <= 3; i++)
                {
                    GridColumn column = new GridColumn();
                    column.HeaderText = string.Format(CultureInfo.InvariantCulture, "Column {0}", i);
                    columns.Add(column);
                }
            }

            StringBuilder builder = new StringBuilder();
            StringWriter stringWriter = new StringWriter(builder, CultureInfo.InvariantCulture);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);

            // A value of -1 or less leaves the attribute out of the table tag. Zero is still
            // written, for example border="0".
            if (_grid.Border > -1)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Border, _grid.Border.ToString(CultureInfo.InvariantCulture));
            }

            if (_grid.CellPadding > -1)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Cellpadding, _grid.CellPadding.ToString(CultureInfo.InvariantCulture));
            }

            if (_grid.CellSpacing > -1)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Cellspacing, _grid.CellSpacing.ToString(CultureInfo.InvariantCulture));
            }

            if (_grid.CssClass.Length > 0)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, _grid.CssClass);
            }

            // HtmlTextWriter attaches attributes queued with AddAttribute to the next
            // RenderBeginTag, so the ones added above go on the table element.
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Table);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Thead);

            // The thead tag has already been opened, so this class goes on the header tr opened
            // next.
            if (_grid.HeaderCssClass.Length > 0)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, _grid.HeaderCssClass);
            }

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Tr);
            
            // An empty header cell keeps the header aligned with the select-link cell at the start
            // of each body row.
            if (_grid.ShowSelectLink)
            {
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Th);
                htmlWriter.RenderEndTag();
            }

            for (int i = 0; i < columns.Count; i++)
            {
                GridColumn column = columns[i];

                if (column.HeaderHorizontalAlign != HorizontalAlign.NotSet)
                {
                    htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.TextAlign, column.HeaderHorizontalAlign.ToString().ToLower(CultureInfo.InvariantCulture));
                }

                if (column.HeaderVerticalAlign != VerticalAlign.NotSet)
                {
                    htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.VerticalAlign, column.HeaderVerticalAlign.ToString().ToLower(CultureInfo.InvariantCulture));
                }

                if (column.Width != Unit.Empty)
                {
                    // Every unit except percent gets "px" here, so 2em previews as "2px".
                    // ToJSConstructor instead writes no suffix for such units.
                    string width = Convert.ToInt32(column.Width.Value).ToString(CultureInfo.InvariantCulture) + (column.Width.Type == UnitType.Percentage ? "%" : "px");
                    htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Width, width);
                }

                if (column.Nowrap)
                {
                    htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.WhiteSpace, "nowrap");
                }

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Th);

                if (column.Sortable)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:void(0)");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
                    htmlWriter.Write(column.HeaderText);
                    htmlWriter.RenderEndTag();

                    // The sort image appears only on the column whose SortField equals the grid's
                    // SortColumn. Ascending order picks the ascending image. An empty image URL
                    // means no img tag is written.
                    if (!string.IsNullOrEmpty(_grid.SortColumn))
                    {
                        if (_grid.SortColumn == column.SortField)
                        {
                            string orderImage = _grid.SortOrder == GridSortOrder.Ascending ? _grid.SortOrderAscendingImage : _grid.SortOrderDescendingImage;

                            if (!string.IsNullOrEmpty(orderImage))
                            {
                                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, orderImage);
                                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, string.Empty);
                                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                                htmlWriter.RenderEndTag();
                            }
                        }
                    }
                }
                else
                {
                    htmlWriter.Write(column.HeaderText);
                }

                htmlWriter.RenderEndTag();
            }

            if (_grid.ShowDeleteLink)
            {
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Th);
                htmlWriter.RenderEndTag();
            }

            htmlWriter.RenderEndTag();
            htmlWriter.RenderEndTag();

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Tbody);

            // Five sample rows alternate classes: rows 1, 3 and 5 use RowCssClass, and rows 2 and
            // 4 use AlternatingRowCssClass.
            bool isAlternating = false;

            for (int i = 1; i <= 5; i++)
            {
                string cssClass = isAlternating ? _grid.AlternatingRowCssClass : _grid.RowCssClass;
                isAlternating = !isAlternating;

                if (!string.IsNullOrEmpty(cssClass))
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
                }

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Tr);

                if (_grid.ShowSelectLink)
                {
                    // The td is opened before the href is queued, so the href goes on the anchor
                    // and not on the cell.
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:void(0)");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
                    htmlWriter.Write(_grid.SelectLinkText);
                    htmlWriter.RenderEndTag();
                    htmlWriter.RenderEndTag();
                }

                for (int j = 0; j < columns.Count; j++)
                {
                    GridColumn column = columns[j];

                    if (column.HorizontalAlign != HorizontalAlign.NotSet)
                    {
                        htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.TextAlign, column.HorizontalAlign.ToString().ToLower(CultureInfo.InvariantCulture));
                    }

                    if (column.VerticalAlign != VerticalAlign.NotSet)
                    {
                        htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.VerticalAlign, column.VerticalAlign.ToString().ToLower(CultureInfo.InvariantCulture));
                    }

                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                    // Each data cell shows the fixed sample text "abc" because there is no data at
                    // design time.
                    htmlWriter.Write("abc");
                    htmlWriter.RenderEndTag();
                }

                if (_grid.ShowDeleteLink)
                {
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:void(0)");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
                    htmlWriter.Write(_grid.DeleteLinkText);
                    htmlWriter.RenderEndTag();
                    htmlWriter.RenderEndTag();
                }

                htmlWriter.RenderEndTag();
            }

            htmlWriter.RenderEndTag();
            htmlWriter.RenderEndTag();

            // Closing the writer flushes it into the StringWriter, so the builder holds the
            // complete table when it is read.
            htmlWriter.Close();

            return builder.ToString();
        }

        /// <summary>
        /// The cast throws InvalidCastException if the designer is attached to a component that is
        /// not a Grid.
        /// </summary>
        public override void Initialize(IComponent component)
        {
            _grid = (Grid)component;

            base.Initialize(component);
        }
    }
}
